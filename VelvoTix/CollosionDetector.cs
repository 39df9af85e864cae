/*
 * Detects collisions among the sprites in a game object container and marks the results on the
 * sprites themselves. Each live non-planet sprite is tested against the candidates in its own
 * ObjectsToDecide list, first by destination rectangle. Against a planet, a per-pixel alpha test
 * runs in the planet's texture space and only the tested sprite is affected. Any other overlap
 * affects both sprites. A shielded sprite gets getHit set instead of dying, and a killed sprite
 * records the other sprite's ID in KillerID.
 */
using Microsoft.Xna.Framework;
using System;

namespace VelvoTix
{
    /// <summary>
    /// Holds no fields, and its constructor does nothing.
    /// </summary>
    class CollosionDetector
    
    {
        
       
        public CollosionDetector()
        {
        }
        
        /// <summary>
        /// Returns nothing; all results are written onto the sprites. Because alive is changed
        /// during the pass, a sprite killed by an earlier pair is skipped in later pairs.
        /// </summary>
        public void CheckCollision(ref GameObjectsContainer obj)
        {
            foreach (Sprite item in obj.GetObjects())
            {
                //Spirte objektumának ütközésdetektálása, minden objektuemra szü
                if (item.typ != Sprite.GameObjectType.Planet && item.alive)
                {
                    // Competitors, shots and defense satellites are checked even when not
                    // drawable; every other type is checked only while drawable.
                    if (item.IsDrawable || (item.typ == Sprite.GameObjectType.Competitor|| item.typ == Sprite.GameObjectType.Shoot || item.typ == Sprite.GameObjectType.DefenseSatellite))
                    {
                        // Only the pairs listed in each sprite's ObjectsToDecide are ever tested;
                        // this method only reads that list.
                        foreach (Sprite item2 in item.ObjectsToDecide)
                        {
                            //Spirte objektumának ütközésdetektálása, minden objektuemra szü
                            if (item.GameObjectsID != item2.GameObjectsID || item2.typ != Sprite.GameObjectType.Nothing && item.typ != Sprite.GameObjectType.Nothing && item.typ != Sprite.GameObjectType.Alien && item2.typ != Sprite.GameObjectType.Alien && item.typ != Sprite.GameObjectType.Pirate && item2.typ != Sprite.GameObjectType.Pirate && item.typ != Sprite.GameObjectType.Competitor && item2.typ != Sprite.GameObjectType.Competitor && item.typ != Sprite.GameObjectType.DefenseSatellite && item2.typ != Sprite.GameObjectType.DefenseSatellite || item.typ != Sprite.GameObjectType.Shoot && item2.typ != Sprite.GameObjectType.Shoot)
                            {

                                // A competitor with planetConquering set skips planets entirely,
                                // so overlapping a planet neither kills it nor flags a hit.
                                if (!(item.typ == Sprite.GameObjectType.Competitor && item.planetConquering && item2.typ == Sprite.GameObjectType.Planet))
                                {
                                    // An item killed by an earlier candidate hits nothing more.
                                    if (item2.alive && item.alive)
                                    {
                                        // The rectangle test is the cheap filter; the pixel test
                                        // below runs only when the destination rectangles overlap.
                                        if (item.DestRect.Intersects(item2.DestRect))
                                        {
                                            // A planet is never damaged here; only item's flags
                                            // change in this branch.
                                            if (item2.typ == Sprite.GameObjectType.Planet)
                                            {
                                                //transzformációs máztrix kiszámítása 
                                                Matrix tr = Matrix.Multiply(item.Transformation, Matrix.Invert(item2.Transformation));// itemnek mondjuk a hajónak vannak szögei
                                                // unitx and unity give the step in planet texture
                                                // space for one column or one row of item's texture,
                                                // and rowStart is where item's pixel (0,0) lands.
                                                Vector2 unitx = Vector2.Transform(Vector2.UnitX, tr);
                                                Vector2 unity = Vector2.Transform(Vector2.UnitY, tr);
                                                Vector2 columnxrow = Vector2.Zero;
                                                Vector2 rowStart = Vector2.Transform(Vector2.Zero, tr);
                                                //végigmegyünk az első Sprite textúráját jelentő Color Array-en
                                                for (int row = 0; row < item.height; row++)
                                                {
                                                    columnxrow = rowStart;
                                                    for (int column = 0; column < item.width; column++)
                                                    {
                                                        // Each item pixel is mapped and rounded to the
                                                        // nearest planet pixel; with tr as the identity,
                                                        // item pixel (3,2) is compared with planet pixel
                                                        // (3,2).
                                                        columnxrow = Vector2.Transform(new Vector2(column, row), tr);
                                                        int x = (int)Math.Round(columnxrow.X);
                                                        int y = (int)Math.Round(columnxrow.Y);
                                                        // Item pixels that land outside the planet texture
                                                        // are skipped, which also keeps the index into
                                                        // item2.pixels in range.
                                                        if (0 <= x && x < item2.width && 0 <= y && y < item2.height)
                                                        {

                                                            // pixels is row-major, so the index is column + row
                                                            // * width; column 3, row 2 in a 10-pixel-wide
                                                            // texture gives index 23.
                                                            Color p1 = item.pixels[(column) + (row) * item.width];
                                                            Color p2 = item2.pixels[x + y * item2.width];
                                                            if (p1.A != 0 && p2.A != 0) //Alfa értékének vizsgálata, ha nem 0 akkor nem üres a pixel, ha nem üres a pixel, akkor ütköztek
                                                            {
                                                                // Finding an overlap does not stop the loops, so a
                                                                // shielded item may have getHit set several times;
                                                                // an unshielded item just stays dead.
                                                                if (!item.shield)
                                                                {
                                                                    item.alive = false;
                                                                    // A shot dies without destroyAmin being set; every
                                                                    // other type is flagged with it.
                                                                    if (item.typ != Sprite.GameObjectType.Shoot)
                                                                    {
                                                                        item.destroyAmin = true;
                                                                    }
                                                                    // The planet's ID is recorded as the killer.
                                                                    item.KillerID = item2.GameObjectsID;
                                                                }
                                                                else
                                                                {
                                                                    item.getHit = true;
                                                                }

                                                            }
                                                        }
                                                        columnxrow = columnxrow + unitx;
                                                    }
                                                    rowStart = rowStart + unity;
                                                }

                                            }
                                            else
                                            {
                                                // For non-planet hits each side is resolved on its
                                                // own shield: it either dies or gets getHit.
                                                if (item2.alive)
                                                {
                                                    if (!item.shield)
                                                    {
                                                        item.alive = false;

                                                        if (item.typ != Sprite.GameObjectType.Shoot)
                                                        {
                                                            item.destroyAmin = true;
                                                        }
                                                        item.KillerID = item2.GameObjectsID;
                                                    }
                                                    else
                                                    {
                                                        item.getHit = true;
                                                    }
                                                    // item2 is resolved even if item has just died, so
                                                    // two unshielded sprites destroy each other and each
                                                    // records the other's ID as KillerID.
                                                    if (!item2.shield)
                                                    {
                                                        item2.alive = false;
                                                        if (item2.typ != Sprite.GameObjectType.Shoot)
                                                        {
                                                            item2.destroyAmin = true;
                                                        }
                                                        item2.KillerID = item.GameObjectsID;
                                                    }
                                                    else
                                                    {
                                                        item2.getHit = true;
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }
    }
}
