/*
 * Sets up the action phase of a round as an XNA drawable game component. The constructor stores
 * the shared GameStart and starts the round count at 1. Initialize clears per-round flags,
 * counters and timers, switches the shared packet type to Action, clears the wrong-packet count
 * and, by game mode, sets the signed-in gamer's presence. Its call to base.Initialize is where the
 * framework runs LoadContent. LoadContent creates the sprite batch, loads textures and songs,
 * builds the text helper and finally calls SetActionPartObjectsDefault.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

namespace VelvoTix
{
    public partial class ActionPart : DrawableGameComponent
    {
        /// <summary>
        /// Created in LoadContent, so it is null until the component has been initialized.
        /// </summary>
        private SpriteBatch spriteBatch;
        private Vector2 RocketPosBef;
        private TimeSpan time;
        private bool pause;
        /// <summary>
        /// Both are set back to 0 on every Initialize.
        /// </summary>
        private int go, getCash4Planets;
        private int ready;
        private bool blnGo;
        private bool blnReady;
        /// <summary>
        /// Set to 1 only in the constructor; Initialize does not reset it, so the count survives
        /// re-initialization.
        /// </summary>
        private int round;
        private Song ActionSound;
        private Song roundEndSound;

        public Player player;
        public Player player2;

        private Scrolling2 scrollForward;

        private const int DestroyFinish = 300;
        /// <summary>
        /// These helpers are built once per instance when it is constructed; Initialize does not
        /// recreate them.
        /// </summary>
        private GameObjectsContainer objects = new GameObjectsContainer();
        private IsDrawableInspector IsDrawableInsp = new IsDrawableInspector();
        private CollosionDetector colDetect = new CollosionDetector();
        private Rumble rumble = new Rumble();
        private KI ki = new KI();

        private RenbeRen.Map map;
        private int completeRateP1, completeRateCPU;

        #region Sky Conquerer Weapon
        private ConquererWeapon objConqWeaponP1;
        private ConquererWeapon objConqWeaponP2;
        private ConquererWeapon objConqWeaponNPC1;
        private ConquererWeapon objConqWeaponNPC2;
        #endregion

        
        private float elapsedCONQFX;
       
        /// <summary>
        /// Initialize resets only elapsedEndRound, elapsedGotYa and elapsedLastKilledSatPlanet from
        /// this list; the rest keep their values across re-initialization, and those without an
        /// initializer start at the float default of 0.
        /// </summary>
        float elapsed = 0, elapsedNPC1 = 0, elapsedNPC2 = 0, elapsedShoot = 0, elapsedAster = 0, elapsedRotate, elapsedEndRound = 0,
            elapsedPlayerMapPosition, elapsedConquered, elapsedGetCash4Planets = 0, elapsedPause = 0, elapsedGotYa = 0, elapsedLastKilledSatPlanet = 0;

        private bool getMoney;
        private Vector2 antriebPos = new Vector2(0, 0);
        private Vector2 antriebsOr = new Vector2(0, 0);

        private Competitors compet1, compet2;

        private Vector2 mapPosition = new Vector2(0f, 0f);
        private Vector2 mapPositionOpponent = new Vector2(), mapPositionOpponent2 = new Vector2();

        UIHelper drText;
        GameStart gs;
        private bool createShoot, createConqWeapon, clearConqWeapon;
        private Vector2 MPConqPlanet = Vector2.Zero;
        /// <summary>
        /// All three are set back to Vector2.Zero in Initialize.
        /// </summary>
        private Vector2 killedSatPlanet = Vector2.Zero, lastKilledSatPlanet = Vector2.Zero, killedSatPlanetSync = Vector2.Zero;


        private float elapsedThruster = 27.1f;
        private int GameObjectCounter = 1;
        private bool opponentReady,
            iamReady;

        int x;
        private float scaleWellDone = 1.0f;
        private float scaleGo = 4.0f;

        /// <summary>
        /// Starts as contiGame and is set back to it on every Initialize.
        /// </summary>
        PauseMenue paus = PauseMenue.contiGame;
        private bool makeRumble;
        private bool gotYa = false, gotMe = false;


        // Texture2D List
        private Texture2D tex_explode, tex_aridM, tex_aridS, tex_caldoniaS, tex_caldoniaM, tex_caldoniaL, tex_coldworldS,
            tex_coldworld2S, tex_deadworldM, tex_deadworldS, tex_deadworld2S, tex_gasgigantL, tex_gasgigantXL, tex_gasgigantXXL,
            tex_globalwarm, tex_dryeM, tex_drye2M, tex_highwindsL, tex_highwinds2L, tex_highwindsXXL, tex_iceplanetM, tex_iceplanetS,
            tex_harmless, tex_nuEarth, tex_pyroboraS, tex_pyrobora2S, tex_pyrobora3S, tex_waterlessS, tex_waterless2S, strategy_blXL, 
            tex_satelliteLvl1,
            tex_satelliteLvl2,
            tex_satelliteLvl3,
            tex_satelliteLvl4,
            tex_satelliteLvl5,
            tex_antrieb, // Texture2D für Antrieb Animation
            strategy_bl_opacity,
            tex_orbit,
            tex_orbit_p,
            tex_orbit_e,
            tex_orbit_vert,
            tex_beamShoot,
            tex_oneShoot,
            tex_enemy_shot,
            tex_ConqWeaponP1,
            tex_conqWeaponNPC,
            tex_komet,
            tex_miniMapP1_S, tex_miniMapP1_M, tex_miniMapP1_L, tex_miniMapP1_XL, tex_miniMapP1_XXL,
            tex_miniMapP2_S, tex_miniMapP2_M, tex_miniMapP2_L, tex_miniMapP2_XL, tex_miniMapP2_XXL,
            tex_miniMapNPC_S, tex_miniMapNPC_M, tex_miniMapNPC_L, tex_miniMapNPC_XL, tex_miniMapNPC_XXL;

        public ActionPart(GameStart game)
            : base(game)
        {
            gs = game;
            round = 1;
            // Copied into the shared game object so other code reading gs.round sees the same
            // starting round.
            gs.round = round;
        }

        public override void Initialize()
        {
            // define all variables here!
            pause = false;
            go = 0;
            ready = 0;
            blnGo = false;
            blnReady = false;
            iamReady = false;
            paus = PauseMenue.contiGame;
            elapsedEndRound = 0f;
            mapPosition = new Vector2(0f, 0f);
            getCash4Planets = 0;
            createShoot = false;
            MPConqPlanet = Vector2.Zero;
            getMoney = false;

 
            // These fields live on the shared GameStart, so every re-initialization switches the
            // packet type to Action and clears the wrong-packet count.
            gs.packT = GameStart.packetType.Action;
            x = 0;
            gs.wrongPackets = 0;
            gotYa = false;
            gotMe = false;
            elapsedCONQFX = 0f;
            elapsedGotYa = 0f;
            elapsedLastKilledSatPlanet = 0f;
            killedSatPlanet = Vector2.Zero;
            killedSatPlanetSync = Vector2.Zero;
            lastKilledSatPlanet = Vector2.Zero;
            // For a DrawableGameComponent this call runs LoadContent. All fields above are
            // therefore reset before content loads, and the presence update below happens after
            // it.
            base.Initialize();

            // Presence is changed only for the single-player campaign and multiplayer modes; any
            // other mode leaves the gamer's presence as it was.
            if (GameType.SinglePlayerCampaign == gs.GameMode)
                gs.gamer.Presence.PresenceMode = Microsoft.Xna.Framework.GamerServices.GamerPresenceMode.DifficultyMedium;
            else if (GameType.MultiPlayer == gs.GameMode)
            {
                gs.gamer.Presence.PresenceMode = Microsoft.Xna.Framework.GamerServices.GamerPresenceMode.CoOpLevel;
            }
        }

        /// <summary>
        /// Method called when the GameComponent is getting activated.
        /// </summary>
        protected override void LoadContent()
        {
            spriteBatch = new SpriteBatch(GraphicsDevice);
            strategy_bl_opacity = Game.Content.Load<Texture2D>("Textures/Background/Strategy_black_opacity");

            tex_beamShoot = Game.Content.Load<Texture2D>("Textures/Weapons/Double_shoot2");
            tex_oneShoot = Game.Content.Load<Texture2D>("Textures/Weapons/Shoot");
            tex_enemy_shot = Game.Content.Load<Texture2D>("Textures/Weapons/KI_Shoot");


            tex_satelliteLvl1 = Game.Content.Load<Texture2D>("Textures/Enemys/satelliteLvl1");
            tex_satelliteLvl2 = Game.Content.Load<Texture2D>("Textures/Enemys/satelliteLvl2");
            tex_satelliteLvl3 = Game.Content.Load<Texture2D>("Textures/Enemys/satelliteLvl3");
            tex_satelliteLvl4 = Game.Content.Load<Texture2D>("Textures/Enemys/satelliteLvl4");
            tex_satelliteLvl5 = Game.Content.Load<Texture2D>("Textures/Enemys/satelliteLvl5");


            // Walks i from 1 to 119 and zero-pads it to four digits: i=7 gives antrieb0007, i=42
            // gives antrieb0042, i=105 gives antrieb0105. Each load overwrites tex_antrieb, so the
            // loop exists to pull every frame through the content manager, which keeps loaded
            // assets cached by name.
            for (int i = 1; i != 120; i++)
            {
                if (i < 10)
                {
                    // One-digit frame numbers need three zeros of padding.
                    tex_antrieb = Game.Content.Load<Texture2D>("Textures/Partikel/Antrieb/antrieb000" + i);
                }
                else if (i < 100)
                {
                    // Two-digit frame numbers need two zeros.
                    tex_antrieb = Game.Content.Load<Texture2D>("Textures/Partikel/Antrieb/antrieb00" + i);
                }
                else if (i >= 100)
                {
                    // Three-digit frame numbers need one zero; the loop stops before i reaches
                    // 120.
                    tex_antrieb = Game.Content.Load<Texture2D>("Textures/Partikel/Antrieb/antrieb0" + i);
                }
            }


            // Steps through even numbers from 4 to 158; because 4 plus a multiple of 2 reaches 160
            // exactly, the != test ends the loop. i=4 gives explode0004 and i=158 gives
            // explode0158, which is the texture left in tex_explode.
            for (int i = 4; i != 160; i += 2)
            {
                if (i < 10)
                {
                    tex_explode = Game.Content.Load<Texture2D>("Textures/Partikel/Explosion/explode000" + i);
                }
                else if (i < 100)
                {
                    tex_explode = Game.Content.Load<Texture2D>("Textures/Partikel/Explosion/explode00" + i);
                }
                else if (i < 1000)
                {
                    // This branch covers 100 to 158, the only three-digit values the loop
                    // produces.
                    tex_explode = Game.Content.Load<Texture2D>("Textures/Partikel/Explosion/explode0" + i);
                }
            }
            // Loads frame m_0000 once before the loop. The loop's first pass, i=0, loads the same
            // name again.
            tex_komet = Game.Content.Load<Texture2D>("Textures/Enemys/Meteor/m_000" + 0);
            // Even frames from 0 to 94, padded the same way: i=8 gives m_0008 and i=94 gives
            // m_0094. The last of these stays in tex_komet.
            for (int i = 0; i != 96; i += 2)
            {
                if (i < 10)
                {
                    tex_komet = Game.Content.Load<Texture2D>("Textures/Enemys/Meteor/m_000" + i);
                }
                else if (i < 100)
                {
                    tex_komet = Game.Content.Load<Texture2D>("Textures/Enemys/Meteor/m_00" + i);
                }

            }
            // After the frame loop has left frame antrieb0119 in the field, this puts the first
            // thruster frame back.
            tex_antrieb = Game.Content.Load<Texture2D>("Textures/Partikel/Antrieb/antrieb0001");


            // Both songs are only loaded here; nothing in this method starts playback.
            ActionSound = Game.Content.Load<Song>(@"Audio/Action Part");
            roundEndSound = Game.Content.Load<Song>("Audio/Fanfare");
            tex_orbit = Game.Content.Load<Texture2D>("Textures/Weapons/texOrbit");
            tex_orbit_p = Game.Content.Load<Texture2D>("Textures/Weapons/texOrbit_p");
            tex_orbit_e = Game.Content.Load<Texture2D>("Textures/Weapons/texOrbit_enemy");
            tex_orbit_vert = Game.Content.Load<Texture2D>("Textures/Weapons/texOrbit_vert");



            // Sprites for player one's conquer weapon and a separate sprite for the NPC version.
            tex_ConqWeaponP1 = Game.Content.Load<Texture2D>("Textures/Weapons/ConqWaeponP1");
            tex_conqWeaponNPC = Game.Content.Load<Texture2D>("Textures/Weapons/ConqWeaponNPC2");
            strategy_blXL = Game.Content.Load<Texture2D>("Textures/Background/Strategy_blackXL_opacity_qua");
                // Minimap markers come in five sizes (S, M, L, XL, XXL) for each of NPC, player
                // one and player two.
                tex_miniMapNPC_S = Game.Content.Load<Texture2D>("Textures/Planets/Sternensysteme/ConquerMapNPC_S");
                tex_miniMapNPC_M = Game.Content.Load<Texture2D>("Textures/Planets/Sternensysteme/ConquerMapNPC_M");
                tex_miniMapNPC_L = Game.Content.Load<Texture2D>("Textures/Planets/Sternensysteme/ConquerMapNPC_L");
                tex_miniMapNPC_XL = Game.Content.Load<Texture2D>("Textures/Planets/Sternensysteme/ConquerMapNPC_XL");
                tex_miniMapNPC_XXL = Game.Content.Load<Texture2D>("Textures/Planets/Sternensysteme/ConquerMapNPC_XXL");
                tex_miniMapP1_S = Game.Content.Load<Texture2D>("Textures/Planets/Sternensysteme/ConquerMapP1_S");
                tex_miniMapP1_M = Game.Content.Load<Texture2D>("Textures/Planets/Sternensysteme/ConquerMapP1_M");
                tex_miniMapP1_L = Game.Content.Load<Texture2D>("Textures/Planets/Sternensysteme/ConquerMapP1_L");
                tex_miniMapP1_XL = Game.Content.Load<Texture2D>("Textures/Planets/Sternensysteme/ConquerMapP1_XL");
                tex_miniMapP1_XXL = Game.Content.Load<Texture2D>("Textures/Planets/Sternensysteme/ConquerMapP1_XXL");

                tex_miniMapP2_S = Game.Content.Load<Texture2D>("Textures/Planets/Sternensysteme/ConquerMapP2_S");
                tex_miniMapP2_M = Game.Content.Load<Texture2D>("Textures/Planets/Sternensysteme/ConquerMapP2_M");
                tex_miniMapP2_L = Game.Content.Load<Texture2D>("Textures/Planets/Sternensysteme/ConquerMapP2_L");
                tex_miniMapP2_XL = Game.Content.Load<Texture2D>("Textures/Planets/Sternensysteme/ConquerMapP2_XL");
                tex_miniMapP2_XXL = Game.Content.Load<Texture2D>("Textures/Planets/Sternensysteme/ConquerMapP2_XXL");
            // Uses the viewport size at load time, so the helper keeps these dimensions unless it
            // is rebuilt.
            drText = new UIHelper(gs.font, GraphicsDevice.Viewport.Width, GraphicsDevice.Viewport.Height);

            // Runs last, after every texture, song and the text helper above has been assigned.
            SetActionPartObjectsDefault();
        }
    }
}
