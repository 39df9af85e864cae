/*
 * A projectile that flies in a straight line at the speed passed in. Each Update moves it through
 * MoveSprite, refreshes its aura, and kills it when a step is refused at the map bounds or when it
 * is more than distance from its start on either axis. Because the range check is per axis, a shot
 * with distance 500 dies at |dx| > 500 or |dy| > 500, so a diagonal shot can travel about 707
 * units.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace VelvoTix
{
    public class Weapon : Sprite

    {
        /// <summary>
        /// Das Waffen Objekt: Mit Übergabe von einigen Eigenschaften hier...
        /// </summary>
        /// <param name="or">Ursprungsposition</param>
        /// <param name="dir">Richtung</param>
        /// <param name="rota">Anfangsrotation</param>
        /// <param name="h">Höhe</param>
        /// <param name="w">Breite</param>
        /// <param name="dist">Distanz</param>
        /// <param name="tex">Textur</param>
        /// <param name="col">Farbe</param>
        /// <param name="weaponSpeed">Geschwindigkeit</param>

        private Vector2 start { get; set; }
        /// <summary>
        /// The per-axis range limit measured from start.
        /// </summary>
        private int distance { get; set; }

        public Weapon(Vector2 or, Vector2 dir, float rota, int h, int w, int dist, Texture2D tex, Color col, float weaponSpeed, RenbeRen.Map ma, int gameObjectCounter)
        {
            ObjectsToDecide = new List<Sprite>();
            this.speed =36.0f;
            speed = weaponSpeed; //Geschw. kann jedoch vom Spieler erhört werden
            position = or;
            start = or;
            direction = dir;
            rotation = rota;
            texture = tex;
            alive = true;
            tint = col;
            typ = Sprite.GameObjectType.Shoot;
            auraFactor = 2;
            MakeAura();   
            width = w;
            height = h;
            MakeTheSize();
            SetOrigin();
            SetAnimationValues(height, width, tex, 0.0f, true);
            scale = 0.33333333f;
            GetCollisionInfo();
            GameObjectsID = gameObjectCounter;
            CreateWhatForGameObject = Sprite.GameObjectType.Nothing;
            KillerID = 0;
            map = ma;
            distance = dist;
            shield = false;
            destroyAmin = false;
        }


        ~Weapon(){}

        /// <summary>
        /// Macht aus der Größe, eine Rechteck...bisher nicht benutzt
        /// </summary>
        private void setSize()
        {
            // Builds a rectangle at the origin a quarter of the texture's size and stores it as
            // DestRect.
            Rectangle r1 = new Rectangle();
            r1.X = 0;
            r1.Y = 0;
            r1.Height = texture.Height / 4;
            r1.Width = texture.Width / 4;
            DestRect = r1;
        }

        /// <summary>
        /// Die Position der Waffe wird die ganze Zeit verändert
        /// </summary>
        /// <param name="gt"></param>
        /// 
        
        public override void Update(GameTime gt)
        {
            if (alive)
            {
                MoveSprite ms = new MoveSprite(direction, position);
                position = ms.Move(speed, position, direction, true, map);
                MakeAura();
                // alive follows blnHitBounds, so any step refused at the map bounds ends the shot.
                alive = ms.blnHitBounds;

                IfIsAlive();
                base.Update(gt);
            }
        }

        private void IfIsAlive()
        {
            // distance - distance * 2 equals -distance, so each axis test amounts to |start -
            // position| > distance. For example, distance 400 with diffX -401 kills the shot.
            float diffX = this.start.X - this.position.X;
            float diffY = this.start.Y - this.position.Y;
            if (diffX > this.distance || diffX < this.distance - this.distance * 2)
            {
                alive = false;
            }

            if (diffY > this.distance || diffY < this.distance - this.distance * 2)
            {
                alive = false;
            }
        }

    }
}
