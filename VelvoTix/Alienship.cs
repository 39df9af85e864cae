/*
 * Defines an alien enemy ship whose per-frame update, attack, evade and search steps are passed
 * unchanged to the base class, so its own role is to set up its starting state. The constructor
 * fills in position, motion, appearance and scoring fields, then runs the size, aura, animation,
 * collision and origin setup helpers in order. A new ship starts hidden (IsDrawable false) and on
 * standby. An upgraded ship also starts shielded.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using RenbeRen;
using System.Collections.Generic;

namespace VelvoTix
{
    class Alienship : KIObjects
    {
        public Alienship(Vector2 pos, Vector2 dir, int h, int w, Texture2D tex, Color col,RenbeRen.Map ma, int gameObjectCounter, bool upgr)
        {
            auraFactor = 6;
            ObjectsToDecide = new List<Sprite>();
            
            position = pos;
            startpoint = pos;
            direction = dir;
            texture = tex;
            IsDrawable = false;
            tint = col;
            RotatePlusOrMinus = true;
            MoveOrRotate = true;
            typ = GameObjectType.Alien;
            speed = 5f;
            alive = true;
            width = w;
            height = h;
            // width and height must already be assigned here, because the setup calls that follow
            // depend on them and the animation setup is passed them directly.
            MakeTheSize();
            MakeAura();
            SetAnimationValues(height, width, tex, 0f, true);
            GetCollisionInfo();
            SetOrigin();
            GameObjectsID = gameObjectCounter;
            CreateWhatForGameObject = GameObjectType.Nothing;
            value = 50;
            elapsedAction = 0;
            map = ma;
            shield = false;
            destroyAmin = false;
            destroyCounter = 4;
            rectFuture = new Rectangle();
            elapsedHoldDir = 0.0f;
            elapsedEvade = 0;
            standby = true;
            elapsedRespawn = 0;
            SetExplosionOrigin();
            upgrade = upgr;
            // Only an upgraded ship starts shielded, and its hit count starts at zero; a plain
            // ship keeps the shield false set above.
            if (upgrade)
            {
                shield = true;
                eatHits = 0;
            }
        }

        public override void Update(GameTime gt)
        {

            base.Update(gt);
        }

        protected override void Attack()
        {
            base.Attack();
        }

        protected override void Evade()
        {
            base.Evade();
        }

        protected override void Search()
        {
           
            
            base.Search();
        }

        /// <summary>
        /// Always returns Nothing, so this ship never requests a new object, which matches
        /// CreateWhatForGameObject being set to Nothing in the constructor.
        /// </summary>
        public override GameObjectType CreateGameObject()
        {
            return GameObjectType.Nothing;
        }



    }
}
