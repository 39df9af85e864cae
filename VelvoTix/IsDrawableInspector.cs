/*
 * Decides each frame which objects lie close enough to the player to draw, and turns their map
 * positions into draw positions relative to the player. The player maps to (width, height):
 * drawPos = (width - (playerX - spX), height - (playerY - spY)). For example, width 640, player X
 * 1000 and sprite X 900 give a draw X of 540. Planets use a larger square window that depends on
 * their size; all other objects use 700 units. Aliens and pirates outside the window go on
 * standby, and anything drawn leaves standby. Conquer-weapon trace points are filtered with the
 * same window.
 */
using Microsoft.Xna.Framework;
using RenbeRen;
namespace VelvoTix
{
    /// <summary>
    /// Überprüft, ob Objekte zum Drawen auf dem Monitor geeignet sind
    /// </summary>
    internal class IsDrawableInspector
    {
        /// <summary>
        /// Hold the width and height from the latest call; they are the draw coordinates that the
        /// player's position maps to.
        /// </summary>
        private int x;
        private int y;

        /// <summary>
        /// Half-size of a planet's window. It is overwritten per planet size and is not reset, so a
        /// planet of an unlisted size keeps the value set by the previous listed planet.
        /// </summary>
        private int xDrawPlanet = 2000;
        private int xDrawPlanetSplit = 1000;
        private int yDrawPlanet = 2000;

        /// <summary>
        /// Half-size of the window for all other objects; a difference of exactly ±700 still counts
        /// as inside.
        /// </summary>
        private int xDraw = 700;
        private int xDrawSplit = 350;
        private int yDraw = 700;


        public IsDrawableInspector()
        {
        }

        /// <summary>
        /// Macht genau das gleiche wie: CheckIfDrawable
        /// </summary>
        /// <param name="player"></param>
        /// <param name="width"></param>
        /// <param name="height"></param>
        /// <param name="wea"></param>
        public void CheckIfDrawableOtherConqWeapons(Player player, int width, int height, ref ConquererWeapon wea)
        {
            // drawtrace is rebuilt from scratch on each call from the trace points within 700
            // units of the player on both axes.
            x = width;
            y = height;
            float diffX;
            float diffY;

            float playerX = player.position.X;
            float playerY = player.position.Y;

            wea.drawtrace.Clear();
            foreach (Vector2 vec in wea.trace)
            {
                diffX = playerX - vec.X;
                diffY = playerY - vec.Y;

                if (diffX <= xDraw && diffX >= -xDraw)
                {
                    if (diffY <= yDraw && diffY >= -yDraw)
                    {
                        Vector2 sr = new Vector2();
                        sr.X = (x - diffX);
                        sr.Y = (y - diffY);
                        wea.drawtrace.Add(sr);
                    }
                }

            }
        }


        /// <summary>
        /// Kann unterschiedlich parametisiert werden; Wurde unterteilt in ein Overhead, falls der Spieler sich auf einen eroberten Planeten stellen sollte,...
        /// ... wird gespiegelt, dass der Planet im Spiel kleiner aussieht. Dieser muss dann trozdem gut sichtbar sein...
        /// </summary>
        /// <param name="player"></param>
        /// <param name="width"></param>
        /// <param name="height"></param>
        /// <param name="obj"></param>
        public void CheckIfDrawable(Player player, int width, int height, ref GameObjectsContainer obj)
        {
            x = width;
            y = height;
            float diffX;
            float diffY;

            float playerX = player.position.X;
            float playerY = player.position.Y;

            // Only the sprite that is a Player with the given player's ID is skipped; all others
            // are classified. Checking both type and ID lets other Player objects still be drawn.
            foreach (Sprite sp in obj.GetObjects())
            {
                // Der Zuschauer soll sich selbst nicht zeichnen...
                if (sp.typ != Sprite.GameObjectType.Player || sp.GameObjectsID != player.GameObjectsID)
                {
                    // Planetenparameter:
                    if (sp.typ == Sprite.GameObjectType.Planet)
                    {
                        // Larger planets get larger windows: XXL 2200, XL 1700, L 1500, M 1200, S
                        // 1100.
                        if (sp.planetSiz == Sprite.planetSize.XXL)
                        {
                            this.xDrawPlanet = 2200;
                            this.yDrawPlanet = 2200;
                        }
                        else if (sp.planetSiz == Sprite.planetSize.XL)
                        {
                            this.xDrawPlanet = 1700;
                            this.yDrawPlanet = 1700;
                        }
                        else if (sp.planetSiz == Sprite.planetSize.L)
                        {
                            this.xDrawPlanet = 1500;
                            this.yDrawPlanet = 1500;
                        }
                        else if (sp.planetSiz == Sprite.planetSize.M)
                        {
                            this.xDrawPlanet = 1200;
                            this.yDrawPlanet = 1200;
                        }
                        else if (sp.planetSiz == Sprite.planetSize.S)
                        {
                            this.xDrawPlanet = 1100;
                            this.yDrawPlanet = 1100;
                        }

                        diffX = playerX - sp.position.X;
                        diffY = playerY - sp.position.Y;


                        // Out-of-window planets are hidden with drawPos reset to (0,0). Unlike
                        // aliens and pirates, they are never put on standby here.
                        if (diffX <= xDrawPlanet && diffX >= -xDrawPlanet)
                        {
                            if (diffY <= yDrawPlanet && diffY >= -yDrawPlanet)
                            {
                                sp.standby = false;
                                sp.IsDrawable = true;
                                Vector2 sr = new Vector2();
                                sr.X = (x - diffX);
                                sr.Y = (y - diffY);
                                sp.drawPos = sr;
                            }
                            else
                            {
                                sp.IsDrawable = false;
                                sp.drawPos = new Vector2(0, 0);
                            }
                        }
                        else
                        {
                            sp.IsDrawable = false;
                            sp.drawPos = new Vector2(0, 0);
                        }
                    }
                    // Der Rest ist normal...
                    else
                    {
                        diffX = playerX - sp.position.X;
                        diffY = playerY - sp.position.Y;

                        if (diffX <= xDraw && diffX >= -xDraw)
                        {
                            if (diffY <= yDraw && diffY >= -yDraw)
                            {
                                sp.standby = false;
                                sp.IsDrawable = true;
                                Vector2 sr = new Vector2();
                                sr.X = (x - diffX);
                                sr.Y = (y - diffY);
                                sp.drawPos = sr;

                            }
                            else
                            {
                                // Only aliens and pirates are put on standby; other types keep
                                // whatever standby value they had.
                                if (sp.typ == Sprite.GameObjectType.Alien || sp.typ == Sprite.GameObjectType.Pirate)
                                {
                                    sp.standby = true;
                                }
                                sp.IsDrawable = false;
                                sp.drawPos = new Vector2(0, 0);
                            }
                        }
                        else
                        {
                            if (sp.typ == Sprite.GameObjectType.Alien || sp.typ == Sprite.GameObjectType.Pirate)
                            {
                                sp.standby = true;
                            }
                            sp.IsDrawable = false;
                            sp.drawPos = new Vector2(0, 0);
                        }
                    }

                }


            }
        }

    }
}
