/*
 * Drives computer-controlled sprites one frame at a time: Update handles hit, shield and respawn
 * state, then lets MakeDecision choose a behaviour for the frame. MakeDecision keeps the evade and
 * hold timers running across frames, and while either one runs that behaviour continues before
 * anything else is checked. When neither runs, CheckCollisonInFuture probes ahead along the
 * current direction and decides between evading, holding course, attacking and searching, or
 * hunting a Player found among ObjectsToDecide. Every behaviour moves through a fresh MoveSprite.
 * Firing is reported only by setting CreateWhatForGameObject to Shoot for one call.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Storage;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Audio;
using RenbeRen;

namespace VelvoTix
{
    /*
     *     KIObjects:=KI-KontrolledObjects
     */
    public abstract class KIObjects : Sprite
    {
        /// <summary>
        /// Frame timers in seconds: elapsedEvade and elapsedHoldDir count as started only while
        /// they are above zero.
        /// </summary>
        protected TimeSpan reaction;
        protected bool RotatePlusOrMinus;
        protected 
        GameObjectType CollisionObjectType;
        protected bool targetInAura;
        protected float elapsedDeath;
        protected int eatHits;
        protected bool upgrade;
        protected bool MoveOrRotate;
        protected float elapsedAction;
        protected float elapsedAttack;
        protected float elapsedHoldDir;
        protected float elapsedEvade;
        protected Weapon shoot;

        /// <summary>
        /// Reused probe rectangle that CheckCollisonInFuture moves to each projected point.
        /// </summary>
        protected Rectangle rectFuture;

        /// <summary>
        /// Active sprites clear a pending hit by dropping the shield and setting pleaseFlacker, and
        /// only then decide and run the base update. Inactive sprites either restore the upgrade
        /// shield while destroyAmin is set, or run the respawn countdown.
        /// </summary>
        public override void Update(GameTime gt)
        {
            if (alive & !standby)
            {
                if (getHit)
                {
                    pleaseFlacker = true;
                    shield = false;
                    getHit = false;
                }
            
                MakeDecision(gt);
                base.Update(gt);
            }
            else
            {
                if (destroyAmin)
                {
                    if(upgrade)
                    {
                        shield = true;
                        eatHits = 0;
                    }    
                }
                else
                {
                    // The respawn timer only advances once something has made it positive. From
                    // there it needs more than 2 seconds of frames before alive is set, and while
                    // it is zero any spawn request and action time are cleared.
                    if (elapsedRespawn > 0)
                    {
                        elapsedRespawn += (float)gt.ElapsedGameTime.TotalSeconds;
                        if (elapsedRespawn > 2.0f)
                        {
                            elapsedRespawn = 0;
                            alive = true;
                        }
                    }
                    else
                    {
                        CreateWhatForGameObject = GameObjectType.Nothing;
                        elapsedAction = 0;
                    }
                }

            }
        }

        /// <summary>
        /// Fixed priority each frame: nothing nearby means Search, then an evade in progress, then
        /// a hold in progress, then the forward collision probe. Starting a timer means adding this
        /// frame's time to it, so the next frame takes the early branch. A frame with zero elapsed
        /// time leaves the timer at zero and does not start it.
        /// </summary>
        protected virtual void MakeDecision(GameTime gt)
        {
            scale = 1.0f;
            elapsedAction += (float)gt.ElapsedGameTime.TotalSeconds;
            elapsedAttack += (float)gt.ElapsedGameTime.TotalSeconds;
            targetInAura = false;
            if (ObjectsToDecide.Count == 0)
            {
                Search();
                return;
            }
            if (elapsedEvade > 0) 
            {
                elapsedEvade += (float)gt.ElapsedGameTime.TotalSeconds;
                Evade();
                return;
            }
            if (elapsedHoldDir > 0 & elapsedEvade == 0)
            {
                elapsedHoldDir += (float)gt.ElapsedGameTime.TotalSeconds;
                HoldDirectionAndAttack();
                return;
            }
            if (CheckCollisonInFuture())
            {
                // Planets and other ships start an evade and cancel any hold; a Player ahead
                // starts a hold-and-attack instead.
                if (CollisionObjectType == GameObjectType.Planet)
                {
                    elapsedEvade += (float)gt.ElapsedGameTime.TotalSeconds;
                    Evade();
                    elapsedHoldDir = 0;
                }
               else if (CollisionObjectType == GameObjectType.Alien || CollisionObjectType == GameObjectType.Pirate || CollisionObjectType == GameObjectType.Competitor)
                {
                    elapsedEvade += (float)gt.ElapsedGameTime.TotalSeconds;
                    Evade();
                    elapsedHoldDir = 0;
                }
               else if (elapsedHoldDir > 0 & elapsedEvade == 0)
                {
                    elapsedHoldDir += (float)gt.ElapsedGameTime.TotalSeconds;
                    HoldDirectionAndAttack();
                }
               else if(CollisionObjectType == GameObjectType.Player && elapsedEvade == 0)
                {
                    elapsedHoldDir += (float)gt.ElapsedGameTime.TotalSeconds;
                    HoldDirectionAndAttack();
                }
                else if (CollisionObjectType == GameObjectType.Asteroid && elapsedHoldDir == 0 && elapsedEvade == 0)
                {
                    Attack();
                    Search();
                }
                else if (CollisionObjectType == GameObjectType.DefenseSatellite && elapsedHoldDir == 0 && elapsedEvade == 0)
                {
                    Attack();
                    Search();
                }
                else if (elapsedHoldDir == 0 && elapsedEvade == 0)
                {
                    Attack();
                    Search();
                }
            }
            else
            {
                if (elapsedHoldDir == 0 && elapsedEvade == 0)
                {
                    // Only the first Player in ObjectsToDecide becomes huntedTarget.
                    foreach (Sprite s in ObjectsToDecide)
                    {
                        if (s.typ == GameObjectType.Player)
                        {
                            targetInAura = true;
                            huntedTarget = s;
                            break;
                        }
                    }
                    if (targetInAura)
                    {
                        HuntPlayer();
                    }
                    else
                    {
                        Search();
                    }
                }
                else
                {
                    Search();
                }
            }

        }

        public virtual GameObjectType CreateGameObject()
        {
            return typ;
        }

        /// <summary>
        /// Tests 45 points ahead, at distances 500, 490 and so on down to 60, since the loop ends
        /// on reaching 50. No probe ends the loop early, so CollisionObjectType keeps the last
        /// match found, which is the nearest distance that hit and, within it, the later object in
        /// the list.
        /// </summary>
        protected virtual bool CheckCollisonInFuture()
        {
            bool result = false;
            rectFuture = DestRect; ;
            MoveSprite check = new MoveSprite(direction, position);
            for (int adviseDist = 500; adviseDist != 50; adviseDist-=10)
            {
                Vector2 vct = check.Move(adviseDist, position, direction, true, map);  
           
                rectFuture.X = (int)vct.X;
                rectFuture.Y = (int)vct.Y;

                foreach (Sprite s in ObjectsToDecide)
                {
                    if (rectFuture.Intersects(s.DestRect))
                    {
                        CollisionObjectType = s.typ;
                        result = true;
                    }
                }
            }
            return result;
        
        }
        /// <summary>
        /// Turns 10 units per call toward the target. If the sprite is right of the target it
        /// always turns with true; otherwise it turns with true when it is below the target and
        /// with false when it is above. With equal Y and X at or left of the target it does not
        /// turn.
        /// </summary>
        protected virtual void HuntPlayer()
        {
            MoveSprite hunt = new MoveSprite(direction, position);
            if (position.X - huntedTarget.position.X > 0)
            {
                rotation = hunt.RotateMe(true, 10, rotation); 
                direction = hunt.getDirection();
             
            }
            else if (position.Y - huntedTarget.position.Y > 0)
            {
                rotation = hunt.RotateMe(true, 10, rotation);
                direction = hunt.getDirection();
            }           
            else if (position.Y - huntedTarget.position.Y < 0)
            {
                rotation = hunt.RotateMe(false, 10, rotation);
                direction = hunt.getDirection();
            }
        }
        protected virtual void ConqPlanet(GameTime gt)
        {

        }
        /// <summary>
        /// Fires if the cooldown allows and moves straight at speed. Once the hold has run past 0.5
        /// seconds the timer resets to zero, which ends the hold in MakeDecision.
        /// </summary>
        protected virtual void HoldDirectionAndAttack()
        {
            Attack();
            MoveSprite hold = new MoveSprite(direction, position);             
            position = hold.Move(speed, position, direction, true, map);            

            if (elapsedHoldDir > 0.5f)
            {
                elapsedHoldDir = 0;
            }
        }

        /// <summary>
        /// Next(20) gives 0 to 19, so a turn happens on 1 call in 20 and a move on the other 19.
        /// The turn uses true 2 times in 3, since Next(3) gives 0, 1 or 2 and only 0 means false,
        /// and a random amount from 0 to 19.
        /// </summary>
        protected virtual void Search()
        {
            MoveSprite search = new MoveSprite(direction, position);
            int moving = GameStart.random.Next(20);
            if (moving == 0)
            {
                MoveOrRotate = true;
            }
            else 
            {
                MoveOrRotate = false;
            }

            // if rotate set sign plus or minus 
            if (MoveOrRotate)
            {
                int sign = GameStart.random.Next(3);
                if (sign == 0)
                {
                    RotatePlusOrMinus = false;
                }
                else
                {
                    RotatePlusOrMinus = true;
                }

                //rotate 
                rotation = search.RotateMe(RotatePlusOrMinus, GameStart.random.Next(0, 20), rotation);
                direction = search.getDirection();
                
            }         
            //move
            else
            {
                // Searching moves 2 faster than speed. When the mover does not report
                // blnHitBounds, the sprite also turns by 10 to 29.
                position = search.Move(speed+2, position, direction, true, map);

                if (!search.blnHitBounds)
                {
                    rotation = search.RotateMe(true, GameStart.random.Next(10, 30), rotation);
                    direction = search.getDirection();                
                }
            }

        }
        /// <summary>
        /// The shot request lasts a single call, because the next call resets it to Nothing.
        /// elapsedAttack grows in MakeDecision, so with 1/60 second frames a shot comes about every
        /// 48 frames.
        /// </summary>
        protected virtual void Attack()
        {
            if (elapsedAttack > 0.8f && alive)
            {
                CreateWhatForGameObject = GameObjectType.Shoot;
                elapsedAttack = 0;
                
            }
            else
            {
                CreateWhatForGameObject = GameObjectType.Nothing;
            }
        }
        
        /// <summary>
        /// Fires if allowed, turns with true by 1 to 4 and moves at speed + 1. After 1.5 seconds
        /// the timer resets and normal decisions resume.
        /// </summary>
        protected virtual void Evade()
        {
            Attack();
            MoveSprite evade = new MoveSprite(direction, position);
            rotation = evade.RotateMe(true, GameStart.random.Next(1, 5), rotation);
            direction = evade.getDirection();
            position = evade.Move(speed + 1, position, direction, true, map);
           
            if (elapsedEvade > 1.5f)
            {
                elapsedEvade = 0;
            }
        }
    }
 }
