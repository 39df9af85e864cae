/*
 * Competitors is an opponent AI that picks the nearest planet in ObjectsToDecide that it does not
 * own, that no Competitor owns and that the partner competitor is not hunting. It then flies
 * there, closes in to orbit distance and circles the planet, shooting at whatever lies in its
 * path. MakeDecision is the per-frame entry point. A post-abandon drift timer and an evade timer
 * take precedence; otherwise it calls Search when nothing is near, runs ConqPlanet once a target
 * is set, and otherwise scans the path ahead and chooses a target. ConqPlanet is a three-stage
 * state machine driven by planetTarget and planetConquering: align, close in, orbit. Attack only
 * sets CreateWhatForGameObject to Shoot, so the shot is created wherever that field is read.
 * otherCompet must be assigned before a planet comes in range, since both MakeDecision and
 * ConqPlanet dereference it.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using RenbeRen;

namespace VelvoTix
{
    public class Competitors : KIObjects
    {
        /// <summary>
        /// KI Objekt mit KI Muster...!
        /// </summary>
        #region Variables

        private Rectangle rectDest; // Für ein besitzbaren Planeten.s
        /// <summary>
        /// The partner competitor. Its huntedTarget is excluded when choosing a target, and a
        /// target carrying its ID is abandoned in ConqPlanet.
        /// </summary>
        public Competitors otherCompet { get; set; }

        /// <summary>
        /// Becomes true once the heading reaches rectDest with a clear path. This switches
        /// ConqPlanet from turning in place to closing in on the planet.
        /// </summary>
        private bool planetTarget;
        /// <summary>
        /// Count consecutive one-degree turns in the orbit stage. They are capped at 25 inward and
        /// 110 outward, and each resets the other, so a long one-sided correction ends in straight
        /// flight.
        /// </summary>
        private int rotationCounterfalse;
        private int rotationCountertrue;
        /// <summary>
        /// The sprite last matched by CheckCollisonInFuture. It is only meaningful right after that
        /// method returns true.
        /// </summary>
        private Sprite collisionObject;
        /// <summary>
        /// Nonzero means the post-abandon drift. MakeDecision flies straight, adding frame time,
        /// until the value exceeds 1 second and is reset.
        /// </summary>
        private float elapsedIsConquered;
        /// <summary>
        /// Subtracted from speed during orbit turns. With speed 4 this gives 2 on S planets, 2.8 on
        /// M and 3.5 on the rest.
        /// </summary>
        private float conqSpeed;
        /// <summary>
        /// Holds the last positionDiff computed in the orbit stage.
        /// </summary>
        public int diffTest;
        /// <summary>
        /// Degrees turned while searching for alignment. It rises by 2 per frame, so it hits
        /// exactly 360 after 180 frames, which forces an evade and resets it.
        /// </summary>
        private float stopRotation;

        public enum StrategyPattern { SaveTheWorthest, Random };
        public StrategyPattern stratPattern;

        /// <summary>
        /// The position at the start of the latest MakeDecision call.
        /// </summary>
        public Vector2 posBef { get; set; }
        #endregion

        public Competitors() { }

        /// <summary>
        /// Wieder die schlichte Ob. bzw. KI-Objekt...
        /// </summary>
        /// <param name="pos">Startposition</param>
        /// <param name="dir">Richtung</param>
        /// <param name="h">Höhe</param>
        /// <param name="w">Breite</param>
        /// <param name="tex">Textur dazu</param>
        /// <param name="texCon">Textur falls das Objekt einen gewollten Planeten besetzt</param>
        /// <param name="col">Farbe</param>
        /// <param name="ma">Übergabe der Karte (Map)</param>
        /// <param name="gameObjectCounter"></param>
        public Competitors(Vector2 pos, Vector2 dir, int h, int w, Texture2D tex, Texture2D texCon, Color col, RenbeRen.Map ma, int gameObjectCounter)
        {
            this.auraFactor = 6;

            ObjectsToDecide = new List<Sprite>();
            position = pos;
            posBef = pos;
            direction = dir;
            texture = tex;
            texConq = texCon;
            IsDrawable = false;
            tint = col;
            RotatePlusOrMinus = true;
            MoveOrRotate = true;
            typ = Sprite.GameObjectType.Competitor;
            speed = 4.0f;
            alive = true;
            width = w;
            height = h;
            MakeTheSize();
            MakeAura();
            SetAnimationValues(height, width, tex, 0.0f, true);
            GetCollisionInfo();
            SetOrigin();
            GameObjectsID = gameObjectCounter;
            CreateWhatForGameObject = Sprite.GameObjectType.Nothing;
            value = 100;
            elapsedAction = 0.0f;
            map = ma;
            // The shield starts raised, and resetCompet raises it again.
            shield = true;
            destroyAmin = false;
            destroyCounter = 4;
            rectFuture = new Rectangle();
            elapsedHoldDir = 0.0f;
            elapsedEvade = 0.0f;
            ConqPlanets = new List<Sprite>();
            planetTarget = false;
            planetConquering = false;
            rectDest = new Rectangle();
            rotationCounterfalse = 0;
            rotationCountertrue = 0;
            elapsedIsConquered = 0.0f;
            stratPattern = Competitors.StrategyPattern.SaveTheWorthest;
            // Null until a caller pairs this competitor with another one; the target checks
            // dereference it.
            otherCompet = null;
            huntedTarget = null;
            standby = false;
            pleaseFlacker = false;
            SetExplosionOrigin();
            
        }

        /// <summary>
        /// Setzt die KI wieder auf Anfang...
        /// </summary>
        public void resetCompet()
        {
            // Returns the AI to the search state. It clears the target, the stage flags, the turn
            // counters and any pending shot, points the heading up as (0,-1) with rotation 0, and
            // empties ObjectsToDecide. It leaves position, elapsedEvade, elapsedAttack and
            // stopRotation unchanged.
            CreateWhatForGameObject = Sprite.GameObjectType.Nothing;
            elapsedAction = 0.0f;
            rectDest = new Rectangle();
            collisionObject = null;
            elapsedIsConquered = 0.0f;
            planetTarget = false;
            planetConquering = false;
            rectDest = new Rectangle();
            rotationCounterfalse = 0;
            rotationCountertrue = 0;
            targetInAura = false;
            direction = new Vector2(0, -1);
            rotation = 0.0f;
            huntedTarget = null;
            posBef = position;
            ObjectsToDecide.Clear();
            shield = true;
        }

        /// <summary>
        /// Muster für denn Kampf und Konquestrierung...
        /// </summary>
        /// <param name="gt"></param>
        #region Conqueror

        protected override void ConqPlanet(GameTime gt)
        {
            // Requires huntedTarget to be non-null; it is only reached through MakeDecision once a
            // target has been chosen.
            MoveSprite ms = new MoveSprite(direction, position);
            // A target that carries this competitor's ID or the partner's ID is given up. The
            // competitor turns 20 degrees in the negative direction, speeds off at speed+2 and
            // clears both stage flags. Making elapsedIsConquered positive starts the drift that
            // MakeDecision runs on the following frames.
            if (GameObjectsID == huntedTarget.GameObjectsID || otherCompet.GameObjectsID == huntedTarget.GameObjectsID)
            {
                targetInAura = false;
                rotation = ms.RotateMe(false, 20, rotation);
                direction = ms.getDirection();
                position = ms.Move(speed + 2.0f, position, direction, true, map);
                planetConquering = false;
                planetTarget = false;
                elapsedIsConquered += (float)gt.ElapsedGameTime.TotalSeconds;
            }
            else
            {
                // Straight-line distance to the planet's centre. For example, offsets (300, 400)
                // give 500.
                double diffX = huntedTarget.vecCenterReal.X - position.X;
                double diffY = huntedTarget.vecCenterReal.Y - position.Y;
                double diffXY = Math.Sqrt(Math.Pow(diffX, 2) + Math.Pow(diffY, 2));


                if (!planetConquering)
                {
                    if (!planetTarget)
                    {
                        // An evade already in progress keeps running, accumulating time, until
                        // Evade resets the timer after 2.5 seconds.
                        if (elapsedEvade > 0.0f)
                        {
                            elapsedEvade += (float)gt.ElapsedGameTime.TotalSeconds;

                            Evade();
                        }
                        else
                        {
                            // Projects the current rectangle diffXY units ahead, which is the
                            // planet's distance. If it lands on rectDest, the heading points at
                            // the planet. Move returns the unmoved position when the projection
                            // would leave the map.
                            rectFuture = DestRect;
                            Vector2 v2 = ms.Move((float)diffXY, position, direction, true, map);
                            rectFuture.X = (int)v2.X;
                            rectFuture.Y = (int)v2.Y;
                            if (rectFuture.Intersects(rectDest))
                            {
                                if (CheckCollisonInFuture())
                                {
                                    // Another planet in the way starts an evade. The target
                                    // itself, or one of its own shots, still counts as aligned.
                                    // Anything else ahead is shot at.
                                    if (collisionObject.typ == Sprite.GameObjectType.Planet && collisionObject.GameObjectsID != huntedTarget.GameObjectsID)
                                    {

                                        elapsedEvade += (float)gt.ElapsedGameTime.TotalSeconds;
                                        Evade();
                                    }
                                    else if (collisionObject.typ == Sprite.GameObjectType.Planet && collisionObject.GameObjectsID == huntedTarget.GameObjectsID)
                                    {

                                        planetTarget = true;
                                    }
                                    else if (collisionObject.typ == Sprite.GameObjectType.Shoot && collisionObject.GameObjectsID == GameObjectsID)
                                    {

                                        planetTarget = true;
                                    }
                                    else
                                    {

                                        Attack();
                                    }
                                }
                                else
                                {
                                    planetTarget = true;
                                }

                            }
                            else
                            {
                                // Not aligned yet: turn 2 degrees per frame and shoot at anything
                                // ahead. After a full 360-degree sweep without alignment, fall
                                // back to evading.
                                if (stopRotation == 360f)
                                {
                                    elapsedEvade += (float)gt.ElapsedGameTime.TotalSeconds;

                                    Evade();
                                    stopRotation = 0f;
                                }
                                else
                                {
                                    rotation = ms.RotateMe(true, 2, rotation);
                                    stopRotation += 2;
                                    direction = ms.getDirection();

                                    if (CheckCollisonInFuture())
                                    {

                                        Attack();
                                    }
                                }
                            }
                        }
                    }
                    else
                    {
                        // Closing-in stage. Obstacles are still checked each frame: another planet
                        // cancels alignment and evades, while a foreign shot or a non-planet
                        // object other than the target is fired at.
                        if (CheckCollisonInFuture())
                        {
                            if (collisionObject.typ == Sprite.GameObjectType.Planet && collisionObject.GameObjectsID != huntedTarget.GameObjectsID)
                            {
                                planetTarget = false;
                                Evade();
                            }
                            else if (collisionObject.typ != Sprite.GameObjectType.Planet && collisionObject.typ == Sprite.GameObjectType.Shoot && collisionObject.GameObjectsID != GameObjectsID)
                            {

                                Attack();
                            }
                            else if (collisionObject.typ != Sprite.GameObjectType.Planet && collisionObject.GameObjectsID != huntedTarget.GameObjectsID)
                            {

                                Attack();
                            }
                        }

                        // Fly at speed+3 until within 15 units of the orbit radius. For example,
                        // texture width 200 and orbit 50 give a threshold of 100 + 50 - 15 = 135.
                        if (diffXY > huntedTarget.texture.Width / 2 + huntedTarget.orbit - 15)
                        {

                            position = ms.Move(speed + 3.0f, position, direction, true, map);
                        }
                        else
                        {
                            // On arrival, i is drawn from 1..9 because the upper bound of Next is
                            // exclusive. The competitor is destroyed with chance 3/9 if the planet
                            // has both smallOrbit and smallerOrbit, 2/9 with smallerOrbit only,
                            // 1/9 with smallOrbit only, and never otherwise. Either way it turns
                            // 55 degrees and enters the orbit stage.
                            int r2 = 55;
                            int i = GameStart.random.Next(1, 10);
                            if (huntedTarget.smallOrbit && huntedTarget.smallerOrbit)
                            {
                                if (i == 1 || i == 2 || i == 3)
                                {
                                    alive = false;
                                    destroyAmin = true;
                                }
                            }
                            else if (huntedTarget.smallerOrbit)
                            {
                                if (i == 1 || i == 2)
                                {
                                    alive = false;
                                    destroyAmin = true;
                                }
                            }
                            else if (huntedTarget.smallOrbit && i == 1)
                            {
                                alive = false;
                                destroyAmin = true;
                            }

                            rotation = ms.RotateMe(false, r2, rotation);
                            direction = ms.getDirection();
                            planetConquering = true;
                        }
                    }
                }
                else
                {
                    if (CheckCollisonInFuture())
                    {
                        // While orbiting, it fires at any of the listed hostile types found ahead;
                        // planets in the path are ignored.
                        if (collisionObject.typ == Sprite.GameObjectType.Alien || collisionObject.typ == Sprite.GameObjectType.Pirate || collisionObject.typ == Sprite.GameObjectType.Asteroid || collisionObject.typ == Sprite.GameObjectType.DefenseSatellite || collisionObject.typ == Sprite.GameObjectType.Player || collisionObject.typ == Sprite.GameObjectType.Shoot)
                        {
                            Attack();
                        }
                    }

                    // Siehe kommentare BEI PLAYER KLASSE!
                    if (huntedTarget.planetSiz == Sprite.planetSize.S)
                    {
                        // Smaller planets get a larger conqSpeed, so the competitor travels more
                        // slowly while turning around them.
                        conqSpeed = 2;
                    }
                    else if (huntedTarget.planetSiz == Sprite.planetSize.M)
                    {
                        conqSpeed = 1.2f;
                    }
                    else
                    {
                        conqSpeed = 0.5f;
                    }


                    // positionDiff is the distance minus (planet radius + orbit). Because it is an
                    // int, only -41 falls in the straight-ahead band. At -42 or below the
                    // competitor turns negative for up to 25 frames; at -40 or above it turns
                    // positive for up to 110 frames. For example, radius 100, orbit 50 and
                    // distance 105 give -45, which turns it negative.
                    int positionDiff = (int)diffXY - (huntedTarget.texture.Width / 2 + huntedTarget.orbit);
                    diffTest = positionDiff;
                    if (positionDiff < -40 && positionDiff > -42)
                    {
                        position = ms.Move(speed, position, direction, true, map);
                        rotationCountertrue = 0;
                        rotationCounterfalse = 0;
                    }
                    else if (positionDiff <= -42)
                    {
                        if (rotationCounterfalse < 25)
                        {
                            rotation = ms.RotateMe(false, 1, rotation);
                            direction = ms.getDirection();
                            position = ms.Move(speed - conqSpeed, position, direction, true, map);
                            rotationCounterfalse++;
                            rotationCountertrue = 0;
                        }
                        else
                        {
                            position = ms.Move(speed, position, direction, true, map);
                        }
                    }
                    else
                    {
                        if (rotationCountertrue < 110)
                        {

                            rotation = ms.RotateMe(true, 1, rotation);
                            direction = ms.getDirection();
                            position = ms.Move(speed - conqSpeed, position, direction, true, map);
                            rotationCountertrue++;
                            rotationCounterfalse = 0;
                        }
                        else
                        {
                            position = ms.Move(speed, position, direction, true, map);
                        }
                    }
                }
            }
        }
        #endregion
        #region Defender
        /// <summary>
        /// Wenn er seine Gegner entdeckt: Dieser Soldier greift unverzüglich an...
        /// </summary>
        protected override void Attack()
        {
            // Rate-limits shots to one per 0.8 seconds of elapsedAttack. Any call inside the
            // cooldown clears the request, so a Shoot stays set only until the next Attack call.
            if (elapsedAttack > 0.8f)
            {
                CreateWhatForGameObject = Sprite.GameObjectType.Shoot;
                elapsedAttack = 0.0f;
            }
            else
            {
                CreateWhatForGameObject = Sprite.GameObjectType.Nothing;
            }
        }

        /// <summary>
        /// Orientierung an der Zielsuche: Überprüft ob ein der Distanzen bis zum möglichen Zielobjekt frei ist oder parallel liegt...
        /// </summary>
        /// <returns></returns>
        protected override bool CheckCollisonInFuture()
        {
            // Samples 25 distances ahead, 300 down to 60 in steps of 10; the loop relies on 50
            // being hit exactly. It returns true if the projected rectangle meets any sprite in
            // ObjectsToDecide. Since sampling runs from far to near, collisionObject ends as the
            // match at the shortest distance, and the later list entry wins a tie. A projection
            // that would leave the map falls back to the current position.
            bool blnChecker = false;
            rectFuture = DestRect;
            MoveSprite ms = new MoveSprite(direction, position);
            for (int i = 300; i != 50; i -= 10)
            {
                Vector2 v2 = ms.Move(i, position, direction, true, map);
                rectFuture.X = (int)v2.X;
                rectFuture.Y = (int)v2.Y;

                foreach (Sprite s in ObjectsToDecide)
                {
                    if (rectFuture.Intersects(s.DestRect))
                    {
                        collisionObject = s;
                        blnChecker = true;
                    }
                }
            }

            return blnChecker;
        }

        /// <summary>
        /// Ausweichvariante; Wird von meherern Objekttypen benutzt: Also keine änderungen vornehmen...!
        /// </summary>
        protected override void Evade()
        {
            // Nachher ausweichen
            Attack();
            // Fires first, then turns 1 degree in the positive direction (Next(1,2) always yields
            // 1) and moves at speed+3. Callers keep adding to elapsedEvade while it is positive;
            // resetting it past 2.5 seconds ends the evade.
            MoveSprite ms = new MoveSprite(direction, position);
            rotation = ms.RotateMe(true, GameStart.random.Next(1, 2), rotation);
            direction = ms.getDirection();
            position = ms.Move(speed + 3.0f, position, direction, true, map);
            if (elapsedEvade > 2.5f)
            {
                elapsedEvade = 0.0f;
            }

        }
        #endregion
        #region Muster der KI
        /// Dies kann durch ein KI Objekt fertig bestimmt werden
        /// <param name="gt"></param>
        protected override void MakeDecision(GameTime gt)
        {
            // The attack cooldown only advances here, so shots are timed by decision frames.
            elapsedAttack += (float)gt.ElapsedGameTime.TotalSeconds;
            posBef = position;
            // Dem "Toten"-Konqueror wird lange lebenszeit gegönnt...

            if (elapsedIsConquered > 0.0f)
            {
                // Post-abandon drift: fly straight on the current heading for about one second
                // before deciding again.
                MoveSprite ms = new MoveSprite(direction, position);
                position = ms.Move(speed, position, direction, true, map);
                elapsedIsConquered += (float)gt.ElapsedGameTime.TotalSeconds;
                if (elapsedIsConquered > 1)
                {
                    elapsedIsConquered = 0.0f;
                }
            }
            else
            {
                if (elapsedEvade > 0.0f)
                {
                    elapsedEvade += (float)gt.ElapsedGameTime.TotalSeconds;
                    Attack();
                    targetInAura = false;
                    // Calls the KIObjects implementation, not this class's Evade override.
                    base.Evade();
                }
                else
                {
                    // Nothing in range, so it searches.
                    if (ObjectsToDecide.Count == 0)
                    {
                        Search();
                    }
                    else
                    {
                        // A target is already set, so the conquest state machine continues.
                        if (targetInAura)
                        {
                            ConqPlanet(gt);
                        }
                        else
                        {
                            if (CheckCollisonInFuture())
                            {
                                // A planet carrying its own ID in the path starts an evade;
                                // anything else detected ahead is shot at.
                                if (this.collisionObject.typ == Sprite.GameObjectType.Planet && this.collisionObject.GameObjectsID == GameObjectsID)
                                {
                                    elapsedEvade += (float)gt.ElapsedGameTime.TotalSeconds;
                                    Evade();
                                }
                                else
                                {
                                    Attack();
                                }
                            }
                            else
                            {
                                // Zero marks that no candidate is chosen yet. Each eligible planet
                                // that is nearer replaces huntedTarget, and rectDest is rebuilt
                                // after every eligible planet from the current best.
                                double currentKurzeste = 0;
                                // Finde nächsten Planeten zum konquestieren
                                foreach (Sprite sp in ObjectsToDecide)
                                {
                                    bool blnHunt = false;

                                    // Eligible means a planet whose ID differs from this
                                    // competitor's and whose owner is not a Competitor. The
                                    // partner's current target is then excluded by comparing
                                    // positions, not IDs.
                                    if (sp.typ == Sprite.GameObjectType.Planet && sp.GameObjectsID != GameObjectsID && sp.ownerType != Sprite.GameObjectType.Competitor)
                                    {
                                        if (otherCompet.huntedTarget != null)
                                        {
                                            if (otherCompet.huntedTarget.position != sp.position)
                                            {
                                                blnHunt = true;
                                            }
                                        }
                                        else
                                        {
                                            blnHunt = true;
                                        }

                                        if (blnHunt)
                                        {


                                            targetInAura = true;
                                            double diffX = sp.vecCenterReal.X - position.X;
                                            double diffY = sp.vecCenterReal.Y - position.Y;
                                            double diffXY = Math.Sqrt(Math.Pow(diffX, 2) + Math.Pow(diffY, 2));

                                            if (currentKurzeste == 0)
                                            {

                                                currentKurzeste = diffXY;
                                                huntedTarget = sp;
                                                targetInAura = true;
                                            }
                                            else if (diffXY < currentKurzeste)
                                            {

                                                huntedTarget = sp;
                                                currentKurzeste = diffXY;
                                            }

                                            rectDest = new Rectangle((int)huntedTarget.vecCenterReal.X - 10, (int)huntedTarget.vecCenterReal.Y - 10, 20, 20);
                                        }
                                    }
                                }
                            }

                            // No eligible planet was found and no evade is running, so it goes
                            // back to searching.
                            if (targetInAura == false && elapsedEvade == 0)
                            {
                                Search();
                            }
                        }
                    }
                }
            }
        }
        #endregion
    }
}
