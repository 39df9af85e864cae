/*
 * Asteroids spawns a lifeless drifting object on the map edge named by the start point, with a
 * random heading that points into the map. Each Update moves it along that heading at speed 5
 * through MoveSprite and advances its animation frame counter. It is marked dead as soon as a step
 * is refused at the map bounds. The constructor must assign map before CreateStart runs, because
 * the start position is derived from the map's right and lower bounds. MakeDecision is overridden
 * with an empty body.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using RenbeRen;

namespace VelvoTix
{
    class Asteroids : KIObjects
    {
        /// <summary>
        /// Unterklasse von KIObjects:Ist unlebendig, jedoch wichtig für den Game Flow...im Prinzip ein Weltraumschrott...
        /// </summary>
        /// 
        #region Variables

        private GameStart.StartPunkt startp;
        /// <summary>
        /// Right and lower map bounds, copied as ints from map.xr and map.yu. CreateStart picks the
        /// position along an edge from Random.Next(Max - 1), so the value lies in 0..Max-2.
        /// </summary>
        private int MaxX;
        private int MaxY;
        /// <summary>
        /// Counts Update calls so that alternateAnimCounter advances only on every second call.
        /// </summary>
        private int animHelper;

        #endregion

        /// <summary>
        /// Erstellt dir Aste mit Angabe der Starposition in der Map...
        /// </summary>
        /// <param name="h">Höhe</param>
        /// <param name="w">Breite</param>
        /// <param name="tex">Textur</param>
        /// <param name="col">Farbe</param>
        /// <param name="p">Startposition</param>
        /// <param name="ma">Karte</param>
        /// <param name="gameObjectCounter"></param>
        public Asteroids(int h, int w, Texture2D tex, Color col, GameStart.StartPunkt p, RenbeRen.Map ma, int gameObjectCounter)
        {
            // Must be set before CreateStart, which branches on it.
            startp = p;
            auraFactor = 6;
            texture = tex;
            ObjectsToDecide = new List<Sprite>();
            IsDrawable = false;
            tint = col;
            typ = Sprite.GameObjectType.Asteroid;
            this.speed = 5.0f;
            width = w;
            this.scale = 0.7f;
            height = h;
            MakeTheSize();
            MakeAura();
            // Has to come before MaxX/MaxY are read and before CreateStart.
            map = ma;
            MaxX = (int)map.xr;
            MaxY = (int)map.yu;
            CreateStart();
            alive = true;
            SetAnimationValues(height, width, tex, 0.0f, true);
            GetCollisionInfo();
            origin = new Vector2(width / 2, height / 2);
            GameObjectsID = gameObjectCounter;
            CreateWhatForGameObject = Sprite.GameObjectType.Nothing;
            value = 20;
            shield = false;
            destroyAmin = false;
            destroyCounter = 4;
            alternateAnimCounter = 0;
            animHelper = 0;
            standby = false;
            SetExplosionOrigin();
        }
        public Asteroids() { }


        public override void Update(GameTime gt)
        {
            if (alive)
            {
                // A new MoveSprite is made each frame, so blnHitBounds starts true and turns false
                // only if this frame's step was refused.
                MoveSprite ms = new MoveSprite(direction, position);
                position = ms.Move(speed, position, direction, true, map);
                animHelper++;
                // animHelper reaches 2 on every second call and is then reset.
                // alternateAnimCounter therefore runs 0, 2, ..., 94, and on reaching 96 goes back
                // to 0: 48 steps of two Updates each, so one full cycle takes 96 Updates.
                if (animHelper > 1)     //Animation der Asteroiden
                {
                    alternateAnimCounter += 2;
                    if (alternateAnimCounter == 96)
                    {
                        alternateAnimCounter = 0;
                    }
                    animHelper = 0;
                }
                // A refused step means the next position would leave the map, or the current one
                // is already outside it. This ends the asteroid's life instead of turning it back.
                if (ms.blnHitBounds == false)
                {
                    alive = false;
                }
                base.Update(gt);
            }
        }

        //Start an einer zufällären Position, welches größenteils außerhalb der Textur ist...
        private void CreateStart()
        {
            int r;
            Vector2 pos = new Vector2();
            Vector2 dir = new Vector2();
            // r decides the sign of the sideways component: 1 gives [0,1), 0 gives [-1,0).
            r = GameStart.random.Next(2);

            // On each side the inward component is one-signed: from the top dir.Y is in [0,1),
            // from the bottom in [-1,0), from the left dir.X in [0,1), from the right in [-1,0).
            // If startp matches no branch, pos and dir stay at zero.
            if (startp == GameStart.StartPunkt.oben)
            {
                pos.Y = 1;
                pos.X = GameStart.random.Next(MaxX - 1);
                dir.Y = (float)GameStart.random.NextDouble();

                if (r == 1)
                {
                    dir.X = (float)GameStart.random.NextDouble();
                }
                else
                {
                    dir.X = (float)GameStart.random.NextDouble() - 1;
                }
            }
            else if (startp == GameStart.StartPunkt.unten)
            {
                pos.Y = MaxY - 1;
                pos.X = GameStart.random.Next(MaxX - 1);
                dir.Y = (float)GameStart.random.NextDouble() - 1;


                if (r == 1)
                {
                    dir.X = (float)GameStart.random.NextDouble();
                }
                else
                {
                    dir.X = (float)GameStart.random.NextDouble() - 1;
                }

            }
            else if (startp == GameStart.StartPunkt.links)
            {
                pos.Y = GameStart.random.Next(MaxY - 1);
                pos.X = 1;
                dir.X = (float)GameStart.random.NextDouble();

                if (r == 1)
                {
                    dir.Y = (float)GameStart.random.NextDouble();
                }
                else
                {
                    dir.Y = (float)GameStart.random.NextDouble() - 1;
                }
            }
            else if (startp == GameStart.StartPunkt.rechts)
            {
                pos.Y = GameStart.random.Next(MaxY - 1);
                pos.X = MaxX - 1;
                dir.X = (float)GameStart.random.NextDouble() - 1;

                if (r == 1)
                {
                    dir.Y = (float)GameStart.random.NextDouble();
                }
                else
                {
                    dir.Y = (float)GameStart.random.NextDouble() - 1;
                }
            }

            // direction is not normalized, so the real step length varies. For example, dir (0.3,
            // 0.4) has length 0.5, and at speed 5 the asteroid moves 2.5 units per Update.
            position = pos;
            direction = dir;
            

            
        }

        protected override void MakeDecision(GameTime gt)
        {
           
        }
    }
}
