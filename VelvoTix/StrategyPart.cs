/*
 * Runs the shop screen between rounds. While the global state is StrategyPart, Update turns
 * gamepad input into purchases on the shared Player objects, and Draw renders the same fields. The
 * first frame after a state change pulls the players from GameStart, lets the single-player rival
 * spend its income, and calls Initialize to restart the 45-second timer and the per-visit
 * counters. In multiplayer each frame sends the local purchases, pumps the session and applies the
 * opponent's packet to play2, so WriteNetworkData and ReadNetworkData must keep one field order.
 * In single player START or the timer ends the visit; in multiplayer both sides must be ready.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using Microsoft.Xna.Framework.Net;
using Microsoft.Xna.Framework.Storage;

namespace VelvoTix
{
    /// <summary>
    /// The component loop calls this every frame, but Update and Draw return at once unless
    /// GameStatesManager.ActState is StrategyPart. The fields below therefore keep their values
    /// between visits unless the entry block in Update or Initialize resets them.
    /// </summary>
    class StrategyPart : DrawableGameComponent
    {
        /// <summary>
        /// Shared game object: holds the players, rivals, fonts, shared textures, the network
        /// session and NewGameObjects, the list into which every bought satellite is placed.
        /// </summary>
        GameStart gs;
        
        /// <summary>
        /// Background tile strip. It is rebuilt on every entry, advanced in Update and drawn first
        /// in Draw.
        /// </summary>
        Scrolling scrollForward;
        
        /// <summary>
        /// Selected item of the main screen. Planets is the upper area; the other four form the
        /// bottom row, left to right SpeedUp, PowerUp, Shield, ArtOfWeapon. Initialize sets it to
        /// SpeedUp on each visit.
        /// </summary>
        menuPosition menu;
        /// <summary>
        /// Index into play.ConqPlanets of the planet shown in the preview. The Left and Right
        /// handlers keep it between 0 and Count - 1, and Initialize resets it to 0. It is also sent
        /// to the opponent as the planet to which the sent satellite and orbit flags apply.
        /// </summary>
        int planet_counter;
        /// <summary>
        /// Inverted flag. False makes Draw show the "not enough money" box and true hides it.
        /// Purchase calls store their result here, the satellite and orbit handlers set it to false
        /// when a purchase is refused, and Update turns it back to true after 0.7 seconds.
        /// </summary>
        bool noMoney;
       
        /// <summary>
        /// True while a pop-up, either the weapon choice or the planet upgrades, is open. Update
        /// then sends input to the pop-up instead of the main screen, and B closes it.
        /// </summary>
        bool IslittleMenuOpen;
        /// <summary>
        /// Cursor inside the planet pop-up. NONE means the player owned no planet at entry;
        /// otherwise the cursor starts at SatelliteLvl1 on each visit.
        /// </summary>
        menuPlanetUpgrades menPlanet;

        /// <summary>
        /// Cells of the planet pop-up. The five satellite levels form the top row from left to
        /// right, and smallerOrbit and moreSmallerOrbit form the second row. The smallerOrbit cell
        /// buys the planet's smallOrbit flag, and moreSmallerOrbit buys its smallerOrbit flag, so
        /// the names are shifted by one step.
        /// </summary>
        enum menuPlanetUpgrades
        {
            SatelliteLvl1 = 1,
            SatelliteLvl2,
            SatelliteLvl3,
            SatelliteLvl4,
            SatelliteLvl5,
            smallerOrbit,
            moreSmallerOrbit,
            NONE
        }

        /// <summary>
        /// Main-screen items. Up from any bottom item jumps to Planets, and Down from Planets lands
        /// on SpeedUp.
        /// </summary>
        enum menuPosition
        {
            Planets,
            SpeedUp,
            PowerUp,
            Shield,
            ArtOfWeapon
        }

        /// <summary>
        /// Time left in this visit. Initialize sets it to 45 seconds, and each frame's elapsed time
        /// is taken off. Only its Seconds component is tested, so the visit ends once less than one
        /// whole second remains; for example, 0.6 seconds left gives Seconds 0.
        /// </summary>
        TimeSpan time;
        /// <summary>
        /// Sound requests raised by the input handlers and played once at the end of Update.
        /// makeMove is for cursor moves, makeSubmit for buys and for opening pop-ups, and makeBoost
        /// for speed and power changes.
        /// </summary>
        bool makeMove;
        bool makeSubmit;
        bool makeBoost;
        /// <summary>
        /// Seconds since the last accepted input. Every handler requires more than 0.2 seconds and
        /// then resets it to 0, which stops a held button or a tilted stick from acting on every
        /// frame.
        /// </summary>
        float controlElapsed;
        /// <summary>
        /// Drives the blinking of the selected planet's mini-map marker. Update advances it, and
        /// Draw resets it.
        /// </summary>
        float planetElapsed;
        /// <summary>
        /// Counts only while the "not enough money" box is visible. At 0.7 seconds the box is
        /// hidden and this timer goes back to 0.
        /// </summary>
        float noMoneyElapsed;
        /// <summary>
        /// Weapon under the cursor in the weapon pop-up. It is separate from play.weaponKind, which
        /// changes only when a purchase goes through. On entry it is set to the current weapon.
        /// </summary>
        Player.ArtOfWeapon underMenuWeapon;
        SpriteBatch spriteBatch;

        /// <summary>
        /// True only for a shield bought during this visit, which is the only shield that B can
        /// sell back. Initialize resets it to false.
        /// </summary>
        bool shieldDone;
        /// <summary>
        /// Number of speed purchases made in this visit and not yet undone. B may undo only while
        /// this is above zero, so upgrades from earlier visits cannot be sold back.
        /// </summary>
        int speedUpDone;
        /// <summary>
        /// The same undo counter, for power purchases.
        /// </summary>
        int powerUpDone;

        /// <summary>
        /// Round number copied from GameStart on entry, used only for display.
        /// </summary>
        int round;
        /// <summary>
        /// Indices into a rival's ConqPlanets that FillAllUpgrades marks as finished.
        /// CompetGoesShopping skips them when choosing by value and stops when every planet is
        /// listed. Only FillAllUpgrades clears and refills the list, so it carries over between
        /// calls and between visits.
        /// </summary>
        List<int> allUpgrades = new List<int>();
        Microsoft.Xna.Framework.Media.Song strategySound;

        /// <summary>
        /// Frame counters for the animated arrows. They are never reset, so the animation carries
        /// on across visits.
        /// </summary>
        int pfeilRCounter;
        int pfeilLCounter;

        /// <summary>
        /// Small texture stamped every 4 pixels to draw dotted separator lines. It is also used as
        /// the border of the three satellite slots.
        /// </summary>
        Texture2D tex_line;

        /// <summary>
        /// Large backdrop for the planet pop-up. The weapon pop-up and the message boxes use
        /// gs.strategy_bl instead.
        /// </summary>
        Texture2D strategy_blXL;

        /// <summary>
        /// Weapon icons for the host or the single player. The ...2 variants below are used when
        /// this machine is not the session host.
        /// </summary>
        Texture2D tex_oneShoot;
        Texture2D tex_threeWay;
        Texture2D tex_beamShoot;

        Texture2D tex_oneShoot2;
        Texture2D tex_threeWay2;
        Texture2D tex_beamShoot2;

        /// <summary>
        /// Upgrade bars for levels 0 to 4. Draw chooses one from exact speed and power values.
        /// </summary>
        Texture2D upgrade_Lvl0;
        Texture2D upgrade_Lvl1;
        Texture2D upgrade_Lvl2;
        Texture2D upgrade_Lvl3;
        Texture2D upgrade_Lvl4;

        /// <summary>
        /// Buttons of the planet pop-up. tex_limit_reached is drawn over any button whose upgrade
        /// can no longer be bought for the selected planet.
        /// </summary>
        Texture2D tex_buySatelliteLvl1;
        Texture2D tex_buySatelliteLvl2;
        Texture2D tex_buySatelliteLvl3;
        Texture2D tex_buySatelliteLvl4;
        Texture2D tex_buySatelliteLvl5;

        Texture2D tex_buySmallerOrbit;
        Texture2D tex_buyMuchSmallerOrbit;

        Texture2D tex_limit_reached;

        /// <summary>
        /// Satellite sprites, one per level, handed to each new DefenseSatellite that this screen
        /// creates.
        /// </summary>
        Texture2D tex_satelliteLvl1;
        Texture2D tex_satelliteLvl2;
        Texture2D tex_satelliteLvl3;
        Texture2D tex_satelliteLvl4;
        Texture2D tex_satelliteLvl5;


        /// <summary>
        /// Text layout helper, rebuilt on entry with the viewport size. Its CenterText methods
        /// store their result in text, posText and originText, which Draw reads right after each
        /// call.
        /// </summary>
        UIHelper drawStr;
        /// <summary>
        /// Local player, taken from gs.playe on entry. All purchases change this object directly.
        /// </summary>
        public Player play;
        /// <summary>
        /// Remote player in multiplayer, taken from gs.playe2 on entry. Only ReadNetworkData
        /// changes it.
        /// </summary>
        public Player play2;

        /// <summary>
        /// Single-player rivals. The income of both is paid to comp1, and only comp1 goes shopping.
        /// </summary>
        public Competitors comp1;
        public Competitors comp2;

        /// <summary>
        /// Only keeps the GameStart reference. The players, rivals and helpers are fetched each
        /// time the state is entered, in Update.
        /// </summary>
        public StrategyPart(GameStart game)
            : base(game)
        {
            gs = game;
        }

        /// <summary>
        /// Rewrites each mini-map marker's position in place, from world coordinates to screen
        /// coordinates, through MiniMapPosWrap. It runs on every entry into the state. Draw later
        /// matches markers to the selected planet by startpoint, not by this position.
        /// </summary>
        void MakeMiniMap()
        {
            foreach (Sprite mini in gs.MiniMapPlanetPos)
            {
                mini.position = MiniMapPosWrap(mini.position);
            }
        }

        /// <summary>
        /// Maps a world position onto the mini-map in the lower left. X / xr gives the fraction of
        /// the map, times 100 a percentage, and times tex_map.Width / 500 a pixel offset, so the
        /// map spans a fifth of the texture width, shifted 30 pixels right. Example: width 250, xr
        /// 2000 and X 1000 give 0.5 * 50 = 25, plus 30 makes 55. Y works the same way with yu and
        /// the texture height and is placed 330 pixels above the bottom: height 250, yu 1000 and Y
        /// 500 on a 720-pixel viewport give 25 + 390 = 415.
        /// </summary>
        Vector2 MiniMapPosWrap(Vector2 vec)
        {
            double x, y;

            x = ((gs.tex_map.Width / 500.0) * (vec.X / gs.ChosenMap.xr * 100));
            x += 30;

            y = ((gs.tex_map.Height / 500.0) * (vec.Y / gs.ChosenMap.yu * 100));
            y = y + base.GraphicsDevice.Viewport.Height - 330;

            return new Vector2((float)x, (float)y);
        }

        /// <summary>
        /// Attached to the session's SessionEnded event on entry. When the session ends, it sends
        /// the game back to the start screen through the global state.
        /// </summary>
        void netGame_SessionEnded(object sender, NetworkSessionEndedEventArgs e)
        {
            GameStatesManager.ActState = GameStatesManager.GameStates.Startscreen;
            GameStatesManager.IsStateChanged = true;
        }
       

        /// <summary>
        /// Resets the per-visit state: 45 seconds on the clock, the cursor on SpeedUp, the undo
        /// counters, the message flag and the bad-packet counter. Update calls it at the end of the
        /// entry block, after the players and rivals are in place, and before the network section
        /// of that same frame. As a result, the first packet of a visit already carries the
        /// Strategy packet type set below.
        /// </summary>
        public override void Initialize()
        {
            time = new TimeSpan(0, 0, 45);
            planet_counter = 0;
            menu = menuPosition.SpeedUp;
            speedUpDone = 0;
            powerUpDone = 0;
            shieldDone = false;
            planetElapsed = 0;
            
            noMoney = true;
            gs.wrongPackets = 0;
            makeMove = false;
            // Multiplayer only. The one-shot network flags and both ready flags are cleared so
            // that nothing from the previous visit is sent or acted on.
            if (gs.GameMode == ActionPart.GameType.MultiPlayer)
            {

                // Lvl0 means there is no satellite to report; ReadNetworkData ignores any level
                // outside 1 to 5.
                lvlSatellite = Sprite.SatelliteLvl.Lvl0;               
                planet_counter2 = 0;
                smallOrb = false;
                msmallOrb = false;
                opponentReady = false;
                iamReady = false;
                satLvl = 0;
                powerUpOnline = false;
                powerDownOnline = false;
                gs.packT = GameStart.packetType.Strategy;
            }
            base.Initialize();
        }

       

        /// <summary>
        /// Loads every texture and the music for this screen. The satellite textures loaded here
        /// are also passed to the satellites this screen creates, so they must be present before
        /// any purchase, whether made by the player, by the rival or received from the network.
        /// </summary>
        protected override void LoadContent()
        {
            spriteBatch = new SpriteBatch(base.Game.GraphicsDevice);

           
            tex_oneShoot = base.Game.Content.Load<Texture2D>("Textures/ButtonImages/player_OneWayShoot");
            tex_threeWay = base.Game.Content.Load<Texture2D>("Textures/ButtonImages/player_ThreeWayShoot");
            tex_beamShoot = base.Game.Content.Load<Texture2D>("Textures/ButtonImages/player_BeamShoot");

            tex_oneShoot2 = base.Game.Content.Load<Texture2D>("Textures/ButtonImages/player2_OneWayShoot");
            tex_threeWay2 = base.Game.Content.Load<Texture2D>("Textures/ButtonImages/player2_ThreeWayShoot");
            tex_beamShoot2 = base.Game.Content.Load<Texture2D>("Textures/ButtonImages/player2_BeamShoot");

            tex_line = base.Game.Content.Load<Texture2D>("Textures/Weapons/ConqWeapon");
            strategy_blXL = base.Game.Content.Load<Texture2D>("Textures/Background/strategy_blackXL");

            // Played in a loop from the start on each entry when sound is on.
            strategySound = base.Game.Content.Load<Microsoft.Xna.Framework.Media.Song>("Audio/Strategical Part");

            tex_satelliteLvl1 = base.Game.Content.Load<Texture2D>("Textures/Enemys/satelliteLvl1");
            tex_satelliteLvl2 = base.Game.Content.Load<Texture2D>("Textures/Enemys/satelliteLvl2");
            tex_satelliteLvl3 = base.Game.Content.Load<Texture2D>("Textures/Enemys/satelliteLvl3");
            tex_satelliteLvl4 = base.Game.Content.Load<Texture2D>("Textures/Enemys/satelliteLvl4");
            tex_satelliteLvl5 = base.Game.Content.Load<Texture2D>("Textures/Enemys/satelliteLvl5");
            tex_buySatelliteLvl1 = base.Game.Content.Load<Texture2D>("Textures/ButtonImages/Buy_SatelliteLvl1");
            tex_buySatelliteLvl2 = base.Game.Content.Load<Texture2D>("Textures/ButtonImages/Buy_SatelliteLvl2");
            tex_buySatelliteLvl3 = base.Game.Content.Load<Texture2D>("Textures/ButtonImages/Buy_SatelliteLvl3");
            tex_buySatelliteLvl4 = base.Game.Content.Load<Texture2D>("Textures/ButtonImages/Buy_SatelliteLvl4");
            tex_buySatelliteLvl5 = base.Game.Content.Load<Texture2D>("Textures/ButtonImages/Buy_SatelliteLvl5");

            tex_buySmallerOrbit = base.Game.Content.Load<Texture2D>("Textures/ButtonImages/smallerOrbit");
            tex_buyMuchSmallerOrbit = base.Game.Content.Load<Texture2D>("Textures/ButtonImages/muchsmallerOrbit");

            tex_limit_reached = base.Game.Content.Load<Texture2D>("Textures/ButtonImages/limit_reached");
            
            upgrade_Lvl0 = base.Game.Content.Load<Texture2D>("Textures/ButtonImages/UpgradeBar_Level0");
            upgrade_Lvl1 = base.Game.Content.Load<Texture2D>("Textures/ButtonImages/UpgradeBar_Level1");
            upgrade_Lvl2 = base.Game.Content.Load<Texture2D>("Textures/ButtonImages/UpgradeBar_Level2");
            upgrade_Lvl3 = base.Game.Content.Load<Texture2D>("Textures/ButtonImages/UpgradeBar_Level3");
            upgrade_Lvl4 = base.Game.Content.Load<Texture2D>("Textures/ButtonImages/UpgradeBar_Level4");
            if (!gs.allComponentsLoaded)
            {
                gs.allComponentsLoaded = true;
            }
            base.LoadContent();
        }

        /// <summary>
        /// Pays the single-player rivals their income and pools it in comp1. comp1 gets the value
        /// of every planet held by either rival, then comp2's fund is moved over and set to 0.
        /// Example: comp1 holds planets worth 100 and 200, and comp2 holds one worth 150 with 50
        /// saved, so comp1 gains 500. It runs on each entry, so the income arrives once per visit.
        /// In other game modes it does nothing.
        /// </summary>
        void GetCashForPlanets()
        {
            if (gs.GameMode == ActionPart.GameType.SinglePlayerCampaign)
            {
                foreach (Planet plan1 in comp1.ConqPlanets)
                {
                    comp1.fund += plan1.value;
                }
                foreach (Planet plan2 in comp2.ConqPlanets)
                {
                    comp1.fund += plan2.value;
                }
                comp1.fund += comp2.fund;
                comp2.fund = 0;
            }
        }

        /// <summary>
        /// Rebuilds allUpgrades with the indices of planets that already carry three satellites and
        /// also meet one more condition. That condition is either both orbit flags set, a fund
        /// below 600, or smallOrbit set with a fund below 1200. Planets with fewer than three
        /// satellites are never added, because another satellite can still be bought for them.
        /// Indices follow ConqPlanets order, starting at 0.
        /// </summary>
        void FillAllUpgrades(Competitors comp)
        {
            int z = 0;
            allUpgrades.Clear();
            foreach (Sprite plan in comp.ConqPlanets)
            {
                if (plan.countSatelllite == 3 && plan.smallerOrbit && plan.smallOrbit)
                {
                    allUpgrades.Add(z);
                }
                else if( plan.countSatelllite == 3 && comp.fund < 600)
                {
                    allUpgrades.Add(z);
                }
                else if(plan.countSatelllite == 3 && plan.smallOrbit && comp.fund<1200)
                {
                    allUpgrades.Add(z);
                }
                z++;
            }
        }

        /// <summary>
        /// Makes one purchase attempt for a rival and returns whether Update should call it again.
        /// It returns false when the rival has no planet, has less than 100, has every planet index
        /// in allUpgrades, or has just made the exact-100 satellite buy. Otherwise it returns true,
        /// even when the chosen upgrade turned out to be unaffordable. Update refills allUpgrades
        /// after each true result, so the first call of a visit uses whatever the last refill left.
        /// </summary>
        bool CompetGoesShopping(Competitors comp)
        {
            bool compShop = false;
            if (comp.ConqPlanets.Count > 0 && comp.fund >= 100)
            {
                compShop = true;
                int planetPos = 0;
                // Counts are compared rather than contents. FillAllUpgrades adds each index at
                // most once, so equal counts mean every planet is listed.
                if (allUpgrades.Count == comp.ConqPlanets.Count)
                {
                    compShop = false;
                }
                else
                {                
                    // Random.Next(1, 10) returns 1 to 9, so the random pattern is chosen one time
                    // in nine and the value pattern the rest of the time.
                    int randomStrategy = GameStart.random.Next(1, 10);
                    if (randomStrategy == 1)
                    {
                        comp.stratPattern = Competitors.StrategyPattern.Random;
                    }
                    else
                    {
                        comp.stratPattern = Competitors.StrategyPattern.SaveTheWorthest;
                    }
                    if (comp.stratPattern == Competitors.StrategyPattern.SaveTheWorthest)
                    {
                        // z is the running planet index, compared with the indices stored in
                        // allUpgrades.
                        int z = 0;
                        if (comp.ConqPlanets.Count == 1)
                        {
                            z = 0;
                        }
                        else
                        {
                            // Keeps the planet with the highest value that is not listed in
                            // allUpgrades. The comparison is strict and starts at 0, so on ties
                            // the first planet wins and planets worth 0 are never picked. If
                            // nothing qualifies, planetPos stays 0. Example: values 300, 500 and
                            // 500 with index 1 listed give index 2.
                            int buffValue = 0;
                            bool isAlreadyUpgraded;
                            foreach (Sprite plan in comp.ConqPlanets)
                            {
                                isAlreadyUpgraded = false;
                                if (buffValue < plan.value)
                                {
                                    isAlreadyUpgraded = false;
                                    foreach (int upgr in allUpgrades)
                                    {
                                        if (z == upgr)
                                        {
                                            isAlreadyUpgraded = true;
                                        }
                                    }
                                    if (!isAlreadyUpgraded)
                                    {
                                        buffValue = plan.value;
                                        planetPos = z;
                                    }
                                }                                
                                z++;

                            }
                        }

                    }
                    if (comp.stratPattern == Competitors.StrategyPattern.Random)
                    {
                        // The random pattern may pick any planet, including the ones listed in
                        // allUpgrades.
                        planetPos = GameStart.random.Next(0, comp.ConqPlanets.Count);
                    }
                    
                    // With exactly 100, the rival buys a level 1 satellite if the planet has room,
                    // and shopping ends. Any other amount falls through to the other branches. A
                    // planet with both orbit steps can only get satellites, and a full planet can
                    // only get an orbit step. Otherwise a coin flip chooses, since Next(1, 3)
                    // returns 1 or 2.
                    if (comp.fund == 100 && comp.ConqPlanets[planetPos].countSatelllite < 3)
                    {
                        // The satellite takes the next number from gs.UpgradeCounter and is bound
                        // to the chosen planet.
                        DefenseSatellite newSat = new DefenseSatellite(tex_satelliteLvl1.Height, tex_satelliteLvl1.Width, tex_satelliteLvl1,
                            Color.White, comp.ConqPlanets[planetPos], Sprite.SatelliteLvl.Lvl1, gs.UpgradeCounter++);
                        // The first, second and third satellite of a planet start at 120, 240 and
                        // 360, so three satellites on one planet begin 120 apart.
                        if (comp.ConqPlanets[planetPos].countSatelllite == 0)
                        {
                            newSat.startRot = 120;
                        }
                        else if (comp.ConqPlanets[planetPos].countSatelllite == 1)
                        {
                            newSat.startRot = 240;
                        }
                        else if (comp.ConqPlanets[planetPos].countSatelllite == 2)
                        {
                            newSat.startRot = 360;
                        }

                        gs.NewGameObjects.Add(newSat);
                        comp.ConqPlanets[planetPos].countSatelllite += 1;
                        // The fund drops by whatever BuySatellite returns for this level 1
                        // satellite.
                        comp.fund -= newSat.BuySatellite();
                        compShop = false;
                    }
                    else if (comp.ConqPlanets[planetPos].smallOrbit && comp.ConqPlanets[planetPos].smallerOrbit)
                    {
                        UpgradePlanetSat(planetPos, comp);
                    }
                    else if (comp.ConqPlanets[planetPos].countSatelllite == 3)
                    {
                        UpgradePlanetOrbit(planetPos, comp);
                    }
                    else
                    {
                        int lvlup = GameStart.random.Next(1, 3);
                        if (lvlup == 1)
                        {
                            UpgradePlanetSat(planetPos, comp);
                        }
                        else if (lvlup == 2)
                        {
                            UpgradePlanetOrbit(planetPos, comp);
                        }

                    }

                }
            }
            return compShop;
        }

        /// <summary>
        /// Buys one satellite for the rival at the highest level it can afford, trying level 5 down
        /// to level 1. The five throwaway satellites exist only to read each level's price from
        /// BuySatellite. Each level needs the fund to be strictly above its price and fewer than
        /// three satellites on the planet; if no level qualifies, nothing is bought. Unlike the
        /// player's purchase, a fund exactly equal to a price does not buy that level.
        /// </summary>
        void UpgradePlanetSat(int planetPos, Competitors comp)
        {
            
            DefenseSatellite theSat = new DefenseSatellite();
            theSat.lvl = Sprite.SatelliteLvl.Lvl5;

            DefenseSatellite sat_4 = new DefenseSatellite();
            sat_4.lvl = Sprite.SatelliteLvl.Lvl4;            

            DefenseSatellite sat_3 = new DefenseSatellite();
            sat_3.lvl = Sprite.SatelliteLvl.Lvl3;

            DefenseSatellite sat_2 = new DefenseSatellite();
            sat_2.lvl = Sprite.SatelliteLvl.Lvl2;            

            DefenseSatellite sat_1 = new DefenseSatellite();
            sat_1.lvl = Sprite.SatelliteLvl.Lvl1;            

            if (comp.fund > theSat.BuySatellite() && comp.ConqPlanets[planetPos].countSatelllite < 3)
            {
                DefenseSatellite newSat = new DefenseSatellite(tex_satelliteLvl5.Height, tex_satelliteLvl5.Width, tex_satelliteLvl5,
                    Color.White, comp.ConqPlanets[planetPos], Sprite.SatelliteLvl.Lvl5, gs.UpgradeCounter++);
                if (comp.ConqPlanets[planetPos].countSatelllite == 0)
                {
                    newSat.startRot = 120;
                }
                else if (comp.ConqPlanets[planetPos].countSatelllite == 1)
                {
                    newSat.startRot = 240;
                }
                else if (comp.ConqPlanets[planetPos].countSatelllite == 2)
                {
                    newSat.startRot = 360;
                }

                gs.NewGameObjects.Add(newSat);
                comp.ConqPlanets[planetPos].countSatelllite += 1;
                comp.fund -= newSat.BuySatellite();

            }
            else if (comp.fund > sat_4.BuySatellite() && comp.ConqPlanets[planetPos].countSatelllite < 3)
            {
                DefenseSatellite newSat = new DefenseSatellite(tex_satelliteLvl4.Height, tex_satelliteLvl4.Width, tex_satelliteLvl4,
                       Color.White, comp.ConqPlanets[planetPos], Sprite.SatelliteLvl.Lvl4, gs.UpgradeCounter++);
                if (comp.ConqPlanets[planetPos].countSatelllite == 0)
                {
                    newSat.startRot = 120;
                }
                else if (comp.ConqPlanets[planetPos].countSatelllite == 1)
                {
                    newSat.startRot = 240;
                }
                else if (comp.ConqPlanets[planetPos].countSatelllite == 2)
                {
                    newSat.startRot = 360;
                }

                gs.NewGameObjects.Add(newSat);
                comp.ConqPlanets[planetPos].countSatelllite += 1;
                comp.fund -= newSat.BuySatellite();
            }

            else if (comp.fund > sat_3.BuySatellite() && comp.ConqPlanets[planetPos].countSatelllite < 3)
            {
                DefenseSatellite newSat = new DefenseSatellite(tex_satelliteLvl3.Height, tex_satelliteLvl3.Width, tex_satelliteLvl3,
                     Color.White, comp.ConqPlanets[planetPos], Sprite.SatelliteLvl.Lvl3, gs.UpgradeCounter++);
                if (comp.ConqPlanets[planetPos].countSatelllite == 0)
                {
                    newSat.startRot = 120;
                }
                else if (comp.ConqPlanets[planetPos].countSatelllite == 1)
                {
                    newSat.startRot = 240;
                }
                else if (comp.ConqPlanets[planetPos].countSatelllite == 2)
                {
                    newSat.startRot = 360;
                }

                gs.NewGameObjects.Add(newSat);
                comp.ConqPlanets[planetPos].countSatelllite += 1;
                comp.fund -= newSat.BuySatellite();
            }
            else if (comp.fund > sat_2.BuySatellite() && comp.ConqPlanets[planetPos].countSatelllite < 3)
            {
                DefenseSatellite newSat = new DefenseSatellite(tex_satelliteLvl2.Height, tex_satelliteLvl2.Width, tex_satelliteLvl2,
                       Color.White, comp.ConqPlanets[planetPos], Sprite.SatelliteLvl.Lvl2, gs.UpgradeCounter++);

                if (comp.ConqPlanets[planetPos].countSatelllite == 0)
                {
                    newSat.startRot = 120;
                }
                else if (comp.ConqPlanets[planetPos].countSatelllite == 1)
                {
                    newSat.startRot = 240;
                }
                else if (comp.ConqPlanets[planetPos].countSatelllite == 2)
                {
                    newSat.startRot = 360;
                }

                gs.NewGameObjects.Add(newSat);
                comp.ConqPlanets[planetPos].countSatelllite += 1;
                comp.fund -= newSat.BuySatellite();
            }
            else if (comp.fund > sat_1.BuySatellite() && comp.ConqPlanets[planetPos].countSatelllite < 3)
            {
                DefenseSatellite newSat = new DefenseSatellite(tex_satelliteLvl1.Height, tex_satelliteLvl1.Width, tex_satelliteLvl1,
                        Color.White, comp.ConqPlanets[planetPos], Sprite.SatelliteLvl.Lvl1, gs.UpgradeCounter++);

                if (comp.ConqPlanets[planetPos].countSatelllite == 0)
                {
                    newSat.startRot = 120;
                }
                else if (comp.ConqPlanets[planetPos].countSatelllite == 1)
                {
                    newSat.startRot = 240;
                }
                else if (comp.ConqPlanets[planetPos].countSatelllite == 2)
                {
                    newSat.startRot = 360;
                }

                gs.NewGameObjects.Add(newSat);
                comp.ConqPlanets[planetPos].countSatelllite += 1;
                comp.fund -= newSat.BuySatellite();
            }
        }

        /// <summary>
        /// With 1200 or more, the rival buys the larger step: orbit shrinks by 10 for 1200.
        /// Otherwise, with 500 or more, it buys the smaller step: orbit shrinks by 5 for 500. The
        /// same flag can be set again and shrink the orbit again, because neither flag is checked
        /// here.
        /// </summary>
        void UpgradePlanetOrbit(int planetPos, Competitors comp)
        {
            if (comp.fund >= 1200)
            {
                comp.ConqPlanets[planetPos].smallerOrbit = true;
                comp.ConqPlanets[planetPos].orbit = comp.ConqPlanets[planetPos].orbit - 10;
                comp.fund -= 1200;
            }
            else if (comp.fund >= 500)
            {
                comp.ConqPlanets[planetPos].smallOrbit = true;
                comp.ConqPlanets[planetPos].orbit = comp.ConqPlanets[planetPos].orbit - 5;
                comp.fund -= 500;
            }
        }

        /// <summary>
        /// Runs every frame, but only while the state is StrategyPart. The order is fixed: the
        /// entry block on the first frame after a state change, then the timers, the START and
        /// time-out exits, menu input, sound cues and finally the network exchange. The exits only
        /// set the global state, so the rest of the frame still runs. The switch takes effect when
        /// the next frame sees the new state.
        /// </summary>
        public override void Update(GameTime gameTime)
        {
            if (GameStatesManager.ActState == GameStatesManager.GameStates.StrategyPart)
            {
                if (GameStatesManager.IsStateChanged)
                {
                    // The handler is attached once per Networking instance, however often the
                    // state is entered.
                    gs.netGame.SessionEnded -= new EventHandler<NetworkSessionEndedEventArgs>(netGame_SessionEnded);
                    gs.netGame.SessionEnded += new EventHandler<NetworkSessionEndedEventArgs>(netGame_SessionEnded);
                    // play is the same object as gs.playe, so every purchase below changes the
                    // shared player directly.
                    play = gs.playe;
                    MakeMiniMap();
                    if (gs.GameMode == ActionPart.GameType.MultiPlayer)
                    {
                        play2 = gs.playe2;
                        kindWeapon = (int)play2.weaponKind;
                    }
                    // Restarts the strategy music from the beginning on each entry.
                    if (gs.SoundOnOff)
                    {
                        MediaPlayer.Stop();
                        MediaPlayer.IsRepeating = true;
                        MediaPlayer.Play(strategySound);
                    }
                    drawStr = new UIHelper(gs.font,
                          GraphicsDevice.Viewport.Width,
                          GraphicsDevice.Viewport.Height);
                    scrollForward = new Scrolling(new List<Texture2D>() { gs.tex_std_tile4, gs.tex_std_tile7, gs.tex_special_tile1, gs.tex_std_tile9, gs.tex_special_tile2, gs.tex_std_tile7, gs.tex_std_tile4, gs.tex_special_tile3 });
                    if (gs.GameMode == ActionPart.GameType.SinglePlayerCampaign)
                    {
                        comp1 = gs.comp1;
                        comp2 = gs.comp2;
                        GetCashForPlanets();
                        // comp1 keeps buying until CompetGoesShopping returns false, and
                        // FillAllUpgrades runs after each attempt so the next call sees which
                        // planets are finished. The loop ends only on one of the false results
                        // that method returns: too little money, every planet listed, or the
                        // exact-100 buy.
                        while (CompetGoesShopping(comp1))
                        {
                            FillAllUpgrades(comp1);
                        }
                    }

                    // The weapon pop-up opens with its cursor on the weapon the player already
                    // has.
                    underMenuWeapon = play.weaponKind;
                    round = gs.round;

                    IslittleMenuOpen = false;
                    menPlanet = menuPlanetUpgrades.NONE;
                    // Without planets the planet pop-up stays disabled. menPlanet remains NONE,
                    // and the A handler on the Planets item also checks the planet count.
                    if (play.ConqPlanets.Count > 0)
                    {
                        menPlanet = menuPlanetUpgrades.SatelliteLvl1;
                    }
                    // Initialize runs last, so its resets of the timer, cursor, counters and
                    // packet type apply to this visit once the players are in place.
                    Initialize();
                    // Clearing the flag keeps the entry block from running again until the next
                    // state change.
                    GameStatesManager.IsStateChanged = false;
                }
                
                gs.checkProfile();
                planetElapsed += (float)gameTime.ElapsedGameTime.TotalSeconds;
                controlElapsed += (float)gameTime.ElapsedGameTime.TotalSeconds;
                // The message timer advances only while the box is shown. A further refusal while
                // the box is already visible does not restart the 0.7 seconds.
                if (!noMoney)
                {
                    noMoneyElapsed += (float)gameTime.ElapsedGameTime.TotalSeconds;
                }
                if (noMoneyElapsed >= 0.7f)
                {
                    noMoney = true;
                    noMoneyElapsed = 0;
                }

                time -= gameTime.ElapsedGameTime;

                scrollForward.Update(gameTime, 1.0f, 0);

                // START is read every frame without the input delay. In single player it ends the
                // visit at once and hands play back. In multiplayer it only raises iamReady, which
                // WriteNetworkData sends and which makes Draw show "Please wait".
                if (GamePad.GetState(gs.controllingPlayer).Buttons.Start == ButtonState.Pressed)
                {
                    if (gs.GameMode == ActionPart.GameType.SinglePlayerCampaign)
                    {
                        GameStatesManager.ActState = GameStatesManager.GameStates.ActionPart;
                        GameStatesManager.IsStateChanged = true;
                        gs.playe = play;
                    }
                    else if (gs.GameMode == ActionPart.GameType.MultiPlayer)
                    {
                        iamReady = true;
                    }

                    if (gs.FX)
                    {
                        gs.sBank.PlayCue("submit");
                    }
                }
                // The switch happens only after this side has pressed START or run out of time,
                // and the last packet read from the opponent carried its ready flag.
                if (gs.GameMode == ActionPart.GameType.MultiPlayer)
                {
                    if(opponentReady && iamReady)
                    {
                        gs.playe = play;
                        gs.playe2 = play2;
                        GameStatesManager.ActState = GameStatesManager.GameStates.ActionPart;
                        GameStatesManager.IsStateChanged = true;
                    }
                }
                // Time-out. Both players are written back, and iamReady is raised in every mode.
                // Single player switches state at once. Multiplayer waits for opponentReady in the
                // block above, on a later frame, because that check ran earlier in this frame.
                if (time.Seconds <= 0)
                {
                    gs.playe = play;
                    gs.playe2 = play2;
                    iamReady = true;
                    if (gs.GameMode == ActionPart.GameType.SinglePlayerCampaign)
                    {
                        GameStatesManager.ActState = GameStatesManager.GameStates.ActionPart;
                        GameStatesManager.IsStateChanged = true;
                    }

                }

                // Main-screen navigation. Each branch handles the directions that are valid for
                // its item, then its buy (A) and undo (B) buttons.
                if (!IslittleMenuOpen)
                {
                    if (menu == menuPosition.Planets)
                    {
                        // Left and Right page through the conquered planets. The bounds checks
                        // keep planet_counter inside the list; with no planets it stays 0, while
                        // the cursor sound still plays.
                        if (GamePad.GetState(gs.controllingPlayer).DPad.Left == ButtonState.Pressed || GamePad.GetState(gs.controllingPlayer).ThumbSticks.Left.X < 0)
                        {
                            if (controlElapsed > 0.2f)
                            {
                                controlElapsed = 0;
                                if (play.ConqPlanets.Count > 0 && planet_counter > 0)
                                {
                                    planet_counter--;
                                }
                               
                                makeMove = true;
                                
                            }

                        }
                        else if (GamePad.GetState(gs.controllingPlayer).DPad.Right == ButtonState.Pressed || GamePad.GetState(gs.controllingPlayer).ThumbSticks.Left.X > 0)
                        {
                            if (controlElapsed > 0.2f)
                            {
                                controlElapsed = 0;
                                if (play.ConqPlanets.Count > 0 && planet_counter < play.ConqPlanets.Count - 1)
                                {
                                    planet_counter++;
                                }
                                
                                makeMove = true;
                                
                            }

                        }
                        else if (GamePad.GetState(gs.controllingPlayer).DPad.Down == ButtonState.Pressed || GamePad.GetState(gs.controllingPlayer).ThumbSticks.Left.Y < 0)
                        {
                            if (controlElapsed > 0.2f)
                            {
                                menu = menuPosition.SpeedUp;
                                
                                makeMove = true;
                                
                            }

                        }
                        else if (GamePad.GetState(gs.controllingPlayer).Buttons.A == ButtonState.Pressed)
                        {
                            // The planet pop-up opens only when a planet exists. This keeps the
                            // pop-up's ConqPlanets[planet_counter] lookups in range.
                            if (controlElapsed > 0.2f && play.ConqPlanets.Count > 0)
                            {
                                IslittleMenuOpen = true;
                                controlElapsed = 0;

                                
                                makeSubmit = true;
                                
                            }
                        }
                    }
                    else if (menu == menuPosition.SpeedUp)
                    {
                        if (GamePad.GetState(gs.controllingPlayer).DPad.Right == ButtonState.Pressed || GamePad.GetState(gs.controllingPlayer).ThumbSticks.Left.X > 0)
                        {
                            if (controlElapsed > 0.2f)
                            {
                                menu = menuPosition.PowerUp;
                                controlElapsed = 0;

                                
                                makeMove = true;
                                
                            }

                        }
                        else if (GamePad.GetState(gs.controllingPlayer).DPad.Up == ButtonState.Pressed || GamePad.GetState(gs.controllingPlayer).ThumbSticks.Left.Y > 0)
                        {
                            if (controlElapsed > 0.2f)
                            {
                                menu = menuPosition.Planets;
                                controlElapsed = 0;

                                
                                makeMove = true;
                                
                            }

                        }
                        // A buys one speed step unless the player reports the limit. The counter
                        // rises only if play.speed actually changed, so a refused purchase leaves
                        // nothing to undo. This is a separate if after the navigation chain; a
                        // move in the same frame has just reset controlElapsed, so A is not taken
                        // as well.
                        if (GamePad.GetState(gs.controllingPlayer).Buttons.A == ButtonState.Pressed && controlElapsed > 0.2f && !play.noMoreSpeedUp)
                        {
                            float speedBefore = play.speed;
                            noMoney = play.SpeedUp(true);
                            if (play.speed != speedBefore)
                                speedUpDone++;
                            controlElapsed = 0;

                            
                            makeBoost = true;
                            
                        }
                        else if (GamePad.GetState(gs.controllingPlayer).Buttons.B == ButtonState.Pressed)
                        {
                            if (controlElapsed > 0.2f && speedUpDone > 0)
                            {
                                // SpeedDown undoes one step. The counter guard limits undos to
                                // what was bought in this visit.
                                play.SpeedDown();
                                speedUpDone--;
                                controlElapsed = 0;

                                
                                makeBoost = true;
                                
                            }
                        }
                    }
                    else if (menu == menuPosition.PowerUp)
                    {
                        if (GamePad.GetState(gs.controllingPlayer).DPad.Right == ButtonState.Pressed || GamePad.GetState(gs.controllingPlayer).ThumbSticks.Left.X > 0)
                        {
                            if (controlElapsed > 0.2f)
                            {
                                menu = menuPosition.Shield;
                                controlElapsed = 0;

                                
                                makeMove = true;
                                
                            }

                        }
                        else if (GamePad.GetState(gs.controllingPlayer).DPad.Left == ButtonState.Pressed || GamePad.GetState(gs.controllingPlayer).ThumbSticks.Left.X < 0)
                        {
                            if (controlElapsed > 0.2f)
                            {
                                menu = menuPosition.SpeedUp;
                                controlElapsed = 0;

                                
                                makeMove = true;
                                
                            }

                        }
                        else if (GamePad.GetState(gs.controllingPlayer).DPad.Up == ButtonState.Pressed || GamePad.GetState(gs.controllingPlayer).ThumbSticks.Left.Y > 0)
                        {
                            if (controlElapsed > 0.2f)
                            {
                                menu = menuPosition.Planets;
                                controlElapsed = 0;

                                
                                makeMove = true;
                                
                            }

                        }
                        if (GamePad.GetState(gs.controllingPlayer).Buttons.A == ButtonState.Pressed && controlElapsed > 0.2f && !play.noMorePowerUP)
                        {
                            // As with speed, the range is compared before and after, because the
                            // value PowerUp returns goes to the message flag.
                            int rangeBefore = play.PowerUpRange;
                            noMoney = play.PowerUp(true);
                            // One-shot flag, raised only when the purchase went through.
                            // WriteNetworkData sends it once and then clears it.
                            powerUpOnline = play.PowerUpRange != rangeBefore;
                            if (play.PowerUpRange != rangeBefore)
                                powerUpDone++;
                            controlElapsed = 0;

                            
                            makeBoost = true;
                            
                        }
                        else if (GamePad.GetState(gs.controllingPlayer).Buttons.B == ButtonState.Pressed)
                        {
                            if (controlElapsed > 0.2f && powerUpDone > 0)
                            {
                                play.PowerDown();
                                // Raised so the next packet makes the opponent's copy of this
                                // player call PowerDown too. WriteNetworkData clears it after
                                // sending.
                                powerDownOnline = true;
                                powerUpDone--;
                                controlElapsed = 0;

                                
                                makeBoost = true;
                                
                            }
                        }
                    }
                    else if (menu == menuPosition.Shield)
                    {
                        if (GamePad.GetState(gs.controllingPlayer).DPad.Right == ButtonState.Pressed || GamePad.GetState(gs.controllingPlayer).ThumbSticks.Left.X > 0)
                        {
                            if (controlElapsed > 0.2f)
                            {
                                menu = menuPosition.ArtOfWeapon;
                                controlElapsed = 0;

                                
                                makeMove = true;
                                
                            }

                        }
                        else if (GamePad.GetState(gs.controllingPlayer).DPad.Left == ButtonState.Pressed || GamePad.GetState(gs.controllingPlayer).ThumbSticks.Left.X < 0)
                        {
                            if (controlElapsed > 0.2f)
                            {
                                menu = menuPosition.PowerUp;
                                controlElapsed = 0;

                                
                                makeMove = true;
                                
                            }

                        }
                        else if (GamePad.GetState(gs.controllingPlayer).DPad.Up == ButtonState.Pressed || GamePad.GetState(gs.controllingPlayer).ThumbSticks.Left.Y > 0)
                        {
                            if (controlElapsed > 0.2f)
                            {
                                menu = menuPosition.Planets;
                                controlElapsed = 0;

                                
                                makeMove = true;
                                
                            }

                        }
                        // A buys a shield only when none is held. In multiplayer the shielded
                        // sprite depends on which machine is the host: the host uses the first
                        // rocket texture and the other side the second.
                        if (GamePad.GetState(gs.controllingPlayer).Buttons.A == ButtonState.Pressed && controlElapsed > 0.2f && !play.shield)
                        {
                            if (gs.GameMode == ActionPart.GameType.SinglePlayerCampaign)
                            {
                                noMoney = play.BuyShield(gs.tex_rocket_w_shield, true);
                            }
                            else if (gs.GameMode == ActionPart.GameType.MultiPlayer)
                            {
                                if(gs.netGame.session.IsHost)
                                    noMoney = play.BuyShield(gs.tex_rocket_w_shield, true);
                                else
                                    noMoney = play.BuyShield(gs.tex_rocket2_w_shield, true);
                            }
                            controlElapsed = 0;
                            // Read from the player after the call, so it is true only if the buy
                            // went through.
                            shieldDone = play.shield;

                            
                            makeSubmit = true;
                            

                        }
                        else if (GamePad.GetState(gs.controllingPlayer).Buttons.B == ButtonState.Pressed)
                        {
                            // B sells only a shield bought in this visit, and the sprite changes
                            // to gs.tex_rocket.
                            if (controlElapsed > 0.2f && shieldDone)
                            {
                                shieldDone = false;
                                play.SellShield(gs.tex_rocket);
                                controlElapsed = 0;

                                
                                makeSubmit = true;
                                
                            }
                        }
                    }
                    else if (menu == menuPosition.ArtOfWeapon)
                    {
                        if (GamePad.GetState(gs.controllingPlayer).DPad.Left == ButtonState.Pressed || GamePad.GetState(gs.controllingPlayer).ThumbSticks.Left.X < 0)
                        {
                            if (controlElapsed > 0.2f)
                            {
                                menu = menuPosition.Shield;
                                controlElapsed = 0;

                                
                                makeMove = true;
                                
                            }

                        }
                        else if (GamePad.GetState(gs.controllingPlayer).DPad.Up == ButtonState.Pressed || GamePad.GetState(gs.controllingPlayer).ThumbSticks.Left.Y > 0)
                        {
                            if (controlElapsed > 0.2f)
                            {
                                menu = menuPosition.Planets;
                                controlElapsed = 0;

                                
                                makeMove = true;
                                
                            }

                        }
                        else if (GamePad.GetState(gs.controllingPlayer).Buttons.A == ButtonState.Pressed)
                        {
                            // A on the weapon item opens the weapon pop-up. Its cursor keeps its
                            // last position, which on entry is the current weapon.
                            if (controlElapsed > 0.2f)
                            {
                                IslittleMenuOpen = true;
                                controlElapsed = 0;

                                makeSubmit = true;
                            }
                        }
                    }
                }
                else
                {
                   // Pop-up input. In the weapon pop-up the three weapons sit in a row: OneWay,
                   // ThreeWay, Beam. A buys the weapon under the cursor unless it is already the
                   // current one, and the purchase result feeds the message flag.
                   if (menu == menuPosition.ArtOfWeapon)
                    {
                        if (underMenuWeapon == Player.ArtOfWeapon.OneWay)
                        {
                            if (GamePad.GetState(gs.controllingPlayer).DPad.Right == ButtonState.Pressed || GamePad.GetState(gs.controllingPlayer).ThumbSticks.Left.X > 0)
                            {
                                if (controlElapsed > 0.2f)
                                {
                                    
                                    underMenuWeapon = Player.ArtOfWeapon.ThreeWay;
                                    controlElapsed = 0;

                                    
                                    makeMove = true;
                                    
                                }

                            }
                            else if (GamePad.GetState(gs.controllingPlayer).Buttons.A == ButtonState.Pressed)
                            {
                                if (controlElapsed > 0.2f && play.weaponKind != Player.ArtOfWeapon.OneWay)
                                {
                                    noMoney = play.BuyNewWeapon(Player.ArtOfWeapon.OneWay, true);
                                    controlElapsed = 0;

                                    
                                    makeSubmit = true;
                                    
                                }
                            }
                        }
                        else if (underMenuWeapon == Player.ArtOfWeapon.ThreeWay)
                        {
                            if (GamePad.GetState(gs.controllingPlayer).DPad.Left == ButtonState.Pressed || GamePad.GetState(gs.controllingPlayer).ThumbSticks.Left.X < 0)
                            {
                                if (controlElapsed > 0.2f)
                                {
                                   
                                    underMenuWeapon = Player.ArtOfWeapon.OneWay;
                                    controlElapsed = 0;

                                    
                                    makeMove = true;
                                    
                                }

                            }
                            else if (GamePad.GetState(gs.controllingPlayer).DPad.Right == ButtonState.Pressed || GamePad.GetState(gs.controllingPlayer).ThumbSticks.Left.X > 0)
                            {
                                if (controlElapsed > 0.2f)
                                {
                                   
                                    underMenuWeapon = Player.ArtOfWeapon.Beam;
                                    controlElapsed = 0;

                                    
                                    makeMove = true;
                                    
                                }

                            }
                            else if (GamePad.GetState(gs.controllingPlayer).Buttons.A == ButtonState.Pressed)
                            {
                                if (controlElapsed > 0.2f && play.weaponKind != Player.ArtOfWeapon.ThreeWay)
                                {
                                    noMoney = play.BuyNewWeapon(Player.ArtOfWeapon.ThreeWay, true);
                                    controlElapsed = 0;

                                    
                                    makeSubmit = true;
                                    
                                }
                            }
                        }
                        else if (underMenuWeapon == Player.ArtOfWeapon.Beam)
                        {
                            if (GamePad.GetState(gs.controllingPlayer).DPad.Left == ButtonState.Pressed || GamePad.GetState(gs.controllingPlayer).ThumbSticks.Left.X < 0)
                            {
                                if (controlElapsed > 0.2f)
                                {
                                   
                                    underMenuWeapon = Player.ArtOfWeapon.ThreeWay;
                                    controlElapsed = 0;

                                    
                                    makeMove = true;
                                    
                                }

                            }
                            else if (GamePad.GetState(gs.controllingPlayer).Buttons.A == ButtonState.Pressed)
                            {
                                if (controlElapsed > 0.2f && play.weaponKind != Player.ArtOfWeapon.Beam)
                                {
                                    noMoney = play.BuyNewWeapon(Player.ArtOfWeapon.Beam, true);
                                    controlElapsed = 0;

                                    
                                    makeSubmit = true;
                                    
                                }
                            }
                        }
                    }
                    else if (menu == menuPosition.Planets)
                    {
                        // Planet pop-up. Each satellite cell is tested with its own if rather than
                        // else-if, so after a move the next cell's block also runs in the same
                        // frame. controlElapsed was just reset, so that block does nothing until
                        // 0.2 seconds have passed, and one press moves exactly one cell.
                        if (menPlanet == menuPlanetUpgrades.SatelliteLvl1)
                        {
                            if (GamePad.GetState(gs.controllingPlayer).DPad.Right == ButtonState.Pressed || GamePad.GetState(gs.controllingPlayer).ThumbSticks.Left.X > 0)
                            {
                                if (controlElapsed > 0.2f)
                                {
                                    menPlanet = menuPlanetUpgrades.SatelliteLvl2;
                                    controlElapsed = 0;

                                    
                                    makeMove = true;
                                    
                                }

                            }
                            else if (GamePad.GetState(gs.controllingPlayer).DPad.Down == ButtonState.Pressed || GamePad.GetState(gs.controllingPlayer).ThumbSticks.Left.Y < 0)
                            {
                                if (controlElapsed > 0.2f)
                                {
                                    menPlanet = menuPlanetUpgrades.smallerOrbit;
                                    controlElapsed = 0;

                                    
                                    makeMove = true;
                                    
                                }

                            }
                            else if (GamePad.GetState(gs.controllingPlayer).Buttons.A == ButtonState.Pressed)
                            {
                                // Satellite purchase on the selected planet, allowed while it has
                                // fewer than three satellites. The satellite is built before the
                                // fund check, so gs.UpgradeCounter advances even when the player
                                // cannot pay. Only a satellite that is paid for is added to
                                // NewGameObjects.
                                DefenseSatellite newSat;
                                if (play.ConqPlanets[planet_counter].countSatelllite < 3)
                                {
                                    if (controlElapsed > 0.2f)
                                    {
                                        newSat = new DefenseSatellite(tex_satelliteLvl1.Height, tex_satelliteLvl1.Width, tex_satelliteLvl1,
                                             Color.White, play.ConqPlanets[planet_counter], Sprite.SatelliteLvl.Lvl1, gs.UpgradeCounter++);
                                        if (play.ConqPlanets[planet_counter].countSatelllite == 0)
                                        {
                                            newSat.startRot = 120;
                                        }
                                        else if (play.ConqPlanets[planet_counter].countSatelllite == 1)
                                        {
                                            newSat.startRot = 240;
                                        }
                                        else if (play.ConqPlanets[planet_counter].countSatelllite == 2)
                                        {
                                            newSat.startRot = 360;
                                        }
                                        // Unlike the rival's purchase, a fund equal to the price
                                        // is enough.
                                        if (play.fund >= newSat.BuySatellite())
                                        {
                                            gs.NewGameObjects.Add(newSat);
                                            // lvlSatellite tells the next packet to add the same
                                            // level to the same planet index on the opponent's
                                            // side. Packets go out every frame and purchases are
                                            // at least 0.2 seconds apart, so each purchase gets
                                            // its own packet.
                                            lvlSatellite = Sprite.SatelliteLvl.Lvl1;
                                            play.ConqPlanets[planet_counter].countSatelllite += 1;
                                            play.fund -= newSat.BuySatellite();

                                            
                                            makeSubmit = true;
                                            
                                            
                                        }
                                        else
                                        {
                                            noMoney = false;
                                        }
                                        controlElapsed = 0;
                                    }
                                }
                            }
                        }
                        if (menPlanet == menuPlanetUpgrades.SatelliteLvl2)
                        {
                            if (GamePad.GetState(gs.controllingPlayer).DPad.Right == ButtonState.Pressed || GamePad.GetState(gs.controllingPlayer).ThumbSticks.Left.X > 0)
                            {
                                if (controlElapsed > 0.2f)
                                {
                                    menPlanet = menuPlanetUpgrades.SatelliteLvl3;
                                    controlElapsed = 0;

                                    
                                    makeMove = true;
                                    
                                }

                            }
                            if (GamePad.GetState(gs.controllingPlayer).DPad.Left == ButtonState.Pressed || GamePad.GetState(gs.controllingPlayer).ThumbSticks.Left.X < 0)
                            {
                                if (controlElapsed > 0.2f)
                                {
                                    menPlanet = menuPlanetUpgrades.SatelliteLvl1;
                                    controlElapsed = 0;

                                    
                                    makeMove = true;
                                    
                                }

                            }
                            else if (GamePad.GetState(gs.controllingPlayer).DPad.Down == ButtonState.Pressed || GamePad.GetState(gs.controllingPlayer).ThumbSticks.Left.Y < 0)
                            {
                                if (controlElapsed > 0.2f)
                                {
                                    menPlanet = menuPlanetUpgrades.smallerOrbit;
                                    controlElapsed = 0;

                                    
                                    makeMove = true;
                                    
                                }

                            }
                            else if (GamePad.GetState(gs.controllingPlayer).Buttons.A == ButtonState.Pressed)
                            {
                                DefenseSatellite newSat;
                                if (play.ConqPlanets[planet_counter].countSatelllite < 3)
                                {
                                    if (controlElapsed > 0.2f)
                                    {
                                        newSat = new DefenseSatellite(tex_satelliteLvl2.Height, tex_satelliteLvl2.Width, tex_satelliteLvl2,
                                                Color.White, play.ConqPlanets[planet_counter], Sprite.SatelliteLvl.Lvl2, gs.UpgradeCounter++);
                                        if (play.ConqPlanets[planet_counter].countSatelllite == 0)
                                        {
                                            newSat.startRot = 120;
                                        }
                                        else if (play.ConqPlanets[planet_counter].countSatelllite == 1)
                                        {
                                            newSat.startRot = 240;
                                        }
                                        else if (play.ConqPlanets[planet_counter].countSatelllite == 2)
                                        {
                                            newSat.startRot = 360;
                                        }
                                        if (play.fund >= newSat.BuySatellite())
                                        {
                                            gs.NewGameObjects.Add(newSat);
                                            lvlSatellite = Sprite.SatelliteLvl.Lvl2;
                                            play.ConqPlanets[planet_counter].countSatelllite += 1;
                                            play.fund -= newSat.BuySatellite();

                                            
                                            makeSubmit = true;
                                            
                                        }
                                        else
                                        {
                                            noMoney = false;
                                        }
                                        controlElapsed = 0;
                                    }
                                }
                            }
                        }
                        if (menPlanet == menuPlanetUpgrades.SatelliteLvl3)
                        {
                            if (GamePad.GetState(gs.controllingPlayer).DPad.Right == ButtonState.Pressed || GamePad.GetState(gs.controllingPlayer).ThumbSticks.Left.X > 0)
                            {
                                if (controlElapsed > 0.2f)
                                {
                                    menPlanet = menuPlanetUpgrades.SatelliteLvl4;
                                    controlElapsed = 0;

                                    
                                    makeMove = true;
                                    
                                }

                            }
                            if (GamePad.GetState(gs.controllingPlayer).DPad.Left == ButtonState.Pressed || GamePad.GetState(gs.controllingPlayer).ThumbSticks.Left.X < 0)
                            {
                                if (controlElapsed > 0.2f)
                                {
                                    menPlanet = menuPlanetUpgrades.SatelliteLvl2;
                                    controlElapsed = 0;

                                    
                                    makeMove = true;
                                    
                                }

                            }
                            else if (GamePad.GetState(gs.controllingPlayer).DPad.Down == ButtonState.Pressed || GamePad.GetState(gs.controllingPlayer).ThumbSticks.Left.Y < 0)
                            {
                                if (controlElapsed > 0.2f)
                                {
                                    menPlanet = menuPlanetUpgrades.smallerOrbit;
                                    controlElapsed = 0;

                                    
                                    makeMove = true;
                                    
                                }

                            }
                            else if (GamePad.GetState(gs.controllingPlayer).Buttons.A == ButtonState.Pressed)
                            {
                                DefenseSatellite newSat;
                                if (play.ConqPlanets[planet_counter].countSatelllite < 3)
                                {
                                    if (controlElapsed > 0.2f)
                                    {
                                        newSat = new DefenseSatellite(tex_satelliteLvl3.Height, tex_satelliteLvl3.Width, tex_satelliteLvl3,
                                                Color.White, play.ConqPlanets[planet_counter], Sprite.SatelliteLvl.Lvl3, gs.UpgradeCounter++);
                                        if (play.ConqPlanets[planet_counter].countSatelllite == 0)
                                        {
                                            newSat.startRot = 120;
                                        }
                                        else if (play.ConqPlanets[planet_counter].countSatelllite == 1)
                                        {
                                            newSat.startRot = 240;
                                        }
                                        else if (play.ConqPlanets[planet_counter].countSatelllite == 2)
                                        {
                                            newSat.startRot = 360;
                                        }
                                        if (play.fund >= newSat.BuySatellite())
                                        {
                                            gs.NewGameObjects.Add(newSat);
                                            lvlSatellite = Sprite.SatelliteLvl.Lvl3;
                                            play.ConqPlanets[planet_counter].countSatelllite += 1;
                                            play.fund -= newSat.BuySatellite();

                                            
                                            makeSubmit = true;
                                            
                                        }
                                        else
                                        {
                                            noMoney = false;
                                        }
                                        controlElapsed = 0;
                                    }
                                }
                                
                            }
                        }
                        if (menPlanet == menuPlanetUpgrades.SatelliteLvl4)
                        {
                            if (GamePad.GetState(gs.controllingPlayer).DPad.Right == ButtonState.Pressed || GamePad.GetState(gs.controllingPlayer).ThumbSticks.Left.X > 0)
                            {
                                if (controlElapsed > 0.2f)
                                {
                                    menPlanet = menuPlanetUpgrades.SatelliteLvl5;
                                    controlElapsed = 0;

                                    
                                    makeMove = true;
                                    
                                }

                            }
                            if (GamePad.GetState(gs.controllingPlayer).DPad.Left == ButtonState.Pressed || GamePad.GetState(gs.controllingPlayer).ThumbSticks.Left.X < 0)
                            {
                                if (controlElapsed > 0.2f)
                                {
                                    menPlanet = menuPlanetUpgrades.SatelliteLvl3;
                                    controlElapsed = 0;

                                    
                                    makeMove = true;
                                    
                                }

                            }
                            else if (GamePad.GetState(gs.controllingPlayer).DPad.Down == ButtonState.Pressed || GamePad.GetState(gs.controllingPlayer).ThumbSticks.Left.Y < 0)
                            {
                                if (controlElapsed > 0.2f)
                                {
                                    menPlanet = menuPlanetUpgrades.smallerOrbit;
                                    controlElapsed = 0;

                                    
                                    makeMove = true;
                                    
                                }

                            }
                            else if (GamePad.GetState(gs.controllingPlayer).Buttons.A == ButtonState.Pressed)
                            {
                                DefenseSatellite newSat;
                                if (play.ConqPlanets[planet_counter].countSatelllite < 3)
                                {
                                    if (controlElapsed > 0.2f)
                                    {
                                        newSat = new DefenseSatellite(tex_satelliteLvl4.Height, tex_satelliteLvl4.Width, tex_satelliteLvl4,
                                                Color.White, play.ConqPlanets[planet_counter], Sprite.SatelliteLvl.Lvl4, gs.UpgradeCounter++);
                                        if (play.ConqPlanets[planet_counter].countSatelllite == 0)
                                        {
                                            newSat.startRot = 120;
                                        }
                                        else if (play.ConqPlanets[planet_counter].countSatelllite == 1)
                                        {
                                            newSat.startRot = 240;
                                        }
                                        else if (play.ConqPlanets[planet_counter].countSatelllite == 2)
                                        {
                                            newSat.startRot = 360;
                                        }
                                        if (play.fund >= newSat.BuySatellite())
                                        {
                                            gs.NewGameObjects.Add(newSat);
                                            lvlSatellite = Sprite.SatelliteLvl.Lvl4;
                                            play.ConqPlanets[planet_counter].countSatelllite += 1;
                                            play.fund -= newSat.BuySatellite();

                                            
                                            makeSubmit = true;
                                            
                                        }
                                        else
                                        {
                                            noMoney = false;
                                        }
                                        controlElapsed = 0;
                                    }
                                }
                               
                            }
                        }
                        // Level 5 is the right end of the row, so only Left and Down move from
                        // here.
                        if (menPlanet == menuPlanetUpgrades.SatelliteLvl5)
                        {
                            if (GamePad.GetState(gs.controllingPlayer).DPad.Left == ButtonState.Pressed || GamePad.GetState(gs.controllingPlayer).ThumbSticks.Left.X < 0)
                            {
                                if (controlElapsed > 0.2f)
                                {
                                    menPlanet = menuPlanetUpgrades.SatelliteLvl4;
                                    controlElapsed = 0;

                                    
                                    makeMove = true;
                                    
                                }

                            }
                            if (GamePad.GetState(gs.controllingPlayer).DPad.Down == ButtonState.Pressed || GamePad.GetState(gs.controllingPlayer).ThumbSticks.Left.Y < 0)
                            {
                                if (controlElapsed > 0.2f)
                                {
                                    menPlanet = menuPlanetUpgrades.smallerOrbit;
                                    controlElapsed = 0;

                                    
                                    makeMove = true;
                                    
                                }

                            }
                            else if (GamePad.GetState(gs.controllingPlayer).Buttons.A == ButtonState.Pressed)
                            {
                                DefenseSatellite newSat;
                                if (play.ConqPlanets[planet_counter].countSatelllite < 3)
                                {
                                    if (controlElapsed > 0.2f)
                                    {
                                        newSat = new DefenseSatellite(tex_satelliteLvl5.Height, tex_satelliteLvl5.Width, tex_satelliteLvl5,
                                                Color.White, play.ConqPlanets[planet_counter], Sprite.SatelliteLvl.Lvl5, gs.UpgradeCounter++);
                                        if (play.ConqPlanets[planet_counter].countSatelllite == 0)
                                        {
                                            newSat.startRot = 120;
                                        }
                                        else if (play.ConqPlanets[planet_counter].countSatelllite == 1)
                                        {
                                            newSat.startRot = 240;
                                        }
                                        else if (play.ConqPlanets[planet_counter].countSatelllite == 2)
                                        {
                                            newSat.startRot = 360;
                                        }
                                        if (play.fund >= newSat.BuySatellite())
                                        {
                                            gs.NewGameObjects.Add(newSat);
                                            play.ConqPlanets[planet_counter].countSatelllite += 1;
                                            lvlSatellite = Sprite.SatelliteLvl.Lvl5;
                                            play.fund -= newSat.BuySatellite();

                                            
                                            makeSubmit = true;
                                            
                                        }
                                        else
                                        {
                                            noMoney = false;
                                        }
                                        controlElapsed = 0;
                                    }
                                }
                            }
                        }
                            else if (menPlanet == menuPlanetUpgrades.smallerOrbit)
                            {
                                // Up from either orbit cell returns to SatelliteLvl1, whichever
                                // satellite cell was left.
                                if (GamePad.GetState(gs.controllingPlayer).DPad.Right == ButtonState.Pressed || GamePad.GetState(gs.controllingPlayer).ThumbSticks.Left.X > 0)
                                {
                                    if (controlElapsed > 0.2f)
                                    {
                                        menPlanet = menuPlanetUpgrades.moreSmallerOrbit;
                                        controlElapsed = 0;

                                        
                                        makeMove = true;
                                        
                                    }

                                }
                                else if (GamePad.GetState(gs.controllingPlayer).DPad.Up == ButtonState.Pressed || GamePad.GetState(gs.controllingPlayer).ThumbSticks.Left.Y > 0)
                                {
                                    if (controlElapsed > 0.2f)
                                    {
                                        menPlanet = menuPlanetUpgrades.SatelliteLvl1;
                                        controlElapsed = 0;

                                        makeMove = true;
                                        
                                    }

                                }
                                else if (GamePad.GetState(gs.controllingPlayer).Buttons.A == ButtonState.Pressed)
                                {
                                    // The first orbit step costs 600, pulls the planet's orbit in
                                    // by 5 and sets smallOrbit, which blocks buying it again.
                                    // smallOrb passes the step to the opponent in the next packet.
                                    // With the flag already set, A does nothing and does not reset
                                    // controlElapsed.
                                    if (controlElapsed > 0.2f)
                                    {
                                        if (!play.ConqPlanets[planet_counter].smallOrbit)
                                        {
                                            if (play.fund >= 600)
                                            {
                                                play.fund -= 600;
                                                play.ConqPlanets[planet_counter].orbit = play.ConqPlanets[planet_counter].orbit - 5;
                                                play.ConqPlanets[planet_counter].smallOrbit = true;
                                                
                                                smallOrb = true;
                                                
                                                makeSubmit = true;
                                                
                                            }
                                            else
                                            {
                                                noMoney = false;
                                            }
                                            controlElapsed = 0;
                                        }
                                    }
                                }
                            }
                            else if (menPlanet == menuPlanetUpgrades.moreSmallerOrbit)
                            {
                                if (GamePad.GetState(gs.controllingPlayer).DPad.Left == ButtonState.Pressed || GamePad.GetState(gs.controllingPlayer).ThumbSticks.Left.X < 0)
                                {
                                    if (controlElapsed > 0.2f)
                                    {
                                        menPlanet = menuPlanetUpgrades.smallerOrbit;
                                        controlElapsed = 0;

                                        
                                        makeMove = true;
                                        
                                    }

                                }
                                if (GamePad.GetState(gs.controllingPlayer).DPad.Up == ButtonState.Pressed || GamePad.GetState(gs.controllingPlayer).ThumbSticks.Left.Y > 0)
                                {
                                    if (controlElapsed > 0.2f)
                                    {
                                        menPlanet = menuPlanetUpgrades.SatelliteLvl1;
                                        controlElapsed = 0;

                                        
                                        makeMove = true;
                                        
                                    }

                                }
                                else if (GamePad.GetState(gs.controllingPlayer).Buttons.A == ButtonState.Pressed)
                                {
                                    // The second orbit step costs 1200, pulls the orbit in by 10
                                    // and sets smallerOrbit. It does not require the first step,
                                    // so the two can be bought in either order, for a total
                                    // reduction of 15.
                                    if (controlElapsed > 0.2f)
                                    {
                                        if (!play.ConqPlanets[planet_counter].smallerOrbit)
                                        {
                                            if (play.fund >= 1200)
                                            {
                                                play.fund -= 1200;
                                                play.ConqPlanets[planet_counter].orbit = play.ConqPlanets[planet_counter].orbit - 10;
                                                play.ConqPlanets[planet_counter].smallerOrbit = true;
                                                msmallOrb = true;

                                                
                                                makeSubmit = true;
                                                
                                            }
                                            else
                                            {
                                                noMoney = false;
                                            }
                                            controlElapsed = 0;
                                        }
                                    }
                                }
                            }
                        
                    }
                    // B closes whichever pop-up is open. Both pop-up cursors keep their positions
                    // for the next opening.
                    if (GamePad.GetState(gs.controllingPlayer).Buttons.B == ButtonState.Pressed)
                    {
                        if (controlElapsed > 0.2f)
                        {
                            IslittleMenuOpen = false;
                            controlElapsed = 0;
                            
                        }
                    }
                }
                //MakeMove
                if (gs.FX)
                {
                    // Each flag plays its cue once and is then cleared, so each cue plays at most
                    // once per frame. The flags are cleared only inside the FX check, so while
                    // effects are off they stay raised.
                    if (makeMove)
                    {
                        gs.sBank.PlayCue("cursor");
                        makeMove = false;
                    }
                    if (makeSubmit)
                    {
                        gs.sBank.PlayCue("submit");
                        makeSubmit = false;
                    }
                    if (makeBoost)
                    {
                        gs.sBank.PlayCue("PowerUp");
                        makeBoost = false;
                    }
                }

                #region Network


                // A session with fewer than two gamers is disposed and dropped here. The null
                // check below then sends the game to the start screen.
                if (gs.GameMode == ActionPart.GameType.MultiPlayer)
                {
                    if (gs.netGame.session.AllGamers.Count < 2)
                    {
                        gs.netGame.session.Dispose();
                        gs.netGame.session = null;
                    }
                    // Per frame, this side's packet is queued first, then gs.netGame.UpdateNetwork
                    // runs, then every packet that has arrived is read.
                    if (gs.netGame.session != null)
                    {
                        WriteNetworkData();
                        gs.netGame.UpdateNetwork();
                        ReadNetworkData();
                    }
                    else
                    {
                        // Session gone: the online counters are cleared, the state goes back to
                        // the start screen and gs.newGame is set.
                        gs.elapsedOnline = 0;
                        gs.wrongPackets = 0;
                        GameStatesManager.ActState = GameStatesManager.GameStates.Startscreen;
                        GameStatesManager.IsStateChanged = true;
                        gs.newGame = true;
                    }
                }
                #endregion
                base.Update(gameTime);
            }
        }

        /// <summary>
        /// Last weapon number read from the opponent, before range checking.
        /// </summary>
        int kindWeapon;
        /// <summary>
        /// One-shot orbit flags for the next packet. The orbit purchases set them, and
        /// WriteNetworkData clears them right after writing.
        /// </summary>
        bool smallOrb;
        bool msmallOrb;
       
        /// <summary>
        /// Level of the satellite bought since the last packet, or Lvl0 when none was bought. It is
        /// reset as soon as it has been written.
        /// </summary>
        Sprite.SatelliteLvl lvlSatellite;
        /// <summary>
        /// Planet index from the opponent's latest packet, checked against play2.ConqPlanets before
        /// use.
        /// </summary>
        int planet_counter2;        
        /// <summary>
        /// iamReady is sent in every packet. opponentReady is overwritten by each packet read, so
        /// it reflects the opponent's latest state.
        /// </summary>
        bool opponentReady;
        bool iamReady;
        int satLvl;
        /// <summary>
        /// One-shot power flags for the opponent's copy of this player, raised by the PowerUp
        /// handlers in Update.
        /// </summary>
        bool powerUpOnline;
        bool powerDownOnline;
        /// <summary>
        /// Writes one packet per frame in a fixed order. The first four values are Int32: packet
        /// type, weapon, satellite level and planet index. Six Booleans follow: shield, small
        /// orbit, smaller orbit, power up, power down and ready. Event values are cleared right
        /// after writing, so each purchase is sent once, while state values go out every time.
        /// ReadNetworkData must read the same sequence.
        /// </summary>
        private void WriteNetworkData()
        {
            gs.netGame.packetWriter.Write((int)gs.packT);
            gs.netGame.packetWriter.Write((int)play.weaponKind);
            gs.netGame.packetWriter.Write((int)lvlSatellite);
            lvlSatellite = Sprite.SatelliteLvl.Lvl0;
            gs.netGame.packetWriter.Write(planet_counter);
            gs.netGame.packetWriter.Write(play.shield);
            gs.netGame.packetWriter.Write(smallOrb);
            smallOrb = false;
            gs.netGame.packetWriter.Write(msmallOrb);
            msmallOrb = false;
            gs.netGame.packetWriter.Write(powerUpOnline);
            powerUpOnline = false;
            gs.netGame.packetWriter.Write(powerDownOnline);
            powerDownOnline = false;
            gs.netGame.packetWriter.Write(iamReady);

            // Sent by the first local gamer, reliably and in order, to every gamer in the session.
            // The copy that comes back to a local gamer is skipped by the IsLocal check in
            // ReadNetworkData.
            gs.netGame.session.LocalGamers[0].SendData(gs.netGame.packetWriter, SendDataOptions.ReliableInOrder);
        }

        /// <summary>
        /// Drains every waiting packet for each local gamer and applies the opponent's purchases to
        /// play2, in the order WriteNetworkData wrote them. A packet of another type is counted and
        /// otherwise ignored; after more than 10000 of them the game returns to the start screen.
        /// Any exception while reading is swallowed, and the loop goes on with the next waiting
        /// packet.
        /// </summary>
        private void ReadNetworkData()
        {
            foreach (LocalNetworkGamer gamer in gs.netGame.session.LocalGamers)
            {
                while (gamer.IsDataAvailable)
                {
                    try
                    {
                        NetworkGamer sender;                        
                        gamer.ReceiveData(gs.netGame.packetReader, out sender);

                        // Skips this machine's own broadcast.
                        if (sender.IsLocal)
                        {
                            continue;
                        }
                        // Only packets whose first Int32 matches gs.packT are parsed; Initialize
                        // sets gs.packT to Strategy.
                        if (gs.netGame.packetReader.ReadInt32() == (int)gs.packT)
                        {
                            kindWeapon = gs.netGame.packetReader.ReadInt32();
                            // Only weapon numbers 1 to 4 that differ from play2's current weapon
                            // are applied; 0 and any other value leave it unchanged.
                            if (kindWeapon != (int)play2.weaponKind && kindWeapon != 0)
                            {
                                if (kindWeapon > 0 && kindWeapon < 5)
                                {
                                    play2.weaponKind = (Player.ArtOfWeapon)kindWeapon;
                                }
                                
                            }
                            satLvl = gs.netGame.packetReader.ReadInt32();
                            planet_counter2 = gs.netGame.packetReader.ReadInt32();
                            // Bounds check on the received planet index. It guards the satellite
                            // and both orbit updates below; the shield, power and ready flags
                            // apply to the player regardless.
                            bool planetInRange = planet_counter2 >= 0 && planet_counter2 < play2.ConqPlanets.Count;
                            // Levels 1 to 5 add a satellite of that level to play2's planet if it
                            // has room, and Lvl0 means none was bought. The count check enforces
                            // the same three-satellite limit on the receiving side.
                            if (satLvl > 0 && satLvl < 6 && planetInRange && play2.ConqPlanets[planet_counter2].countSatelllite < 3)
                            {
                                DefenseSatellite newSat = null;
                                switch (satLvl)
                                {
                                    case 1:
                                        newSat = new DefenseSatellite(tex_satelliteLvl1.Height, tex_satelliteLvl1.Width, tex_satelliteLvl1,
                                         Color.White, play2.ConqPlanets[planet_counter2], Sprite.SatelliteLvl.Lvl1, gs.UpgradeCounter++);
                                        break;
                                    case 2:
                                        newSat = new DefenseSatellite(tex_satelliteLvl1.Height, tex_satelliteLvl1.Width, tex_satelliteLvl2,
                                        Color.White, play2.ConqPlanets[planet_counter2], Sprite.SatelliteLvl.Lvl2, gs.UpgradeCounter++);
                                        break;
                                    case 3:
                                        newSat = new DefenseSatellite(tex_satelliteLvl1.Height, tex_satelliteLvl1.Width, tex_satelliteLvl3,
                                        Color.White, play2.ConqPlanets[planet_counter2], Sprite.SatelliteLvl.Lvl3, gs.UpgradeCounter++);
                                        break;
                                    case 4:
                                        newSat = new DefenseSatellite(tex_satelliteLvl1.Height, tex_satelliteLvl1.Width, tex_satelliteLvl4,
                                        Color.White, play2.ConqPlanets[planet_counter2], Sprite.SatelliteLvl.Lvl4, gs.UpgradeCounter++);
                                        break;
                                    case 5:
                                        newSat = new DefenseSatellite(tex_satelliteLvl1.Height, tex_satelliteLvl1.Width, tex_satelliteLvl5,
                                        Color.White, play2.ConqPlanets[planet_counter2], Sprite.SatelliteLvl.Lvl5, gs.UpgradeCounter++);
                                        break;
                                }
                                if (play2.ConqPlanets[planet_counter2].countSatelllite == 0)
                                {
                                    newSat.startRot = 120;
                                }
                                else if (play2.ConqPlanets[planet_counter2].countSatelllite == 1)
                                {
                                    newSat.startRot = 240;
                                }
                                else if (play2.ConqPlanets[planet_counter2].countSatelllite == 2)
                                {
                                    newSat.startRot = 360;
                                }

                                gs.NewGameObjects.Add(newSat);
                                play2.ConqPlanets[planet_counter2].countSatelllite += 1;
                            }

                            // The shield flag is applied only while play2 has none. The texture is
                            // the opposite of the local choice: on the host the opponent gets the
                            // second rocket, and on the other side the first. The call is the same
                            // one the local menu makes, with the last argument false instead of
                            // true.
                            if (gs.netGame.packetReader.ReadBoolean() && !play2.shield)
                            {
                                if (gs.netGame.session.IsHost)
                                {
                                    play2.BuyShield(gs.tex_rocket2_w_shield, false);
                                }
                                else
                                {
                                    play2.BuyShield(gs.tex_rocket_w_shield, false);
                                }
                            }


                            // Each orbit flag is a one-shot event, so the reduction is applied
                            // once for each packet that carries it, to the planet named in that
                            // packet.
                            if (gs.netGame.packetReader.ReadBoolean() && planetInRange)
                            {
                                play2.ConqPlanets[planet_counter2].orbit = play2.ConqPlanets[planet_counter2].orbit - 5;
                                play2.ConqPlanets[planet_counter2].smallOrbit = true;
                            }
                            if (gs.netGame.packetReader.ReadBoolean() && planetInRange)
                            {
                                play2.ConqPlanets[planet_counter2].orbit = play2.ConqPlanets[planet_counter2].orbit - 10;
                                play2.ConqPlanets[planet_counter2].smallerOrbit = true;
                            }

                            if (gs.netGame.packetReader.ReadBoolean())
                            {
                                play2.PowerUp(false);
                            }
                            if (gs.netGame.packetReader.ReadBoolean())
                            {
                                play2.PowerDown();

                            }
                            // Read last, so a short packet throws before this point and leaves
                            // opponentReady unchanged.
                            opponentReady = gs.netGame.packetReader.ReadBoolean();
                        }
                        else
                        {
                            // wrongPackets is reset by Initialize, when the session drops and
                            // here, so the 10000 limit counts within one visit.
                            gs.wrongPackets++;
                            if (gs.wrongPackets > 10000)
                            {
                                gs.wrongPackets = 0;
                                GameStatesManager.ActState = GameStatesManager.GameStates.Startscreen;
                                GameStatesManager.IsStateChanged = true;
                            }
                        }
                    }
                    catch
                    {
                    }
                }
            }
        }

        /// <summary>
        /// Draws the whole screen in one SpriteBatch pass, back to front: the scrolling background;
        /// the header with round, cash and timer; the planet preview with satellites and mini-map;
        /// the four shop items in the bottom row; and finally the pop-up and message boxes. Apart
        /// from the blink timer, the arrow animation and the player's direction and rotation, it
        /// only reads state.
        /// </summary>
        public override void Draw(GameTime gameTime)
        {
            if (GameStatesManager.ActState == GameStatesManager.GameStates.StrategyPart)
            {
                base.GraphicsDevice.Clear(Color.Black);
                spriteBatch.Begin();
                scrollForward.Draw(gameTime, spriteBatch);

                // Tiles the header backdrop in steps of a sixth of the viewport width and crops 50
                // pixels off its bottom. The <= bound adds one more tile at the right edge.
                for (int x = 0; x <= base.GraphicsDevice.Viewport.Width; x += base.GraphicsDevice.Viewport.Width / 6)
                {
                    spriteBatch.Draw(gs.strategy_bl, new Vector2(x, 0), new Rectangle(0, 0, gs.strategy_bl.Width, gs.strategy_bl.Height - 50), Color.White, 0f, new Vector2(0f, 0f), 1f, SpriteEffects.None, 1f);
                }

                drawStr.CenterTextOnX("BUY UPGRADES", 45);
                spriteBatch.DrawString(gs.font, drawStr.text, drawStr.posText, Color.White, 0f, drawStr.originText, 1f, SpriteEffects.None, 0f);
                spriteBatch.DrawString(gs.font, "Round " + round, new Vector2(64, 35), Color.White);
                string show = "TIME";
                drawStr.CenterTextOnX(show, 80);
                // The timer text turns red in its last five whole seconds.
                if (time.Seconds <= 5)
                {
                    spriteBatch.DrawString(gs.font, drawStr.text, drawStr.posText, Color.Red, 0f, drawStr.originText, 1f, SpriteEffects.None, 0f);

                }
                else
                {
                    spriteBatch.DrawString(gs.font, drawStr.text, drawStr.posText, Color.White, 0f, drawStr.originText, 1f, SpriteEffects.None, 0f);

                }
                spriteBatch.DrawString(gs.font, "Cash: " + play.fund, new Vector2(64, 60), Color.White);
                // Shows only the seconds component. That is the whole remaining time here, because
                // the timer starts at 45 seconds.
                show = time.Seconds.ToString();
                drawStr.CenterTextOnX(show, 110);
                if (time.Seconds <= 5)
                {
                    spriteBatch.DrawString(gs.font, drawStr.text, drawStr.posText, Color.Red, 0f, drawStr.originText, 0.8f, SpriteEffects.None, 0f);

                }
                else
                {
                    spriteBatch.DrawString(gs.font, drawStr.text, drawStr.posText, Color.White, 0f, drawStr.originText, 0.8f, SpriteEffects.None, 0f);

                }
                for (int x = 0; x <= base.GraphicsDevice.Viewport.Width; x += 4)
                {
                    spriteBatch.Draw(tex_line, new Vector2(x, 140), Color.White);
                }
               

                // The preview needs at least one planet, because planet_counter indexes
                // ConqPlanets.
                if (play.ConqPlanets.Count != 0)
                {
                    spriteBatch.Draw(play.ConqPlanets[planet_counter].texture, new Vector2(480, 160), Color.White);
                    if (play.ConqPlanets[planet_counter].countSatelllite > 0)
                    {
                        // Scans all game objects for satellites bound to the selected planet,
                        // matched by position, and places them in list order into the three boxes
                        // left of the planet. i counts how many have been placed.
                        int i = 0;
                        for (int s = 0; s != gs.NewGameObjects.Count; s++)
                        {
                            if (gs.NewGameObjects[s].typ == Sprite.GameObjectType.DefenseSatellite)
                            {
                                if (play.ConqPlanets[planet_counter].position == gs.NewGameObjects[s].planet.position && i == 0)
                                {
                                    spriteBatch.Draw(gs.NewGameObjects[s].texture, new Vector2(420, 160), Color.White);
                                    i++;
                                }
                                else if (play.ConqPlanets[planet_counter].position == gs.NewGameObjects[s].planet.position && i == 1)
                                {
                                    spriteBatch.Draw(gs.NewGameObjects[s].texture, new Vector2(350, 330), Color.White);
                                    i++;
                                }
                                else if (play.ConqPlanets[planet_counter].position == gs.NewGameObjects[s].planet.position && i == 2)

                                {
                                    spriteBatch.Draw(gs.NewGameObjects[s].texture, new Vector2(420, 500), Color.White);
                                }
                            }
                        }
                    }
                    drawStr.DrawBorderForRectangle(spriteBatch, new Vector2(415, 155), 56, 56, tex_line, tex_line);
                    drawStr.DrawBorderForRectangle(spriteBatch, new Vector2(345, 325), 56, 56, tex_line, tex_line);
                    drawStr.DrawBorderForRectangle(spriteBatch, new Vector2(415, 495), 56, 56, tex_line, tex_line);
                    if (menu == menuPosition.Planets)
                    {
                        spriteBatch.Draw(gs.tex_buttonA, new Vector2(150, base.Game.GraphicsDevice.Viewport.Height / 2 - 50), Color.White);
                        drawStr.DrawBorderForRectangle(spriteBatch, new Vector2(0, 142), base.GraphicsDevice.Viewport.Width - 15, 440, gs.tex_green_hor, gs.tex_green_vert);
                        // The arrows show which way more planets lie: only left on the last
                        // planet, only right on the first, both in between, and none when there is
                        // a single planet.
                        if (play.ConqPlanets.Count == planet_counter + 1 && play.ConqPlanets.Count > 1)
                        {
                            DrawLeftArrow();
                        }
                        else if (planet_counter == 0 && play.ConqPlanets.Count > 1)
                        {
                            DrawRightArrow();
                        }
                        else if (play.ConqPlanets.Count > 1)
                        {
                            DrawRightArrow();
                            DrawLeftArrow();
                        }
                        // Every mini-map marker is drawn at 5% scale. The marker whose startpoint
                        // is the selected planet blinks: it shows while planetElapsed is below 0.5
                        // and stays hidden until the timer passes 0.8, when the timer restarts. It
                        // is therefore visible for about 0.5 of every 0.8 seconds.
                        foreach (Sprite mini in gs.MiniMapPlanetPos)
                        {
                            if (mini.startpoint == play.ConqPlanets[planet_counter].position)
                            {
                                if (planetElapsed < 0.5f)
                                {
                                    spriteBatch.Draw(mini.texture, mini.position, null, (Color.White), 0.0f, new Vector2(0f, 0f), 0.05f, SpriteEffects.None, 1f);
                                }
                                else if (planetElapsed > 0.8f)
                                {
                                    planetElapsed = 0;
                                }
                            }
                            else
                            {
                                spriteBatch.Draw(mini.texture, mini.position, null, (Color.White), 0.0f, new Vector2(0f, 0f), 0.05f, SpriteEffects.None, 1f);
                            }
                        }
                    }
                }
                for (int x = 0; x <= base.GraphicsDevice.Viewport.Width; x += 4)
                {
                    spriteBatch.Draw(tex_line, new Vector2(x, 580), Color.White);
                }
                for (int x = 0; x <= base.GraphicsDevice.Viewport.Width; x += base.GraphicsDevice.Viewport.Width / 6)
                {
                    spriteBatch.Draw(gs.strategy_bl, new Vector2(x, 584), Color.White);
                }

                if (gs.GameMode == ActionPart.GameType.SinglePlayerCampaign)
                {
                    // Player portrait: gs.tex_player in single player and on the host,
                    // gs.tex_player2 on the other side.
                    spriteBatch.Draw(gs.tex_player, new Vector2(34, 590), null, Color.White, 0f, new Vector2(0, 0), 0.25f, SpriteEffects.None, 0f);
                }
                else if (gs.GameMode == ActionPart.GameType.MultiPlayer)
                {
                    if (gs.netGame.session.IsHost)
                    {
                        spriteBatch.Draw(gs.tex_player, new Vector2(34, 590), null, Color.White, 0f, new Vector2(0, 0), 0.25f, SpriteEffects.None, 0f);
                    }
                    else
                    {
                        spriteBatch.Draw(gs.tex_player2, new Vector2(34, 590), null, Color.White, 0f, new Vector2(0, 0), 0.25f, SpriteEffects.None, 0f);
                    }
                }

                for (int y = 584; y <= base.GraphicsDevice.Viewport.Height; y += 4)
                {
                    spriteBatch.Draw(tex_line, new Vector2(150, y), Color.White);
                }
                spriteBatch.DrawString(gs.font, "SPEED UP", new Vector2(200, 600), Color.White, 0f, new Vector2(0f, 0f), 0.8f, SpriteEffects.None, 0f);
                // The bar is chosen by exact speed: 7.5, 8.0, 8.5, 9.0 and 9.5 give levels 0 to 4,
                // and any other value draws no bar.
                if (play.speed == 7.5f)
                {
                    spriteBatch.Draw(upgrade_Lvl0, new Vector2(208, 630), null, Color.White, 0f, new Vector2(0, 0), 0.5f, SpriteEffects.None, 0f);
                }
                else if (play.speed == 8.0f)
                {
                    spriteBatch.Draw(upgrade_Lvl1, new Vector2(208, 630), null, Color.White, 0f, new Vector2(0, 0), 0.5f, SpriteEffects.None, 0f);
                }
                else if (play.speed == 8.5f)
                {
                    spriteBatch.Draw(upgrade_Lvl2, new Vector2(208, 630), null, Color.White, 0f, new Vector2(0, 0), 0.5f, SpriteEffects.None, 0f);
                }
                else if (play.speed == 9.0f)
                {
                    spriteBatch.Draw(upgrade_Lvl3, new Vector2(208, 630), null, Color.White, 0f, new Vector2(0, 0), 0.5f, SpriteEffects.None, 0f);
                }
                else if (play.speed == 9.5f)
                {
                    spriteBatch.Draw(upgrade_Lvl4, new Vector2(208, 630), null, Color.White, 0f, new Vector2(0, 0), 0.5f, SpriteEffects.None, 0f);
                }
                // The prices printed in the bottom row are fixed text; the amounts actually
                // charged come from the Player methods.
                spriteBatch.DrawString(gs.font, "1000", new Vector2(220, 675), Color.White, 0f, new Vector2(0f, 0f), 0.8f, SpriteEffects.None, 0f);

                if (menu == menuPosition.SpeedUp)
                {
                    drawStr.DrawBorderForRectangle(spriteBatch, new Vector2(152, 583), 187, 136, gs.tex_green_hor, gs.tex_green_vert);
                    // The B hint appears only when there is something from this visit to undo,
                    // matching the undo guards in Update.
                    if (speedUpDone > 0)
                    {
                        spriteBatch.Draw(gs.tex_buttonA, new Vector2(200, 665), null, Color.White, 0f, new Vector2(0, 0), 0.5f, SpriteEffects.None, 0f);
                        spriteBatch.Draw(gs.tex_buttonB, new Vector2(260, 665), null, Color.White, 0f, new Vector2(0, 0), 0.5f, SpriteEffects.None, 0f);
                    }
                    else
                    {
                        spriteBatch.Draw(gs.tex_buttonA, new Vector2(230, 665), null, Color.White, 0f, new Vector2(0, 0), 0.5f, SpriteEffects.None, 0f);
                    }
                }
                for (int y = 584; y <= base.GraphicsDevice.Viewport.Height; y += 4)
                {
                    spriteBatch.Draw(tex_line, new Vector2(350, y), Color.White);
                }
                spriteBatch.DrawString(gs.font, "POWER UP", new Vector2(402, 600), Color.White, 0f, new Vector2(0f, 0f), 0.8f, SpriteEffects.None, 0f);
                // Power bars by exact range: 200, 350, 450, 550 and 650 give levels 0 to 4, and
                // other ranges draw no bar.
                if (play.PowerUpRange == 200)
                {
                    spriteBatch.Draw(upgrade_Lvl0, new Vector2(412, 630), null, Color.White, 0f, new Vector2(0, 0), 0.5f, SpriteEffects.None, 0f);
                }
                else if (play.PowerUpRange == 350)
                {
                    spriteBatch.Draw(upgrade_Lvl1, new Vector2(412, 630), null, Color.White, 0f, new Vector2(0, 0), 0.5f, SpriteEffects.None, 0f);
                }
                else if (play.PowerUpRange == 450)
                {
                    spriteBatch.Draw(upgrade_Lvl2, new Vector2(412, 630), null, Color.White, 0f, new Vector2(0, 0), 0.5f, SpriteEffects.None, 0f);
                }
                else if (play.PowerUpRange == 550)
                {
                    spriteBatch.Draw(upgrade_Lvl3, new Vector2(412, 630), null, Color.White, 0f, new Vector2(0, 0), 0.5f, SpriteEffects.None, 0f);
                }
                else if (play.PowerUpRange == 650)
                {
                    spriteBatch.Draw(upgrade_Lvl4, new Vector2(412, 630), null, Color.White, 0f, new Vector2(0, 0), 0.5f, SpriteEffects.None, 0f);
                }
                spriteBatch.DrawString(gs.font, "1500", new Vector2(426, 675), Color.White, 0f, new Vector2(0f, 0f), 0.8f, SpriteEffects.None, 0f);

                if (menu == menuPosition.PowerUp)
                {
                    drawStr.DrawBorderForRectangle(spriteBatch, new Vector2(353, 583), 187, 136, gs.tex_green_hor, gs.tex_green_vert);
                    if (powerUpDone > 0)
                    {
                        spriteBatch.Draw(gs.tex_buttonA, new Vector2(400, 665), null, Color.White, 0f, new Vector2(0, 0), 0.5f, SpriteEffects.None, 0f);
                        spriteBatch.Draw(gs.tex_buttonB, new Vector2(460, 665), null, Color.White, 0f, new Vector2(0, 0), 0.5f, SpriteEffects.None, 0f);
                    }
                    else
                    {
                        spriteBatch.Draw(gs.tex_buttonA, new Vector2(430, 665), null, Color.White, 0f, new Vector2(0, 0), 0.5f, SpriteEffects.None, 0f);
                    }
                }
                for (int y = 584; y <= base.GraphicsDevice.Viewport.Height; y += 4)
                {
                    spriteBatch.Draw(tex_line, new Vector2(550, y), Color.White);
                }
                spriteBatch.DrawString(gs.font, "SHIELD", new Vector2(610, 600), Color.White, 0f, new Vector2(0f, 0f), 0.8f, SpriteEffects.None, 0f);
                // These lines write play.direction and play.rotation on the shared player every
                // frame, to draw its sprite turned for the shield icon. The player handed back to
                // the action part carries these values.
                play.direction = new Vector2(0.0f, -1f);
                play.rotation = 0;
                MoveSprite move = new MoveSprite(play.direction, play.position);
                play.rotation = move.RotateMe(true, 90, 0);
                play.direction = move.getDirection();
                spriteBatch.Draw(play.texture, new Vector2(670, 620), null, Color.White, play.rotation, new Vector2(0, 0), 1f, SpriteEffects.None, 0);
                spriteBatch.DrawString(gs.font, "200", new Vector2(633, 675), Color.White, 0f, new Vector2(0f, 0f), 0.8f, SpriteEffects.None, 0f);

                if (menu == menuPosition.Shield)
                {
                    drawStr.DrawBorderForRectangle(spriteBatch, new Vector2(553, 583), 187, 136, gs.tex_green_hor, gs.tex_green_vert);
                    if (shieldDone)
                    {
                        spriteBatch.Draw(gs.tex_buttonA, new Vector2(600, 665), null, Color.White, 0f, new Vector2(0, 0), 0.5f, SpriteEffects.None, 0f);
                        spriteBatch.Draw(gs.tex_buttonB, new Vector2(660, 665), null, Color.White, 0f, new Vector2(0, 0), 0.5f, SpriteEffects.None, 0f);
                    }
                    else
                    {
                        spriteBatch.Draw(gs.tex_buttonA, new Vector2(630, 665), null, Color.White, 0f, new Vector2(0, 0), 0.5f, SpriteEffects.None, 0f);
                    }
                }
                for (int y = 584; y <= base.GraphicsDevice.Viewport.Height; y += 4)
                {
                    spriteBatch.Draw(tex_line, new Vector2(750, y), Color.White);
                }
                spriteBatch.DrawString(gs.font, "WEAPON", new Vector2(810, 600), Color.White, 0f, new Vector2(0f, 0f), 0.8f, SpriteEffects.None, 0f);
                // Current weapon icon. Single player and the host use the first set; the other
                // side uses the second.
                if (play.weaponKind == Player.ArtOfWeapon.OneWay)
                {
                    if (gs.GameMode == ActionPart.GameType.SinglePlayerCampaign)
                    {
                        spriteBatch.Draw(tex_oneShoot, new Vector2(830, 620), Color.White);
                    }
                    else if (gs.GameMode == ActionPart.GameType.MultiPlayer)
                    {
                        if (gs.netGame.session.IsHost)
                        {
                            spriteBatch.Draw(tex_oneShoot, new Vector2(830, 620), Color.White);
                        }
                        else
                        {
                            spriteBatch.Draw(tex_oneShoot2, new Vector2(830, 620), Color.White);
                        }
                    }
                }
                else if (play.weaponKind == Player.ArtOfWeapon.ThreeWay)
                {
                    if (gs.GameMode == ActionPart.GameType.SinglePlayerCampaign)
                    {
                        spriteBatch.Draw(tex_threeWay, new Vector2(830, 620), Color.White);
                    }
                    else if (gs.GameMode == ActionPart.GameType.MultiPlayer)
                    {
                        if (gs.netGame.session.IsHost)
                        {
                            spriteBatch.Draw(tex_threeWay, new Vector2(830, 620), Color.White);
                        }
                        else
                        {
                            spriteBatch.Draw(tex_threeWay2, new Vector2(830, 620), Color.White);
                        }
                    }
                
                    
                }
                else if (play.weaponKind == Player.ArtOfWeapon.Beam)
                {
                    if (gs.GameMode == ActionPart.GameType.SinglePlayerCampaign)
                    {
                        spriteBatch.Draw(tex_beamShoot, new Vector2(830, 620), Color.White);
                    }
                    else if (gs.GameMode == ActionPart.GameType.MultiPlayer)
                    {
                        if (gs.netGame.session.IsHost)
                        {
                            spriteBatch.Draw(tex_beamShoot, new Vector2(830, 620), Color.White);
                        }
                        else
                        {
                            spriteBatch.Draw(tex_beamShoot2, new Vector2(830, 620), Color.White);
                        }
                    }
                    
                }
                if (menu == menuPosition.ArtOfWeapon)
                {
                    drawStr.DrawBorderForRectangle(spriteBatch, new Vector2(753, 583), 187, 136, gs.tex_green_hor, gs.tex_green_vert);
                    spriteBatch.Draw(gs.tex_buttonA, new Vector2(830, 665), null, Color.White, 0f, new Vector2(0, 0), 0.5f, SpriteEffects.None, 0f);
                }
                for (int y = 584; y <= base.GraphicsDevice.Viewport.Height; y += 4)
                {
                    spriteBatch.Draw(tex_line, new Vector2(950, y), Color.White);
                }
                spriteBatch.DrawString(gs.font, "when finished", new Vector2(gs.GraphicsDevice.Viewport.Width - 300, gs.GraphicsDevice.Viewport.Height - 100), Color.White, 0f, new Vector2(0f, 0f), 0.8f, SpriteEffects.None, 0f);
                spriteBatch.DrawString(gs.font, "Press START", new Vector2(gs.GraphicsDevice.Viewport.Width - 300, gs.GraphicsDevice.Viewport.Height - 80), Color.White, 0f, new Vector2(0f, 0f), 0.8f, SpriteEffects.None, 0f);

                // Drawn after the main screen, so the pop-up and the messages cover it.
                DrawLittleMenu(spriteBatch);

                if (!noMoney)
                {
                    DrawMessage("not enough money");
                }

                // Shown from START or time-out until both players are ready and the state
                // switches.
                if (gs.GameMode == ActionPart.GameType.MultiPlayer && iamReady)
                {
                    DrawMessage("Please wait");
                }
                spriteBatch.End();
                base.Draw(gameTime);
            }
        }

        

        
        /// <summary>
        /// Draws the open pop-up centred on the viewport. The weapon pop-up shows three weapons 100
        /// pixels apart with a frame around the one under the cursor. The planet pop-up shows five
        /// satellite buttons and two orbit buttons, puts the limit image over those the selected
        /// planet cannot take, frames the cursor cell and labels it. Nothing is drawn while
        /// IslittleMenuOpen is false.
        /// </summary>
        void DrawLittleMenu(SpriteBatch sb)
        {
            if (IslittleMenuOpen)
            {
                Vector2 pos;

                if (menu == menuPosition.ArtOfWeapon)
                {
                    // Every position below is an offset from the pop-up's top-left corner, which
                    // centres gs.strategy_bl on the viewport. The frame starts 2 pixels further
                    // out.
                    pos = new Vector2(base.GraphicsDevice.Viewport.Width / 2 - gs.strategy_bl.Width / 2, (base.GraphicsDevice.Viewport.Height / 2 - gs.strategy_bl.Height / 2));
                    sb.Draw(gs.strategy_bl, pos, Color.White);
                    drawStr.DrawBorderForRectangle(spriteBatch, new Vector2(base.GraphicsDevice.Viewport.Width / 2 - gs.strategy_bl.Width / 2 - 2, (base.GraphicsDevice.Viewport.Height / 2 - gs.strategy_bl.Height / 2 - 2)), gs.strategy_bl.Width - 1, gs.strategy_bl.Height, gs.tex_green_hor, gs.tex_green_vert);
                    sb.DrawString(gs.font, "Single", new Vector2(base.GraphicsDevice.Viewport.Width / 2 - gs.strategy_bl.Width / 2 + 92, base.GraphicsDevice.Viewport.Height / 2 - gs.strategy_bl.Height / 2 + 30), Color.White, 0f, new Vector2(0f, 0f), 0.8f, SpriteEffects.None, 0f);
                    pos = new Vector2(base.GraphicsDevice.Viewport.Width / 2 - gs.strategy_bl.Width / 2 + 100, (base.GraphicsDevice.Viewport.Height / 2 - gs.strategy_bl.Height / 2 + 50));
                    if (gs.GameMode == ActionPart.GameType.SinglePlayerCampaign)
                    {
                        sb.Draw(tex_oneShoot, pos, Color.White);
                    }
                    else if (gs.GameMode == ActionPart.GameType.MultiPlayer)
                    {
                        if (gs.netGame.session.IsHost)
                        {
                            sb.Draw(tex_oneShoot, pos, Color.White);
                        }
                        else
                        {
                            sb.Draw(tex_oneShoot2, pos, Color.White);
                        }
                    }
                    sb.DrawString(gs.font, "100", new Vector2(base.GraphicsDevice.Viewport.Width / 2 - gs.strategy_bl.Width / 2 + 110, (base.GraphicsDevice.Viewport.Height / 2 - gs.strategy_bl.Height / 2 + 120)), Color.White, 0f, new Vector2(0f, 0f), 0.8f, SpriteEffects.None, 0f);

                    sb.DrawString(gs.font, "3-way", new Vector2(base.GraphicsDevice.Viewport.Width / 2 - gs.strategy_bl.Width / 2 + 198, base.GraphicsDevice.Viewport.Height / 2 - gs.strategy_bl.Height / 2 + 30), Color.White, 0f, new Vector2(0f, 0f), 0.8f, SpriteEffects.None, 0f);
                    pos = new Vector2(base.GraphicsDevice.Viewport.Width / 2 - gs.strategy_bl.Width / 2 + 200, (base.GraphicsDevice.Viewport.Height / 2 - gs.strategy_bl.Height / 2 + 50));
                    if (gs.GameMode == ActionPart.GameType.SinglePlayerCampaign)
                    {
                        sb.Draw(tex_threeWay, pos, Color.White);
                    }
                    else if (gs.GameMode == ActionPart.GameType.MultiPlayer)
                    {
                        if (gs.netGame.session.IsHost)
                        {
                            sb.Draw(tex_threeWay, pos, Color.White);
                        }
                        else
                        {
                            sb.Draw(tex_threeWay2, pos, Color.White);
                        }
                    }
                    sb.DrawString(gs.font, "2000", new Vector2(base.GraphicsDevice.Viewport.Width / 2 - gs.strategy_bl.Width / 2 + 205, (base.GraphicsDevice.Viewport.Height / 2 - gs.strategy_bl.Height / 2 + 120)), Color.White, 0f, new Vector2(0f, 0f), 0.8f, SpriteEffects.None, 0f);

                    sb.DrawString(gs.font, "Double", new Vector2(base.GraphicsDevice.Viewport.Width / 2 - gs.strategy_bl.Width / 2 + 293, base.GraphicsDevice.Viewport.Height / 2 - gs.strategy_bl.Height / 2 + 30), Color.White, 0f, new Vector2(0f, 0f), 0.8f, SpriteEffects.None, 0f);
                    pos = new Vector2(base.GraphicsDevice.Viewport.Width / 2 - gs.strategy_bl.Width / 2 + 300, (base.GraphicsDevice.Viewport.Height / 2 - gs.strategy_bl.Height / 2 + 50));
                    if (gs.GameMode == ActionPart.GameType.SinglePlayerCampaign)
                    {
                        sb.Draw(tex_beamShoot, pos, Color.White);
                    }
                    else if (gs.GameMode == ActionPart.GameType.MultiPlayer)
                    {
                        if (gs.netGame.session.IsHost)
                        {
                            sb.Draw(tex_beamShoot, pos, Color.White);
                        }
                        else
                        {
                            sb.Draw(tex_beamShoot2, pos, Color.White);
                        }
                    }
                    sb.DrawString(gs.font, "1500", new Vector2(base.GraphicsDevice.Viewport.Width / 2 - gs.strategy_bl.Width / 2 + 305, (base.GraphicsDevice.Viewport.Height / 2 - gs.strategy_bl.Height / 2 + 120)), Color.White, 0f, new Vector2(0f, 0f), 0.8f, SpriteEffects.None, 0f);


                    // Each frame sits 10 pixels left of and 7 pixels above its icon: the icons are
                    // at x offsets 100, 200 and 300 with y offset 50, and the frames at 90, 190
                    // and 290 with 43.
                    if (underMenuWeapon == Player.ArtOfWeapon.OneWay)
                    {
                        drawStr.DrawBorderForRectangle(sb, new Vector2(base.GraphicsDevice.Viewport.Width / 2 - gs.strategy_bl.Width / 2 + 90, base.GraphicsDevice.Viewport.Height / 2 - gs.strategy_bl.Height / 2 + 43), 72, 64, gs.tex_green_hor, gs.tex_green_vert);
                    }
                    else if (underMenuWeapon == Player.ArtOfWeapon.ThreeWay)
                    {
                        drawStr.DrawBorderForRectangle(sb, new Vector2(base.GraphicsDevice.Viewport.Width / 2 - gs.strategy_bl.Width / 2 + 190, base.GraphicsDevice.Viewport.Height / 2 - gs.strategy_bl.Height / 2 + 43), 72, 64, gs.tex_green_hor, gs.tex_green_vert);
                    }
                    else if (underMenuWeapon == Player.ArtOfWeapon.Beam)
                    {
                        drawStr.DrawBorderForRectangle(sb, new Vector2(base.GraphicsDevice.Viewport.Width / 2 - gs.strategy_bl.Width / 2 + 290, base.GraphicsDevice.Viewport.Height / 2 - gs.strategy_bl.Height / 2 + 43), 72, 64, gs.tex_green_hor, gs.tex_green_vert);
                    }

                    sb.Draw(gs.tex_buttonA, new Vector2(base.GraphicsDevice.Viewport.Width / 2 - gs.strategy_bl.Width / 2 + 180, base.GraphicsDevice.Viewport.Height / 2 - gs.strategy_bl.Height / 2 + 150), null, Color.White, 0f, new Vector2(0, 0), 0.5f, SpriteEffects.None, 0f);
                    sb.DrawString(gs.font, "BUY", new Vector2(base.GraphicsDevice.Viewport.Width / 2 - gs.strategy_bl.Width / 2 + 225, base.GraphicsDevice.Viewport.Height / 2 - gs.strategy_bl.Height / 2 + 165), Color.White);

                    sb.Draw(gs.tex_buttonB, new Vector2(base.GraphicsDevice.Viewport.Width / 2 - gs.strategy_bl.Width / 2 + 290, base.GraphicsDevice.Viewport.Height / 2 - gs.strategy_bl.Height / 2 + 150), null, Color.White, 0f, new Vector2(0, 0), 0.5f, SpriteEffects.None, 0f);
                    sb.DrawString(gs.font, "CANCEL", new Vector2(base.GraphicsDevice.Viewport.Width / 2 - gs.strategy_bl.Width / 2 + 335, base.GraphicsDevice.Viewport.Height / 2 - gs.strategy_bl.Height / 2 + 165), Color.White);


                }
                // menPlanet is NONE only when the player had no planet at entry, and then the
                // pop-up cannot open. The check also keeps ConqPlanets[planet_counter] from being
                // read in that case.
                if (menu == menuPosition.Planets && menPlanet != menuPlanetUpgrades.NONE)
                {
                    pos = new Vector2(base.GraphicsDevice.Viewport.Width / 2 - strategy_blXL.Width / 2, (base.GraphicsDevice.Viewport.Height / 2 - strategy_blXL.Height / 2));
                    sb.Draw(strategy_blXL, pos, Color.White);
                    drawStr.DrawBorderForRectangle(spriteBatch, new Vector2(base.GraphicsDevice.Viewport.Width / 2 - strategy_blXL.Width / 2 - 2, (base.GraphicsDevice.Viewport.Height / 2 - strategy_blXL.Height / 2 - 2)), strategy_blXL.Width - 1, strategy_blXL.Height, gs.tex_green_hor, gs.tex_green_vert);
                    pos = new Vector2(base.GraphicsDevice.Viewport.Width / 2 - strategy_blXL.Width / 2 + 120, (base.GraphicsDevice.Viewport.Height / 2 - strategy_blXL.Height / 2 + 50));
                    sb.Draw(tex_buySatelliteLvl1, pos, Color.White);
                    // Once the planet holds three satellites, every satellite button gets the
                    // limit overlay, because the limit applies to all levels alike.
                    if (play.ConqPlanets[planet_counter].countSatelllite == 3)
                    {
                        sb.Draw(tex_limit_reached, pos, Color.White);
                    }
                    sb.DrawString(gs.font, "50", new Vector2(base.GraphicsDevice.Viewport.Width / 2 - strategy_blXL.Width / 2 + 135, (base.GraphicsDevice.Viewport.Height / 2 - strategy_blXL.Height / 2 + 120)), Color.White, 0f, new Vector2(0f, 0f), 0.8f, SpriteEffects.None, 0f);

                    pos = new Vector2(base.GraphicsDevice.Viewport.Width / 2 - strategy_blXL.Width / 2 + 220, (base.GraphicsDevice.Viewport.Height / 2 - strategy_blXL.Height / 2 + 50));
                    sb.Draw(tex_buySatelliteLvl2, pos, Color.White);
                    if (play.ConqPlanets[planet_counter].countSatelllite == 3)
                    {
                        sb.Draw(tex_limit_reached, pos, Color.White);
                    }
                    sb.DrawString(gs.font, "100", new Vector2(base.GraphicsDevice.Viewport.Width / 2 - strategy_blXL.Width / 2 + 230, (base.GraphicsDevice.Viewport.Height / 2 - strategy_blXL.Height / 2 + 120)), Color.White, 0f, new Vector2(0f, 0f), 0.8f, SpriteEffects.None, 0f);

                    pos = new Vector2(base.GraphicsDevice.Viewport.Width / 2 - strategy_blXL.Width / 2 + 320, (base.GraphicsDevice.Viewport.Height / 2 - strategy_blXL.Height / 2 + 50));
                    sb.Draw(tex_buySatelliteLvl3, pos, Color.White);
                    if (play.ConqPlanets[planet_counter].countSatelllite == 3)
                    {
                        sb.Draw(tex_limit_reached, pos, Color.White);
                    }
                    sb.DrawString(gs.font, "200", new Vector2(base.GraphicsDevice.Viewport.Width / 2 - strategy_blXL.Width / 2 + 330, (base.GraphicsDevice.Viewport.Height / 2 - strategy_blXL.Height / 2 + 120)), Color.White, 0f, new Vector2(0f, 0f), 0.8f, SpriteEffects.None, 0f);

                    pos = new Vector2(base.GraphicsDevice.Viewport.Width / 2 - strategy_blXL.Width / 2 + 420, (base.GraphicsDevice.Viewport.Height / 2 - strategy_blXL.Height / 2 + 50));
                    sb.Draw(tex_buySatelliteLvl4, pos, Color.White);
                    if (play.ConqPlanets[planet_counter].countSatelllite == 3)
                    {
                        sb.Draw(tex_limit_reached, pos, Color.White);
                    }
                    sb.DrawString(gs.font, "300", new Vector2(base.GraphicsDevice.Viewport.Width / 2 - strategy_blXL.Width / 2 + 430, (base.GraphicsDevice.Viewport.Height / 2 - strategy_blXL.Height / 2 + 120)), Color.White, 0f, new Vector2(0f, 0f), 0.8f, SpriteEffects.None, 0f);

                    pos = new Vector2(base.GraphicsDevice.Viewport.Width / 2 - strategy_blXL.Width / 2 + 520, (base.GraphicsDevice.Viewport.Height / 2 - strategy_blXL.Height / 2 + 50));
                    sb.Draw(tex_buySatelliteLvl5, pos, Color.White);
                    if (play.ConqPlanets[planet_counter].countSatelllite == 3)
                    {
                        sb.Draw(tex_limit_reached, pos, Color.White);
                    }
                    sb.DrawString(gs.font, "400", new Vector2(base.GraphicsDevice.Viewport.Width / 2 - strategy_blXL.Width / 2 + 530, (base.GraphicsDevice.Viewport.Height / 2 - strategy_blXL.Height / 2 + 120)), Color.White, 0f, new Vector2(0f, 0f), 0.8f, SpriteEffects.None, 0f);

                    pos = new Vector2(base.GraphicsDevice.Viewport.Width / 2 - strategy_blXL.Width / 2 + 120, (base.GraphicsDevice.Viewport.Height / 2 - strategy_blXL.Height / 2 + 150));
                    sb.Draw(tex_buySmallerOrbit, pos, Color.White);
                    // The first orbit button is blocked by smallOrbit and the second by
                    // smallerOrbit, the same flags that the purchase code tests.
                    if (play.ConqPlanets[planet_counter].smallOrbit)
                    {
                        sb.Draw(tex_limit_reached, pos, Color.White);
                    }
                    sb.DrawString(gs.font, "600", new Vector2(base.GraphicsDevice.Viewport.Width / 2 - strategy_blXL.Width / 2 + 130, (base.GraphicsDevice.Viewport.Height / 2 - strategy_blXL.Height / 2 + 220)), Color.White, 0f, new Vector2(0f, 0f), 0.8f, SpriteEffects.None, 0f);

                    pos = new Vector2(base.GraphicsDevice.Viewport.Width / 2 - strategy_blXL.Width / 2 + 220, (base.GraphicsDevice.Viewport.Height / 2 - strategy_blXL.Height / 2 + 150));
                    sb.DrawString(gs.font, "1200", new Vector2(base.GraphicsDevice.Viewport.Width / 2 - strategy_blXL.Width / 2 + 225, (base.GraphicsDevice.Viewport.Height / 2 - strategy_blXL.Height / 2 + 220)), Color.White, 0f, new Vector2(0f, 0f), 0.8f, SpriteEffects.None, 0f);
                    sb.Draw(tex_buyMuchSmallerOrbit, pos, Color.White);
                    if (play.ConqPlanets[planet_counter].smallerOrbit)
                    {
                        sb.Draw(tex_limit_reached, pos, Color.White);
                    }

                    // Frames the cursor cell and writes its label under the buttons. Satellite
                    // cells are at x offsets 110 to 510 in steps of 100 on the top row; the orbit
                    // cells are at 110 and 210 on the second row.
                    if (menPlanet == menuPlanetUpgrades.SatelliteLvl1)
                    {
                        drawStr.DrawBorderForRectangle(sb, new Vector2(base.GraphicsDevice.Viewport.Width / 2 - strategy_blXL.Width / 2 + 110, base.GraphicsDevice.Viewport.Height / 2 - strategy_blXL.Height / 2 + 43), 72, 64, gs.tex_green_hor, gs.tex_green_vert);
                        sb.DrawString(gs.font, "Lvl 1 (no Shoot)", new Vector2(base.GraphicsDevice.Viewport.Width / 2 - strategy_blXL.Width / 2 + 100, (base.GraphicsDevice.Viewport.Height / 2 - strategy_blXL.Height / 2 + 265)), Color.White, 0f, new Vector2(0f, 0f), 0.8f, SpriteEffects.None, 0f);
                    }
                    else if (menPlanet == menuPlanetUpgrades.SatelliteLvl2)
                    {
                        drawStr.DrawBorderForRectangle(sb, new Vector2(base.GraphicsDevice.Viewport.Width / 2 - strategy_blXL.Width / 2 + 210, base.GraphicsDevice.Viewport.Height / 2 - strategy_blXL.Height / 2 + 43), 72, 64, gs.tex_green_hor, gs.tex_green_vert);
                        sb.DrawString(gs.font, "Lvl 2 (no shield)", new Vector2(base.GraphicsDevice.Viewport.Width / 2 - strategy_blXL.Width / 2 + 100, (base.GraphicsDevice.Viewport.Height / 2 - strategy_blXL.Height / 2 + 265)), Color.White, 0f, new Vector2(0f, 0f), 0.8f, SpriteEffects.None, 0f);
                    }

                    else if (menPlanet == menuPlanetUpgrades.SatelliteLvl3)
                    {
                        drawStr.DrawBorderForRectangle(sb, new Vector2(base.GraphicsDevice.Viewport.Width / 2 - strategy_blXL.Width / 2 + 310, base.GraphicsDevice.Viewport.Height / 2 - strategy_blXL.Height / 2 + 43), 72, 64, gs.tex_green_hor, gs.tex_green_vert);
                        sb.DrawString(gs.font, "Lvl 3 (Takes 1 Hits)", new Vector2(base.GraphicsDevice.Viewport.Width / 2 - strategy_blXL.Width / 2 + 100, (base.GraphicsDevice.Viewport.Height / 2 - strategy_blXL.Height / 2 + 265)), Color.White, 0f, new Vector2(0f, 0f), 0.8f, SpriteEffects.None, 0f);
                    }
                    else if (menPlanet == menuPlanetUpgrades.SatelliteLvl4)
                    {
                        drawStr.DrawBorderForRectangle(sb, new Vector2(base.GraphicsDevice.Viewport.Width / 2 - strategy_blXL.Width / 2 + 410, base.GraphicsDevice.Viewport.Height / 2 - strategy_blXL.Height / 2 + 43), 72, 64, gs.tex_green_hor, gs.tex_green_vert);
                        sb.DrawString(gs.font, "Lvl 4 (Takes 2 Hits)", new Vector2(base.GraphicsDevice.Viewport.Width / 2 - strategy_blXL.Width / 2 + 100, (base.GraphicsDevice.Viewport.Height / 2 - strategy_blXL.Height / 2 + 265)), Color.White, 0f, new Vector2(0f, 0f), 0.8f, SpriteEffects.None, 0f);
                    }
                    else if (menPlanet == menuPlanetUpgrades.SatelliteLvl5)
                    {
                        drawStr.DrawBorderForRectangle(sb, new Vector2(base.GraphicsDevice.Viewport.Width / 2 - strategy_blXL.Width / 2 + 510, base.GraphicsDevice.Viewport.Height / 2 - strategy_blXL.Height / 2 + 43), 72, 64, gs.tex_green_hor, gs.tex_green_vert);
                        sb.DrawString(gs.font, "Lvl 5 (Takes 3 Hits)", new Vector2(base.GraphicsDevice.Viewport.Width / 2 - strategy_blXL.Width / 2 + 100, (base.GraphicsDevice.Viewport.Height / 2 - strategy_blXL.Height / 2 + 265)), Color.White, 0f, new Vector2(0f, 0f), 0.8f, SpriteEffects.None, 0f);
                    }
                    else if (menPlanet == menuPlanetUpgrades.smallerOrbit)
                    {
                        drawStr.DrawBorderForRectangle(sb, new Vector2(base.GraphicsDevice.Viewport.Width / 2 - strategy_blXL.Width / 2 + 110, base.GraphicsDevice.Viewport.Height / 2 - strategy_blXL.Height / 2 + 143), 72, 64, gs.tex_green_hor, gs.tex_green_vert);
                        sb.DrawString(gs.font, "smaller Orbit Lvl 1", new Vector2(base.GraphicsDevice.Viewport.Width / 2 - strategy_blXL.Width / 2 + 100, (base.GraphicsDevice.Viewport.Height / 2 - strategy_blXL.Height / 2 + 265)), Color.White, 0f, new Vector2(0f, 0f), 0.8f, SpriteEffects.None, 0f);
                    }
                    else if (menPlanet == menuPlanetUpgrades.moreSmallerOrbit)
                    {
                        drawStr.DrawBorderForRectangle(sb, new Vector2(base.GraphicsDevice.Viewport.Width / 2 - strategy_blXL.Width / 2 + 210, base.GraphicsDevice.Viewport.Height / 2 - strategy_blXL.Height / 2 + 143), 72, 64, gs.tex_green_hor, gs.tex_green_vert);
                        sb.DrawString(gs.font, "smaller Orbit Lvl 2", new Vector2(base.GraphicsDevice.Viewport.Width / 2 - strategy_blXL.Width / 2 + 100, (base.GraphicsDevice.Viewport.Height / 2 - strategy_blXL.Height / 2 + 265)), Color.White, 0f, new Vector2(0f, 0f), 0.8f, SpriteEffects.None, 0f);
                    }
                    sb.Draw(gs.tex_buttonA, new Vector2(base.GraphicsDevice.Viewport.Width / 2 - strategy_blXL.Width / 2 + 430, base.GraphicsDevice.Viewport.Height / 2 - strategy_blXL.Height / 2 + 250), null, Color.White, 0f, new Vector2(0, 0), 0.5f, SpriteEffects.None, 0f);
                    sb.DrawString(gs.font, "BUY", new Vector2(base.GraphicsDevice.Viewport.Width / 2 - strategy_blXL.Width / 2 + 480, base.GraphicsDevice.Viewport.Height / 2 - strategy_blXL.Height / 2 + 265), Color.White);

                    sb.Draw(gs.tex_buttonB, new Vector2(base.GraphicsDevice.Viewport.Width / 2 - strategy_blXL.Width / 2 + 550, base.GraphicsDevice.Viewport.Height / 2 - strategy_blXL.Height / 2 + 250), null, Color.White, 0f, new Vector2(0, 0), 0.5f, SpriteEffects.None, 0f);
                    sb.DrawString(gs.font, "CANCEL", new Vector2(base.GraphicsDevice.Viewport.Width / 2 - strategy_blXL.Width / 2 + 600, base.GraphicsDevice.Viewport.Height / 2 - strategy_blXL.Height / 2 + 265), Color.White);
                }

            }
        }
        /// <summary>
        /// Draws a box centred on the viewport with the text centred in it at 1.5 times scale. It
        /// must be called between spriteBatch.Begin and End, as Draw does.
        /// </summary>
        void DrawMessage(string mess)
        {
            spriteBatch.Draw(gs.strategy_bl, new Vector2(base.GraphicsDevice.Viewport.Width / 2 - gs.strategy_bl.Width / 2, base.GraphicsDevice.Viewport.Height / 2 - gs.strategy_bl.Height / 2), Color.White);
            drawStr.CenterTextComplete(mess);
            spriteBatch.DrawString(gs.font, drawStr.text, drawStr.posText, Color.CornflowerBlue, 0f, drawStr.originText, 1.5f, SpriteEffects.None, 0f);
            drawStr.DrawBorderForRectangle(spriteBatch, new Vector2(base.GraphicsDevice.Viewport.Width / 2 - gs.strategy_bl.Width / 2 - 2, (base.GraphicsDevice.Viewport.Height / 2 - gs.strategy_bl.Height / 2 - 2)), gs.strategy_bl.Width - 1, gs.strategy_bl.Height, gs.tex_green_hor, gs.tex_green_vert);
        }

        /// <summary>
        /// Advances the arrow animation by 2 per call and loads the matching frame. The counter
        /// runs 2, 4, ..., 60 once, then loops from 30 to 60, since any value past 60 becomes 30.
        /// The frame number is zero-padded to four digits: 2 gives the asset ending 0002, and 30
        /// the one ending 0030. ContentManager returns an already loaded asset from its cache, so
        /// repeated calls reuse the frames. The frame is drawn cropped by 2 pixels on the right and
        /// bottom.
        /// </summary>
        private void DrawLeftArrow()
        {
            pfeilLCounter += 2;
            if (pfeilLCounter > 60)
                pfeilLCounter = 30;

            if (pfeilLCounter < 10)
                gs.tex_pfeil_l = base.Game.Content.Load<Texture2D>("Textures/ButtonImages/Pfeil_links/pfeil_links000" + pfeilLCounter.ToString());
            else if (pfeilRCounter < 100)
                gs.tex_pfeil_l = base.Game.Content.Load<Texture2D>("Textures/ButtonImages/Pfeil_links/pfeil_links00" + pfeilLCounter.ToString());

            spriteBatch.Draw(gs.tex_pfeil_l, new Vector2(20, 300), new Rectangle(0, 0, gs.tex_pfeil_l.Width - 2, gs.tex_pfeil_l.Height - 2), Color.White, 0f, new Vector2(0f, 0f), 1f, SpriteEffects.None, 1f);
        }

        /// <summary>
        /// Same animation as DrawLeftArrow with its own counter, drawn at the right edge of the
        /// planet area.
        /// </summary>
        private void DrawRightArrow()
        {
            pfeilRCounter += 2;
            if (pfeilRCounter > 60)
                pfeilRCounter = 30;

            if (pfeilRCounter < 10)
                gs.tex_pfeil_r = base.Game.Content.Load<Texture2D>("Textures/ButtonImages/Pfeil_rechts/pfeil_rechts000" + pfeilRCounter.ToString());
            else if (pfeilRCounter < 100) 
                gs.tex_pfeil_r = base.Game.Content.Load<Texture2D>("Textures/ButtonImages/Pfeil_rechts/pfeil_rechts00" + pfeilRCounter.ToString());

            spriteBatch.Draw(gs.tex_pfeil_r, new Vector2(1150, 300), new Rectangle(0, 0, gs.tex_pfeil_r.Width - 2, gs.tex_pfeil_r.Height - 2), Color.White, 0f, new Vector2(0f, 0f), 1f, SpriteEffects.None, 1f);
        }
    }
}
