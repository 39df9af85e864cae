/*
 * Defines the pirate enemy as a KIObjects sprite that keeps all of the base class's decision,
 * movement and firing behaviour, since its overrides only forward to the base. The constructor
 * sets up its appearance, aura, animation, collision data and explosion origin, and sets it to the
 * Pirate type with speed 6 and value 100. An upgraded pirate starts with a shield.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using RenbeRen;

namespace VelvoTix
{
    class Pirateship : KIObjects
    {

        /// <summary>
        /// The ship starts in standby, so KIObjects.Update makes no decisions until standby is
        /// cleared. The upgrade flag gives a shield now, and Update gives it back while destroyAmin
        /// is set.
        /// </summary>
        public Pirateship(Vector2 pos, Vector2 dir, int h, int w, Texture2D tex, Color col, RenbeRen.Map ma, int gameObjectCounter, bool upgr)
        {
            base.auraFactor = 8;
            base.ObjectsToDecide = new List<Sprite>();

            position = pos;
            startpoint = pos;//speichert ursprungsposition
            direction = dir;
            texture = tex;
            scale = 0.6f;
            IsDrawable = false;
            tint = col;//Farbe
            RotatePlusOrMinus = true;
            MoveOrRotate = true;
            typ = GameObjectType.Pirate;
            speed = 6;
            alive = true;
            width = w;
            height = h;

            base.MakeTheSize();
            base.MakeAura();
            base.SetAnimationValues(h, w, tex, 0, true);
            base.GetCollisionInfo();
            base.SetOrigin();

            this.GameObjectsID = gameObjectCounter;

            base.CreateWhatForGameObject = GameObjectType.Nothing;
            value = 100;
            map = ma;
            shield = false;
            destroyAmin = false;
            destroyCounter = 4;
            rectFuture = new Rectangle();
            elapsedHoldDir = 0;
            elapsedEvade = 0;
            standby = true;
            upgrade = upgr;
            elapsedRespawn = 0;
            if(upgrade)
            {
                shield = true;
                eatHits = 0;
            }
            base.SetExplosionOrigin();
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
    }
}
