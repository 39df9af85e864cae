/*
 * An AI satellite circles its planet and attacks rivals who do not hold that planet. The
 * constructor fixes per-level shield strength, Update spends shield hits and refreshes the aura,
 * MakeDecision moves the satellite along its orbit through Search and then decides whether to
 * attack, and BuySatellite prices each level. Orbit position and heading live in the MoveSprite
 * and orbDir, which Search, SetStartPos and GetStartPosition all advance.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using System.Collections.Generic;

namespace VelvoTix
{
    class DefenseSatellite : KIObjects
    {
        MoveSprite ms;
        Vector2 orbDir;
        /// <summary>
        /// Scratch flag for MakeDecision, reset to false after each attack.
        /// </summary>
        bool shouldIAttack;

        public DefenseSatellite(int h, int w, Texture2D tex, Color col, Sprite pla, SatelliteLvl lvl,
            int gameObjectCounter)
        {
            ObjectsToDecide = new List<Sprite>();
            auraFactor = 6;
            texture = tex;
            IsDrawable = false;
            tint = col;
            planet = pla;
            orbDir = new Vector2(0, -1);
            direction = new Vector2(1, 0);
            typ = GameObjectType.DefenseSatellite;
            width = w;
            height = h;
            alive = true;
            SetAnimationValues(h, w, tex, 0.0f, true);
            GameObjectsID = gameObjectCounter;
            GetCollisionInfo();
            SetOrigin();
            CreateWhatForGameObject = GameObjectType.Nothing;
            ms = new MoveSprite(orbDir, position);
            shield = false;
            destroyAmin = false;
            destroyCounter = 4;
            this.lvl = lvl;
            standby = false;
            SetExplosionOrigin();
            pleaseFlacker = false;
            satOnlineKill = false;
            shouldIAttack = false;

            // Every level moves at speed 1; from Lvl3 on a shield is added, and eatHits counts how
            // many hits it absorbs before a further hit takes it down. Lvl1 and Lvl2 leave eatHits
            // as inherited.
            if (this.lvl == SatelliteLvl.Lvl1)
            {
                speed = 1F;
            }
            else if (this.lvl == SatelliteLvl.Lvl2)
            {
                speed = 1F;
            }
            else if (this.lvl == SatelliteLvl.Lvl3)
            {
                speed = 1F;
                shield = true;
                eatHits = 0;
            }
            else if (this.lvl == SatelliteLvl.Lvl4)
            {
                speed = 1F;
                shield = true;
                eatHits = 1;
            }
            else if (this.lvl == SatelliteLvl.Lvl5)
            {
                speed = 1F;
                shield = true;
                eatHits = 2;
            }
        }

        public DefenseSatellite()
        {
        }

        public override void Update(GameTime gt)
        {
            // Cleared every frame, since a satellite never asks for a new object.
            CreateWhatForGameObject = GameObjectType.Nothing;
            if (alive)
            {
                //Hit Verarbeitung
                if (getHit)
                {
                    pleaseFlacker = true;
                    //Anzahl der Hits auswerten
                    if (eatHits == 0)
                    {
                        shield = false;
                        getHit = false;
                    }
                    else if (eatHits > 0)
                    {
                        eatHits--;
                        getHit = false;
                    }
                }

                MakeAura();
            }
            base.Update(gt);
        }

        protected override void MakeDecision(GameTime gt)
        {
            // Search moves the satellite along its orbit before any attack decision, so it keeps
            // circling even at Lvl1.
            Search();
            elapsedAttack += (float)gt.ElapsedGameTime.TotalSeconds;
            //lvl 2 and up
            if (lvl != SatelliteLvl.Lvl1)
            {
                foreach (Sprite pl in ObjectsToDecide)
                {
                    // A Player or Competitor is a target unless one of its conquered planets
                    // shares this satellite's planet position; the first such target ends the
                    // search. Other object types never set the flag.
                    if (pl.typ == GameObjectType.Competitor || pl.typ == GameObjectType.Player)
                    {
                        shouldIAttack = true;
                        foreach (Sprite planet in pl.ConqPlanets)
                        {
                            if (planet.position == this.planet.position)
                            {
                                shouldIAttack = false;
                                break;
                            }
                        }
                    }
                    if (shouldIAttack)
                    {
                        break;
                    }
                }
                if (shouldIAttack)
                {
                    // Calls the base Attack directly, bypassing this class's empty override.
                    base.Attack();
                    shouldIAttack = false;
                }
            }
        }

        /// <summary>
        /// Price by level: 50, 100, 200, 300, 400; any other level returns 0.
        /// </summary>
        public int BuySatellite()
        {
            int preis = 0;
            switch (lvl)
            {
                case SatelliteLvl.Lvl1:
                    preis = 50;
                    break;
                case SatelliteLvl.Lvl2:
                    preis = 100;
                    break;
                case SatelliteLvl.Lvl3:
                    preis = 200;
                    break;
                case SatelliteLvl.Lvl4:
                    preis = 300;
                    break;
                case SatelliteLvl.Lvl5:
                    preis = 400;
                    break;
            }
            return preis;
        }

        protected override void Attack()
        {
        }

        protected override void Search()
        {
            // Orbit radius is 3 less than the planet's radius, around the planet's real center.
            position = ms.Move((float)(planet.radius - 3), planet.vecCenterReal, orbDir,
                true, planet.map);

            //Rotationsgeschwindigkeit bestimmen
            if (planet.planetSiz == planetSize.S)
            {
                rotation = ms.RotateMe(true, speed + 0.2F, 0F);
            }
            else if (planet.planetSiz == planetSize.M)
            {
                rotation = ms.RotateMe(true, speed, 0F);
            }
            else if (planet.planetSiz == planetSize.L)
            {
                rotation = ms.RotateMe(true, speed - 0.2F, 0F);
            }
            else if (planet.planetSiz == planetSize.XL)
            {
                rotation = ms.RotateMe(true, speed - 0.4F, 0F);
            }
            else if (planet.planetSiz == planetSize.XXL)
            {
                rotation = ms.RotateMe(true, speed - 0.6F, 0F);
            }
            orbDir = ms.getDirection();

            // Next(0, 2) yields 0 or 1. On 1 both components come from [0, 1), otherwise from [-1,
            // 0), so direction always has two parts of the same sign and is not normalized.
            int rechtsLinks = GameStart.random.Next(0, 2);
            Vector2 randVek = new Vector2();
            if (rechtsLinks == 1)
            {
                randVek.X = (float)GameStart.random.NextDouble();
                randVek.Y = (float)GameStart.random.NextDouble();
            }
            else
            {
                randVek.X = (float)GameStart.random.NextDouble() - 1;
                randVek.Y = (float)GameStart.random.NextDouble() - 1;
            }
            direction = randVek;
            scale = 1.0F;
        }

        public void SetStartPos()
        {
            // startRot is applied as one rotation step from the current state, and orbDir follows
            // the result.
            rotation = ms.RotateMe(true, startRot, 0F);
            orbDir = ms.getDirection();
        }

        private void GetStartPosition()
        {
            // Next(1, 360) gives a whole angle from 1 to 359.
            rotation = ms.RotateMe(true, GameStart.random.Next(1, 360), 0F);

            orbDir = ms.getDirection();
        }

        public override GameObjectType CreateGameObject()
        {
            return GameObjectType.Nothing;
        }
    }
}
