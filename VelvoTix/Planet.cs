/*
 * A planet sprite with an orbit ring around it, which a closed trail can conquer. The constructor
 * sorts the planet into a size class from its texture width, sets the aura factor from that class,
 * and derives the orbit radius and real center that CheckIfConquered measures against. Draw paints
 * the planet and walks a MoveSprite around the ring to place orbit markers. CheckIfConquered tests
 * a slice of trail points: all must lie within the radius and cross a band both right and left of
 * the center.
 */
#region Using Statements
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using System.Collections.Generic;
#endregion

namespace VelvoTix
{
    public class Planet : Sprite
    {
        public Planet(Vector2 pos, int w, int h, Texture2D tex, Texture2D texOrb, int orb, 
            Color col, int val, RenbeRen.Map ma, int percentRate, int gameObjectCounter)
        {
            position = pos;
            startpoint = pos;
            texture = tex;
            SetOrigin();
            IsConquered = false;
            orbDir = new Vector2(0, -1);
            direction = new Vector2(1, 0);
            rotation = 0.0f;
            orbRotation = 0.0f;
            // Runs before width is set, so the size comes from the texture's own width rather than
            // w; smaller classes get a larger aura factor (S 5, M 3, L 2, anything else 1).
            setPlanetSize();
            if (planetSiz == planetSize.S)
            {
                auraFactor = 5;
            }
            else if (planetSiz == planetSize.M)
            {
                auraFactor = 3;
            }
            else if (planetSiz == planetSize.L)
            {
                auraFactor = 2;
            }
            else
            {
                auraFactor = 1;
            }
            width = w;
            height = h;
            typ = GameObjectType.Planet;
            IsDrawable = false;
            tint = col;
            //Groeße festlegen
            MakeTheSize();
            //Map Anteil bestimmen
            mapRate = percentRate;

            texConq = texOrb;

            alive = true;
            SetAnimationValues(height, width, tex, 0.0f, true);
            GetCollisionInfo();

            GameObjectsID = gameObjectCounter;
            orbit = orb;
            // Radius is orbit plus half the width; for example width 400 and orbit 100 give 300.
            radius = orbit + (width / 2);
            // Half the width offsets both X and Y.
            vecCenterReal = new Vector2(position.X + (width / 2), position.Y + (width / 2));
            CreateWhatForGameObject = GameObjectType.Nothing;
            ms = new MoveSprite(orbDir, position);
            vecCenterDraw = new Vector2();
            KillerID = 0;
            value = val;
            map = ma;
            shield = false;
            destroyAmin = false;
            smallerOrbit = false;
            smallOrbit = false;
            MakeAura();
            ownerType = GameObjectType.Nothing;
        }

        //Orbiteigenschaften
        private Vector2 vecOrbit;
        private Vector2 vecCenterDraw;
        private Vector2 orbDir;
        private float orbRotation;
        private MoveSprite ms;
        /// <summary>
        /// Marker count for the ring; Draw overwrites it every frame.
        /// </summary>
        private int degrees = 720;

        public override void Draw(SpriteBatch sb, GameTime gt)
        {
            if (IsDrawable)
            {
                // S draws 359 markers one step of 1 apart, other sizes 719 markers of 0.5 apart,
                // so both sweep just under 360 units of rotation (359 and 359.5).
                float factor;
                if (planetSiz == planetSize.S)
                {
                    degrees = 360;
                    factor = 1F;
                }
                else
                {
                    degrees = 720;
                    factor = 0.5F;
                }

                sb.Draw(texture, drawPos, Color.White);

                //Orbit berechnen und drawen
                for (int i = 1; i != degrees; i++)
                {                    
                    // The ring is centered on the draw position rather than the real center, and
                    // orbDir carries over between frames, so each ring starts where the last one
                    // stopped.
                    vecCenterDraw.X = drawPos.X + (width / 2);
                    vecCenterDraw.Y = drawPos.Y + (width / 2);

                    vecOrbit = ms.Move((float)radius, vecCenterDraw, orbDir, false, map);
                    rotation = ms.RotateMe(true, factor, orbRotation);
                    orbDir = ms.getDirection();

                    sb.Draw(texConq, vecOrbit, Color.White);
                }
            }
        }

        private void setPlanetSize()
        {
            // The bands have gaps: a width such as 450 or 600 matches none and leaves planetSiz as
            // it was.
            if (texture.Width >= 320 && texture.Width <= 400)
            {
                planetSiz = planetSize.S;
            }
            else if (texture.Width >= 470 && texture.Width <= 580)
            {
                planetSiz = planetSize.M;
            }
            else if (texture.Width >= 700 && texture.Width <= 800)
            {
                planetSiz = planetSize.L;
            }
            else if (texture.Width >= 950 && texture.Width <= 1050)
            {
                planetSiz = planetSize.XL;
            }
            else if (texture.Width >= 1400)
            {
                planetSiz = planetSize.XXL;
            }
        }

        public override bool CheckIfConquered(List<Vector2> tracker, int start, int end, bool accurancy)
        {
            IsConquered = true;
            double xabst;
            double yabst;
            double abstand;
            // Every 25th trail point is tested unless accurancy is set, then every point; for
            // example start 10 and end 80 test indices 10, 35 and 60, end being exclusive.
            int hopplaLoop = 25;
            
            if(accurancy)
            {
                hopplaLoop = 1; //qualitaet
            }

            //get alle aabst
            for (int i = start; i < end; i += hopplaLoop)
            {
                // Any tested point farther than radius from the center fails the whole check.
                // Example: with center (500, 500) and radius 150, point (620, 590) lies at exactly
                // 150 and passes.
                xabst = this.vecCenterReal.X - tracker[i].X;
                yabst = this.vecCenterReal.Y - tracker[i].Y;
                abstand = Math.Sqrt(Math.Pow(xabst, 2) + Math.Pow(yabst, 2));

                if (abstand > radius)
                {
                    IsConquered = false;
                    break;
                }                
            }

            //Überprüfung der Linienkonstruktion Kreisbahn unten u.oben
            if (IsConquered)
            {
                // The right band starts half the texture width right of the center, is orbit wide
                // and 30 high, running down from the center's Y; each tested point becomes a 30 by
                // 30 box that must touch it.
                Rectangle pLine = new Rectangle((int)this.vecCenterReal.X + texture.Width / 2,
                        (int)this.vecCenterReal.Y, orbit, 30);

                Rectangle trackRect = new Rectangle((int)this.vecCenterReal.X, 
                    (int)this.vecCenterReal.Y, 30, 30);

                bool booPlaLineRight = false, booPlaLineLeft = false;

                for (int i = start; i < end; i += hopplaLoop)
                {
                    trackRect.X = (int)tracker[i].X;
                    trackRect.Y = (int)tracker[i].Y;

                    if (pLine.Intersects(trackRect))
                    {
                        booPlaLineRight = true;
                        break;
                    }                    
                }

                if (booPlaLineRight)
                {
                    // The left band starts one radius left of the center with the same size, so
                    // the trail has to cross both sides of the planet.
                    pLine = new Rectangle((int)this.vecCenterReal.X - (int)radius,
                        (int)this.vecCenterReal.Y, orbit, 30);

                    for (int i = start; i < end; i += hopplaLoop)
                    {
                        trackRect.X = (int)tracker[i].X;
                        trackRect.Y = (int)tracker[i].Y;

                        if (pLine.Intersects(trackRect))
                        {
                            booPlaLineLeft = true;
                            break;
                        }
                    }
                    if (!booPlaLineLeft)
                    {
                        IsConquered = false;
                    }
                }
                else
                {
                    // Without a right crossing there is no conquest, and the left band is never
                    // checked.
                    IsConquered = false;
                }
            }            

            return IsConquered;
        }

        /// <summary>
        /// Empty, so a planet neither moves nor changes per frame.
        /// </summary>
        public override void Update(GameTime gt)
        {
        }
    }
}
