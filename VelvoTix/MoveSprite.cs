using System;
using Microsoft.Xna.Framework;
using RenbeRen;
namespace VelvoTix
{
    /// <summary>
    /// Helper for one step: it holds a direction and position, rotates or moves them, and records
    /// through blnHitBounds whether the move stayed inside the map.
    /// </summary>
    internal class MoveSprite
    {
        /// <summary>
        /// Für vereinfachung der Sprite Bewegungen...
        /// </summary>
        

        #region Vars

        private Vector2 direction;
        private Vector2 position;
        public bool blnHitBounds { get; set; }
        private float rotation;

        #endregion

        public MoveSprite(Vector2 dir, Vector2 pos)
        {
            this.direction = dir;
            this.position = pos;
            blnHitBounds = true;
        }


        public Vector2 getDirection()
        {
            return direction;
        }

        public Vector2 getPosition()
        {
            return position;
        }

        /// <summary>
        /// ...Ziel des Sprites kann "gedreht" (verändert) werden...
        /// </summary>
        /// <param name="PlusMinus">Links oder Rechtsrotation</param>
        /// <param name="degrees">Wie viel Grad</param>
        /// <param name="rot">Sprite Rotation</param>
        /// <returns></returns>
        public float RotateMe(bool PlusMinus, float degrees, float rot)
        {
            if (PlusMinus)
            {
                // Rotates the direction vector and the sprite angle by the same amount, so the
                // drawing matches the heading.
                this.direction = Vector2.Transform(this.direction, Matrix.CreateRotationZ(MathHelper.ToRadians(degrees)));
                this.direction.Normalize();
                rot += MathHelper.ToRadians(degrees);
            }
            else
            {
                this.direction = Vector2.Transform(this.direction, Matrix.CreateRotationZ(MathHelper.ToRadians(-degrees)));
                this.direction.Normalize();
                rot -= MathHelper.ToRadians(degrees);
            }

            // C# % keeps the sign, so the angle stays in (-2π, 2π), not [0, 2π).
            rotation = rot % MathHelper.TwoPi;
            return rotation;
        }

        /// <summary>
        /// Überprüft die Grenzen, damit die Sprites sich außerhalbe der Grenzen verhalten können, oder bewegungslos sind...
        /// </summary>
        /// <param name="unit"> Wenn eine Bewegung gewünscht wird</param>
        /// <param name="pos">Ausgangsposition</param>
        /// <param name="dir">Richtung</param>
        /// <param name="check">Es wird auf prüfung der Grenzen bestanden</param>
        /// <param name="map">Die Map um.. :)</param>
        /// <returns></returns>
        public Vector2 Move(float unit, Vector2 pos, Vector2 dir, bool check, RenbeRen.Map map)
        {
            if (check)
            {
                Vector2 v2 = new Vector2();
                // Strict inequalities: a position on the boundary or outside it is returned
                // unchanged and flagged like a refused step.
                if (pos.X > map.xl && pos.X < map.xr && pos.Y > map.yo && pos.Y < map.yu)
                {
                    v2 = pos + dir * unit;
                    if (v2.X > map.xl && v2.X < map.xr && v2.Y > map.yo && v2.Y < map.yu)
                    {
                        position = v2;
                    }
                    else
                    {
                        // A step that would cross a boundary is refused entirely; the object stays
                        // where it was and is flagged.
                        position = pos;
                        blnHitBounds = false;
                    }
                }
                else
                {
                    blnHitBounds = false;
                }
            }
            else
            {
                position = pos + dir * unit;
            }
            return position;
        }
    }
}
