/*
 * Models the player's ship and its shop purchases, which are tracked in the fund credit counter.
 * The constructor fills the base Sprite state in a set order, because several steps read width,
 * height, texture or position that earlier lines set. PowerUp and SpeedUp each climb a fixed
 * ladder of values and charge one step's price, and PowerDown and SpeedDown walk the same ladder
 * back down and refund that price. BuyNewWeapon and BuyShield/SellShield follow the same
 * charge-or-refund pattern. Per-frame behaviour is left to Sprite.Update.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using RenbeRen;

namespace VelvoTix
{
    /// <summary>
    /// Upgrades use fixed steps; each Up method with bonitaet true checks the funds, and with false
    /// it always applies and may drive fund negative.
    /// </summary>
    public class Player : Sprite
    {
        /// <summary>
        /// Members are numbered from 1, so default(ArtOfWeapon) is 0, which is no member; the
        /// constructor sets OneWay explicitly.
        /// </summary>
        public enum ArtOfWeapon
        {
            OneWay = 1,
            Double = 2,
            ThreeWay = 3,
            Beam = 4
        }

        /// <summary>
        /// The upgrade methods treat this as the ladder state and recognise only 200, 350, 450, 550
        /// and 650; any other value makes PowerUp and PowerDown do nothing.
        /// </summary>
        public int PowerUpRange; //rocket pickup range
        public float PowerUpFrequence; //how often you can pickup a rocket
        public ArtOfWeapon weaponKind;
        public bool noMoreSpeedUp; //max speed
        public bool noMorePowerUP; //max improvements with rockets pickup

        public Vector2 antriebDirection { get; set; } //reverse direction flamechen

        //constructor for the player sprite (first initialization)
        public Player(Vector2 p, Texture2D tex, Texture2D texCon,
                      int w, int h, Color col, int gameObjectCounter)
        {
            // BuyNewWeapon can later replace this, and it charges for the purchase.
            weaponKind = ArtOfWeapon.OneWay;
            ObjectsToDecide = new List<Sprite>();

            // The bottom rung of the SpeedUp ladder. SpeedUp compares speed with ==, so it stays
            // on the ladder only while speed holds one of the exact values 7.5, 8.0, 8.5, 9.0 or
            // 9.5.
            speed = 7.5f;
            // The position setter already rebuilds Transformation and DestRect here, while width
            // and height are still 0. The calls below recompute the box once the size is known.
            this.position = p;
            auraFactor = 12;        //must have   
            direction = new Vector2(0, -1);
            hoveDir = new Vector2(0, -1);
            this.antriebDirection = new Vector2(0, -1);
            this.texture = tex;
            this.texConq = texCon;
            this.tint = col;
            this.IsDrawable = true;
            // Fixed screen position for drawing; the world position is kept separately in
            // position.
            this.drawPos = new Vector2(640, 360);
            this.typ = GameObjectType.Player;
            // Width and height must be set before MakeTheSize, MakeAura, GetCollisionInfo and
            // SetOrigin, all of which read them.
            height = h;
            width = w;           
            shield = false;
            this.MakeTheSize(); //for bounding boxes
            // The aura is a square centred on position, extending width * auraFactor to each side.
            // For example, a width of 50 with factor 12 gives 600 to each side, a 1200 by 1200
            // box.
            this.MakeAura();
            alive = true;
            this.SetAnimationValues(height, width, tex, 0.0f, true); //animation from my player
            // Reads a w by h block of pixels from the texture's top-left corner, so w and h must
            // fit inside tex. It also replaces the DestRect set by MakeTheSize with the
            // transformed box.
            this.GetCollisionInfo();//possible hits for explosions!
            SetOrigin(); //setting up the render-position from the picture
            GameObjectsID = gameObjectCounter; //given id from server
            CreateWhatForGameObject = Sprite.GameObjectType.Nothing; //must be here, important for stop shooting!
            // Starting with no credits means any purchase with bonitaet true fails until fund is
            // raised elsewhere.
            fund = 0;
            KillerID = 0;
            ConqPlanets = new List<Sprite>();
            PowerUpFrequence = 0.5f;
            PowerUpRange = 200;
            noMorePowerUP = false;
            noMoreSpeedUp = false;
            antriebCounter = 2;
            this.destroyAmin = false;
            this.destroyCounter = 4;
            // While this is 0, the respawn countdown in Sprite.Update stays idle, and the blinking
            // branch in Sprite.Draw is not taken.
            this.elapsedRespawn = 0.0f;
            SetExplosionOrigin();
        }

        //empty constructor
        public Player()
        {
          
        }

        //new initialization ( must have because of restarts....)
        public void SetDefaultValues()
        {
            // Only the decision list is renewed; fund, upgrades, shield and weapon keep their
            // current values.
            ObjectsToDecide = new List<Sprite>();
        }

        //buy powerup
        public bool PowerUp(bool bonitaet)
        {
            // Starts true, so when PowerUpRange is already 650 or off the ladder, the call returns
            // true without changing anything or charging.
            bool BuyPowerUP = true; 
            if (PowerUpRange == 200)
            {
                if (bonitaet)
                {
                    // Worked example at range 200 with fund 2000: the range becomes 350 and fund
                    // becomes 500. With fund 1499, nothing changes and the method returns false.
                    if (fund >= 1500)
                    {
                        PowerUpRange = 350;
                        fund -= 1500;
                        BuyPowerUP = true;
                    }
                    else
                        BuyPowerUP = false;
                }
                else
                {
                    // This unchecked branch still charges, so fund 300 becomes -1200.
                    PowerUpRange = 350;
                    fund -= 1500;
                    BuyPowerUP = true;
                }
            }
            else if (PowerUpRange == 350)
            {
                if (bonitaet)
                {
                    if (fund >= 1500)
                    {
                        // From this step on, each range rise also lowers PowerUpFrequence by 0.1,
                        // from 0.5 down to 0.2 at range 650.
                        PowerUpRange = 450;
                        PowerUpFrequence = 0.4f;
                        fund -= 1500;
                        BuyPowerUP = true;
                    }
                    else
                        BuyPowerUP = false;
                }
                else
                {
                    PowerUpRange = 450;
                    PowerUpFrequence = 0.4f;
                    fund -= 1500;
                    BuyPowerUP = true;
                }
            }
            else if (PowerUpRange == 450)
            {
                if (bonitaet)
                {
                    if (fund >= 1500)
                    {
                        PowerUpRange = 550;
                        PowerUpFrequence = 0.3f;
                        fund -= 1500;
                        BuyPowerUP = true;
                    }
                    else
                        BuyPowerUP = false;
                }
                else
                {
                    PowerUpRange = 550;
                    PowerUpFrequence = 0.3f;
                    fund -= 1500;
                    BuyPowerUP = true;
                }
            }
            else if (PowerUpRange == 550)
            {
                if (bonitaet)
                {
                    if (fund >= 1500)
                    {
                        PowerUpRange = 650;
                        PowerUpFrequence = 0.2f;
                        fund -= 1500;
                        BuyPowerUP = true;
                    }
                    else
                        BuyPowerUP = false;
                }
                else
                {
                    PowerUpRange = 650;
                    PowerUpFrequence = 0.2f;
                    fund -= 1500;
                    BuyPowerUP = true;
                }
            }
            return BuyPowerUP;
        }

        //only for server purchase 
        public void PowerDown()
        {
            // Each step down restores the previous rung's range and frequency and refunds the full
            // 1500. At range 200, nothing happens.
            if (PowerUpRange == 650)
            {
                PowerUpRange = 550;
                PowerUpFrequence = 0.3f;
                fund += 1500;
            }
            else if (PowerUpRange == 550)
            {
                PowerUpRange = 450;
                PowerUpFrequence = 0.4f;
                fund += 1500;
            }
            else if (PowerUpRange == 450)
            {
                PowerUpRange = 350;
                PowerUpFrequence = 0.5f;
                fund += 1500;
            }
            else if (PowerUpRange == 350)
            {
                PowerUpRange = 200;
                // Going back to 200 leaves PowerUpFrequence at 0.5, which was not changed on the
                // first step up.
                fund += 1500;
            } 
        }


        //speed upgrade
        public bool SpeedUp(bool bonitaet)
        {
            // As in PowerUp, a speed already at 9.5 or off the ladder returns true with no change
            // and no charge.
            bool SpeedApply = true;
            if (speed == 7.5f)
            {
                if (bonitaet)
                {
                    // Each rung adds 0.5 for 1000 credits. For example, speed 8.0 with fund 1200
                    // becomes 8.5 with fund 200.
                    if (fund >= 1000)
                    {
                        speed = 8.0f;
                        fund -= 1000;
                        SpeedApply = true;
                    }
                    else
                        SpeedApply = false;
                }
                else
                {
                    speed = 8.0f;
                    fund -= 1000;
                    SpeedApply = true;
                }
            }
            
            else if (speed == 8.0f)
            {

                if (bonitaet)
                {
                    if (fund >= 1000)
                    {
                        speed = 8.5f;
                        fund -= 1000;
                        SpeedApply = true;
                    }
                    else
                        SpeedApply = false;
                }
                else
                {
                    speed = 8.5f;
                    fund -= 1000;
                    SpeedApply = true;
                }
            }
            else if (speed == 8.5f)
            {

                if (bonitaet)
                {
                    if (fund >= 1000)
                    {
                        speed = 9.0f;
                        fund -= 1000;
                        SpeedApply = true;
                    }
                    else
                        SpeedApply = false;
                }
                else
                {
                    speed = 9.0f;
                    fund -= 1000;
                    SpeedApply = true;
                }
            }
            else if (speed == 9.0f)
            {

                if (bonitaet)
                {
                    if (fund >= 1000)
                    {
                        speed = 9.5f;
                        fund -= 1000;
                        SpeedApply = true;
                    }
                    else
                        SpeedApply = false;
                }
                else
                {
                    speed = 9.5f;
                    fund -= 1000;
                    SpeedApply = true;
                }
            }

            return SpeedApply;
        }

        //Server Speedupgrade downgrade
        public void SpeedDown()
        {
            // Mirrors SpeedUp, one rung per call with a 1000 refund. Speed 7.5 or any off-ladder
            // value is left unchanged.
            if (speed == 9.5f)
            {
                speed = 9.0f;
                fund += 1000;
            }
            else if (speed == 9.0f)
            {
                speed = 8.5f;
                fund += 1000;
            }
            else if (speed == 8.5f)
            {
                speed = 8.0f;
                fund += 1000;
            }
            else if (speed == 8.0f)
            {
                speed = 7.5f;
                fund += 1000;
            }
        }

 
        //buy a new weapon
        public bool BuyNewWeapon(ArtOfWeapon weapon, bool bonitaet)
        {
            // ArtOfWeapon.Double has no branch here, so asking for it returns true, leaves
            // weaponKind unchanged and costs nothing.
            bool canBuyWeapon = true;

            // The current weaponKind is not compared, so choosing the weapon already held still
            // charges its price again.
            if (weapon == ArtOfWeapon.OneWay)
            {
                if (bonitaet && fund < 100)
                    canBuyWeapon = false;

                if (canBuyWeapon)
                {
                    weaponKind = ArtOfWeapon.OneWay;
                    fund -= 100;
                }
            }
            else if (weapon == ArtOfWeapon.ThreeWay)
            {
                // The prices are OneWay 100, ThreeWay 2000 and Beam 1500. With bonitaet false, the
                // price is taken even if fund goes negative.
                if (bonitaet && fund < 2000)
                    canBuyWeapon = false;

                if (canBuyWeapon)
                {
                    weaponKind = ArtOfWeapon.ThreeWay;
                    fund -= 2000;
                }
                
            }
            else if (weapon == ArtOfWeapon.Beam)
            {
                if (bonitaet && fund < 1500)
                    canBuyWeapon = false;

                if (canBuyWeapon)
                {
                    weaponKind = ArtOfWeapon.Beam;
                    fund -= 1500;
                }
            }
            return canBuyWeapon;
        }

        //buy shields
        public bool BuyShield(Texture2D tex, bool bonitaet)
        {
            bool canBuyShield = true;

            // The fund test applies only when no shield is fitted. With a shield already on, the
            // method returns true and charges nothing.
            if (bonitaet && !shield && fund < 200)
                    canBuyShield = false;

            if (!shield)
            {
                if (canBuyShield)
                {
                    shield = true;
                    // The shield texture replaces the ship texture. Width and height are taken
                    // from it before SetOrigin and GetCollisionInfo run, because both read them.
                    this.texture = tex;
                    this.width = tex.Width;
                    this.height = tex.Height;
                    this.SetOrigin();
                    this.GetCollisionInfo();
                    SetAnimationValues(tex.Height, tex.Width, tex, 0.0f, true);
                    fund -= 200;
                    
                }
            }
            return canBuyShield;
        }

        //sell the shield
        public void SellShield(Texture2D tex)
        {
            // Expects tex to be the ship texture without a shield. The same rebuild sequence as in
            // BuyShield runs and 200 is refunded. Without a shield, nothing happens.
            if (shield)
            {
                shield = false;
                this.texture = tex;
                this.width = tex.Width;
                this.height = tex.Height;
                this.SetOrigin();
                this.GetCollisionInfo();
                SetAnimationValues(tex.Height, tex.Width, tex, 0.0f, true);
                fund += 200;
            }
        }

        /// <summary>
        /// Adds nothing of its own. The base method rebuilds the aura while the player is alive and
        /// runs the respawn countdown while it is dead.
        /// </summary>
        public override void Update(GameTime gt)
        {
            base.Update(gt);
           
        }
    }
}
