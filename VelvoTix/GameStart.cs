/*
 * Runs the game's top-level XNA loop. It sets up the graphics device at 1280x720 and shows a logo
 * for about two seconds. After that it registers the screen components that run the rest of the
 * game, and it keeps shared settings, textures, sounds and player state in public fields for them.
 * Update wraps the intro timer and all component updates in one handler; on any exception, that
 * handler tears down a network session and sends play back to the start screen. Save data lives in
 * one storage container as three XML files for level, options and online stats. A device chosen
 * through the selector callback is read in the order level, options, stats, and any missing file
 * is written with defaults.
 */
#region Using Statements

using RenbeRen;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Media;
using Microsoft.Xna.Framework.Net;
using Microsoft.Xna.Framework.Storage;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Serialization;

#endregion Using Statements

namespace VelvoTix
{
    /// <summary>
    /// This is the main type for your game
    /// </summary>
    public class GameStart : Microsoft.Xna.Framework.Game
    {
        /// <summary>
        /// Fraction cut from each edge when building safeBounds; 0.05 leaves the middle 90% of the
        /// width and height.
        /// </summary>
        private const float SafeAreaPortion = 0.05f;

        /// <summary>
        /// Stored in OptionsData and written to options.sav; horizontal is the default that
        /// DoCreateOptions writes for a new save.
        /// </summary>
        public enum ControlSchemeRotation { horizontal, vertical}

        //start positions
        public enum StartPunkt { oben = 1, unten = 2, links = 3, rechts = 4 }

        //packet types
        public enum packetType { Multiplayer = 1, ChooseMap = 2, ChoosePos = 3, Loading = 4, Action = 5, Strategy = 6, Summary = 7 }


        #region Public Properties

        /// <summary>
        /// Created empty in the constructor, so readers never see null unless a caller assigns
        /// null.
        /// </summary>
        public List<Sprite> NewGameObjects { get; set; }

        #endregion

        #region Fields

        //Graphik
        SpriteBatch spriteBatch;
        GraphicsDeviceManager graphics;

        //Intro
        Boolean start;
        /// <summary>
        /// Seconds counted by Update since launch; the intro ends once it reaches 2.
        /// </summary>
        private float elapsedStart;

        //Sound
        public AudioEngine audiEngine;
        public WaveBank wavBank;
        /// <summary>
        /// The three sound banks share the single wave bank and audio engine built in Initialize.
        /// </summary>
        public SoundBank sBank;
        public SoundBank sBank_laser;
        public SoundBank sBank_explode;

        /// <summary>
        /// Reset to 0, together with wrongPackets, whenever play falls back to the start screen.
        /// </summary>
        public float elapsedOnline;

        public Song StartSound;

        /// <summary>
        /// Replaced with a fresh Player by Update on every frame while newGame is true.
        /// </summary>
        public Player playe;
        public Player playe2;
        public Competitors comp1;
        public Competitors comp2;
       
        /// <summary>
        /// Starts true; while it stays true, every Update after the intro rebuilds playe and resets
        /// UpgradeCounter to 1000.
        /// </summary>
        public bool newGame;
        public RenbeRen.Map ChosenMap;
        public Texture2D tex_map;
        public int round;

        //start positions
        public GameStart.StartPunkt startPointCompetitor1;
        public GameStart.StartPunkt startPointCompetitor2;

        //Player 2 in Multiplayer
        public GameStart.StartPunkt startPointPlayer;
        public GameStart.StartPunkt startPointPlayer2;
        
        //Rnd
        private Random rnd;
        /// <summary>
        /// Static, so every user of GameStart.random shares one generator seeded once per process,
        /// unlike the per-instance rnd.
        /// </summary>
        public static readonly Random random = new Random();

        //Settings
        public bool SoundOnOff;
        public bool vibration;

        //Online stats---------------------------------
        public int matches;
        /// <summary>
        /// Loaded from or written to online.sav by DoLoadOnline, DoCreateOnline and DoSaveOnline;
        /// lose is filled from the file's loose field.
        /// </summary>
        public int win;
        public int lose;
        public int draw;

        //More settings------------------
        public bool FX;
        /// <summary>
        /// Cleared together with gamer when the signed-in profile no longer matches or when no
        /// storage device is chosen.
        /// </summary>
        public bool assignedPlayer;

        //completion rates
        public int completeRateP1;
        public int completeRateCPU;
        public int completeRateP2;

        //Levelup part 2------------------
        public int UpgradeCounter;

        //Level---------------------
        public int level;

        //loaded comps
        public bool allComponentsLoaded;

        //loader checker
        bool packageLoaded;

        /// <summary>
        /// Compared by reference with Gamer.SignedInGamers[controllingPlayer] to detect a profile
        /// change.
        /// </summary>
        public SignedInGamer gamer;
        public Networking netGame;

        public packetType packT;

        public int wrongPackets;

        /// <summary>
        /// Screen components built in the constructor; action and strategy are built only when
        /// LoadRestComponents runs.
        /// </summary>
        ChooseMap map;
        ActionPart action;
        StrategyPart strategy;
        Startscreen sscreen;
        Multiplayer live;
        Options opt;
        Loading load;
        Summary sum;
        Credits credits;
        Tutorial tutor;
        ChooseStartPosition startPos;

        #region Xbox specific part

        //this is needed for Trial-methods
        public GamerPrivileges priv;
        /// <summary>
        /// Checked before netGame.session is touched during a reset, so only the MultiPlayer mode
        /// disposes a session.
        /// </summary>
        public ActionPart.GameType GameMode;

        //control scheme
        public ControlSchemeRotation controlSchemeRotate;
        /// <summary>
        /// Chooses which signed-in profile checkProfile and the Update exception handler compare
        /// against gamer.
        /// </summary>
        public PlayerIndex controllingPlayer; 

        //State object passed to the async method
        private object stateobj;

        //flag if local game load has been requested
        public bool GameLoadRequested;

        #endregion

        #region Storage device

        /// <summary>
        /// The device where the player wants to store / load the game state.
        /// </summary>
        public StorageDevice device;

        #endregion

        #region Serialization

        /// <summary>
        /// The player's name.
        /// </summary>
        public string playerName;

        #endregion

        #region Content

        //Font
        public SpriteFont font;

        //Buttons and status
        public Texture2D tex_buttonStart;
        public Texture2D tex_statusbar;
        public Texture2D tex_statusP1;
        public Texture2D tex_statusP2;
        public Texture2D tex_statusCPU;

        //Competitors
        public Texture2D tex_compet_blue;
        public Texture2D tex_compet_red;

        //Logo and backgrounds
        public Texture2D tex_logo;
        public Texture2D strategy_bl;

        //Player rockets
        public Texture2D tex_player;
        public Texture2D tex_rocket;
        public Texture2D tex_rocket_w_shield;
        public Texture2D tex_player2;
        public Texture2D tex_rocket2;
        public Texture2D tex_rocket2_w_shield;

        //Enemy
        public Texture2D tex_alien;
        public Texture2D tex_alien_green;
        public Texture2D tex_pirate;
        public Texture2D tex_pirate_y;

        //Buttons
        public Texture2D tex_buttonB;
        public Texture2D tex_buttonA;
        public Texture2D tex_green_vert;
        public Texture2D tex_green_hor;
        public Texture2D tex_pfeil_r;
        public Texture2D tex_pfeil_l;

        //Space
        public Texture2D backgrd1;
        public Texture2D tex_std_tile1;
        public Texture2D tex_std_tile2;
        public Texture2D tex_std_tile3;
        public Texture2D tex_std_tile4;
        public Texture2D tex_std_tile5;
        public Texture2D tex_std_tile6;
        public Texture2D tex_std_tile7;
        public Texture2D tex_std_tile8;
        public Texture2D tex_std_tile9;
        public Texture2D tex_special_tile1;
        public Texture2D tex_special_tile2;
        public Texture2D tex_special_tile3;
        public Texture2D tex_special_tile4;
        public Texture2D tex_special_tile5;

        //Safe area
        public Rectangle safeBounds;

        //Minimap
        public List<Sprite> MiniMapPlanetPos = new List<Sprite>();

        #endregion

        #endregion

        #region constructor

        /// <summary>
        /// Only builds objects. The first screen package joins Components later, in
        /// LoadFirstPackageComponents after the intro, so none of those screens update or draw
        /// while the logo is shown.
        /// </summary>
        public GameStart()
            : base()
        {
            graphics = new GraphicsDeviceManager(this);
            // This preferred size takes effect when the device is created; Initialize then derives
            // safeBounds from the resulting viewport.
            graphics.PreferredBackBufferWidth = 1280;
            graphics.PreferredBackBufferHeight = 720;

            //Call to create Gamer Component for Live Connection and Avatars
            Components.Add(new GamerServicesComponent(this));
            // Drawn after the screens, so the frame rate stays on top of them.
            Components.Add(new FPSCounter(this) { DrawOrder = 1 });
           
            //Initialize List
            NewGameObjects = new List<Sprite>();

            //Frame time 30 ms
            TargetElapsedTime = new System.TimeSpan(0, 0, 0, 0, 30);
            assignedPlayer = false;

            Content.RootDirectory = "Content";

            rnd = new Random();
            newGame = true;

            //Intro
            start = true;
            elapsedStart = 0;
            
            // Each screen receives this GameStart instance, through which it can reach the public
            // fields declared above.
            sscreen = new Startscreen(this);
            map = new ChooseMap(this);
            load = new Loading(this);
            live = new Multiplayer(this);
            startPos = new ChooseStartPosition(this);
            opt = new Options(this);
            credits = new Credits(this);
            sum = new Summary(this);
            tutor = new Tutorial(this);

            // Guard that limits LoadFirstPackageComponents to adding the screens once; Update sets
            // it right after the first call.
            packageLoaded = false;
            allComponentsLoaded = false;

            playe = new Player();
            // The same value Update restores on every frame while newGame is still true.
            UpgradeCounter = 1000;

            GameStatesManager.IsStateChanged = true;
        }

        #endregion constructor

        #region Initialize

        /// <summary>
        /// Runs after the graphics device exists, so the viewport is valid here; base.Initialize at
        /// the end goes on to LoadContent.
        /// </summary>
        protected override void Initialize()
        {
            Viewport viewport = graphics.GraphicsDevice.Viewport;
            // With a 1280x720 viewport this gives x=64, y=36, width=1152 and height=648, a 5%
            // border on every side.
            safeBounds = new Rectangle(
                (int)(viewport.Width * SafeAreaPortion),
                (int)(viewport.Height * SafeAreaPortion),
                (int)(viewport.Width * (1 - (2 * SafeAreaPortion))),
                (int)(viewport.Height * (1 - (2 * SafeAreaPortion))));

            // Play begins at the start screen; the exception handler and checkProfile set the same
            // state when they reset.
            GameStatesManager.ActState = GameStatesManager.GameStates.Startscreen;
            GameLoadRequested = false;
            MediaPlayer.IsRepeating = true;
            MediaPlayer.Volume = 0.3f;

            elapsedOnline = 0;
            wrongPackets = 0;

            //Sound start
            audiEngine = new AudioEngine(@"Content/Audio/SoundFX.xgs");
            // The wave bank and all three sound banks attach to the engine created just above, so
            // the engine has to be built first.
            wavBank = new WaveBank(audiEngine, @"Content/Audio/Wave Bank.xwb");
            sBank = new SoundBank(audiEngine, @"Content/Audio/Sound Bank.xsb");
            sBank_laser = new SoundBank(audiEngine, @"Content/Audio/Sound Bank_laser.xsb");
            sBank_explode = new SoundBank(audiEngine, @"Content/Audio/Sound Bank_explode.xsb");

            // Calls LoadContent and initializes the components already added; the screen
            // components are not among them yet.
            base.Initialize();
        }

        #endregion Initialize

        #region Load Textures

        /// <summary>
        /// Loads shared assets once into fields the screens read. The logo has to be ready here
        /// because Draw uses tex_logo from the very first frames.
        /// </summary>
        protected override void LoadContent()
        {
            // Create a new SpriteBatch, which can be used to draw textures.
            spriteBatch = new SpriteBatch(GraphicsDevice);

            //load all Game "Standard" Texturefiles
            font = Content.Load<SpriteFont>("Fonts/Adore64");

            //load logo
            tex_logo = Content.Load<Texture2D>(@"Textures/NordeTra_Logo_Final_gerade");

            // Loaded as a Song for MediaPlayer, which Initialize already set to repeat at volume
            // 0.3.
            StartSound = Content.Load<Song>("Audio/Title");

            //Load Button content------------------
            tex_buttonB = Content.Load<Texture2D>(@"Textures/ButtonImages/ButtonB_retro");
            tex_buttonA = Content.Load<Texture2D>(@"Textures/ButtonImages/ButtonA_retro");
            strategy_bl = Content.Load<Texture2D>(@"Textures/Background/Strategy_black");

            // Player Rocket
            tex_player = Content.Load<Texture2D>(@"Textures/Player/player_big");
            tex_rocket = Content.Load<Texture2D>(@"Textures/Player/player");
            tex_rocket_w_shield = Content.Load<Texture2D>(@"Textures/Player/player_w_shield");

            //Player2 Rocket
            tex_player2 = Content.Load<Texture2D>(@"Textures/Player/player2_big");
            tex_rocket2 = Content.Load<Texture2D>(@"Textures/Player/player2"); 
            tex_rocket2_w_shield= Content.Load<Texture2D>(@"Textures/Player/player2_w_shield");

            //Buttons
            tex_green_vert = Content.Load<Texture2D>(@"Textures/ButtonImages/tex_green_vert");
            tex_green_hor = Content.Load<Texture2D>(@"Textures/ButtonImages/tex_green_hor");

            //Enemy
            tex_alien = Content.Load<Texture2D>(@"Textures/Enemys/alien_blue");
            tex_alien_green = Content.Load<Texture2D>(@"Textures/Enemys/alien_green");
            tex_pirate = Content.Load<Texture2D>(@"Textures/Enemys/pirate");
            tex_pirate_y = Content.Load<Texture2D>(@"Textures/Enemys/pirate_yellow");
            tex_compet_blue = Content.Load<Texture2D>(@"Textures/Enemys/compet_blue");
            tex_compet_red = Content.Load<Texture2D>(@"Textures/Enemys/compet_red");

            //Statusbar
            tex_statusbar= Content.Load<Texture2D>(@"Textures/ButtonImages/status");
            tex_statusP1 = Content.Load<Texture2D>(@"Textures/ButtonImages/statusP1");
            tex_statusCPU= Content.Load<Texture2D>(@"Textures/ButtonImages/status_compet");

            //Space
            backgrd1 = Content.Load<Texture2D>(@"Textures/Background/DortenixBgr11");
            tex_std_tile2 = Content.Load<Texture2D>(@"Textures/Background/spacetiles_std2");
            tex_std_tile3 = Content.Load<Texture2D>(@"Textures/Background/spacetiles_std3");
            tex_std_tile5 = Content.Load<Texture2D>(@"Textures/Background/spacetiles_std5");
            tex_std_tile6 = Content.Load<Texture2D>(@"Textures/Background/spacetiles_std6");
            tex_std_tile1 = Content.Load<Texture2D>(@"Textures/Background/spacetiles_std1");
            tex_std_tile4 = Content.Load<Texture2D>(@"Textures/Background/spacetiles_std4");
            tex_std_tile7 = Content.Load<Texture2D>(@"Textures/Background/spacetiles_std7");
            tex_std_tile9 = Content.Load<Texture2D>(@"Textures/Background/spacetiles_std9");

            tex_special_tile1 = Content.Load<Texture2D>(@"Textures/Background/spacetiles1");
            tex_special_tile2 = Content.Load<Texture2D>(@"Textures/Background/spacetiles2");
            tex_special_tile3 = Content.Load<Texture2D>(@"Textures/Background/spacetiles3");
            tex_special_tile4 = Content.Load<Texture2D>(@"Textures/Background/spacetiles4");
            tex_special_tile5 = Content.Load<Texture2D>(@"Textures/Background/spacetiles5");

            //pijl links 
            for (int i = 2; i != 60; i += 2)
            {
                // Loads frames 2 to 58 in steps of 2; the loop ends when i reaches exactly 60.
                // Numbers below 10 get three zeros and the rest get two, so i=4 loads
                // pfeil_links0004 and i=12 loads pfeil_links0012. Each pass overwrites
                // tex_pfeil_l, so after the loop it holds frame 58.
                if (i < 10)
                {
                    tex_pfeil_l = Content.Load<Texture2D>(@"Textures/ButtonImages/Pfeil_links/pfeil_links000" + i);
                }
                else if (i < 100)
                {
                    tex_pfeil_l = Content.Load<Texture2D>(@"Textures/ButtonImages/Pfeil_links/pfeil_links00" + i);
                }
            }
            // Uses the same frame naming as the left arrow; tex_pfeil_r ends up holding frame 58.
            for (int i = 2; i != 60; i += 2)//pijl rechts
            {
                if (i < 10)
                {
                    tex_pfeil_r = Content.Load<Texture2D>(@"Textures/ButtonImages/Pfeil_rechts/pfeil_rechts000" + i);
                }
                else if (i < 100)
                {
                    tex_pfeil_r = Content.Load<Texture2D>(@"Textures/ButtonImages/Pfeil_rechts/pfeil_rechts00" + i);
                }
            }   
        }

        #endregion Load Textures

        #region UnloadContent

        /// <summary>
        /// UnloadContent will be called once per game and is the place to unload
        /// all content.
        /// </summary>
        protected override void UnloadContent()
        {
        }

        #endregion UnloadContent

        #region Update
        /// <summary>
        /// Allows the game to run logic such as updating the world,
        /// checking for collisions, gathering input, and playing audio.
        /// </summary>
        /// <param name="gameTime">Provides a snapshot of timing values.</param>
        protected override void Update(GameTime gameTime)
        {
            //update audio stuff
            if (FX)
            {
                audiEngine.Update();
            }
            // Wraps the intro logic and base.Update, so an exception thrown by any component
            // during its update lands in the catch below and returns play to the start screen.
            try
            {
            if (elapsedStart < 2)
            {
                // Adds each frame's elapsed time; at the 30 ms target step, about 67 updates of
                // 0.03 s pass before the total reaches 2.
                elapsedStart = elapsedStart + (float)gameTime.ElapsedGameTime.TotalSeconds;
            }
            else
            {
                // From here on this branch runs on every frame; clearing start stops Draw from
                // showing the logo.
                start = false;

                // Can be called every frame because packageLoaded, set on the next line, makes
                // later calls add nothing.
                LoadFirstPackageComponents();
                packageLoaded = true;

                //Reset Player and Upgrade-Trees on new Game
                if (newGame)
                {
                    // Runs on every frame while newGame stays true, so playe and UpgradeCounter
                    // keep being reset until some screen clears newGame.
                    playe = new Player();
                    UpgradeCounter = 1000;
                }
            }


            // Updates all registered components, including the screens once the intro has ended.
            base.Update(gameTime);

            }
            catch (Exception e)
            {
                e.ToString();

                // GameMode is checked first so netGame is only touched in multiplayer; the session
                // is disposed and set to null so nothing later reuses it.
                if (GameMode == ActionPart.GameType.MultiPlayer && netGame.session != null)
                {
                    netGame.session.Dispose();
                    netGame.session = null;
                }
                // Same reset as checkProfile: counters cleared, start screen requested and a new
                // game flagged.
                this.elapsedOnline = 0;
                this.wrongPackets = 0;
                GameStatesManager.ActState = GameStatesManager.GameStates.Startscreen;
                GameStatesManager.IsStateChanged = true;
                this.newGame = true;
                // Keeps gamer only if it is still the profile signed in at controllingPlayer;
                // otherwise the player has to be assigned again.
                if ((this.gamer == null) || (Gamer.SignedInGamers[this.controllingPlayer] != this.gamer))
                {
                    this.gamer = null;
                    this.assignedPlayer = false;
                }
            }
        }
        #endregion Update

        #region Çheck profile (if changed on console guide)

        /// <summary>
        /// Compares, by reference, the profile at controllingPlayer with the stored gamer. When
        /// they differ, it ends any multiplayer session and returns to the start screen as a new
        /// game. When both are null they count as equal, and nothing is reset.
        /// </summary>
        public void checkProfile()
        {
            if (Gamer.SignedInGamers[controllingPlayer] != gamer)
            {
                if (GameMode == ActionPart.GameType.MultiPlayer && netGame.session != null)
                {
                    netGame.session.Dispose();
                    netGame.session = null;
                }
                elapsedOnline = 0;
                wrongPackets = 0;
                GameStatesManager.ActState = GameStatesManager.GameStates.Startscreen;
                GameStatesManager.IsStateChanged = true;
                newGame = true;
                gamer = null;
                assignedPlayer = false;
            }
        }

        #endregion

        #region Load external components

        /// <summary>
        /// Adds the action and strategy screens; each call builds new instances and adds them
        /// alongside any earlier ones.
        /// </summary>
        public void LoadRestComponents()
        {
            action = new ActionPart(this);
            strategy = new StrategyPart(this);
            Components.Add(action);
            Components.Add(strategy);
        }

        /// <summary>
        /// Registers the nine first-package screens; packageLoaded limits this to one pass, even
        /// though Update calls it on every frame after the intro.
        /// </summary>
        public void LoadFirstPackageComponents()
        {
            if (!packageLoaded)
            {
                Components.Add(map);
                Components.Add(load);
                Components.Add(sscreen);
                Components.Add(opt);
                Components.Add(sum);
                Components.Add(startPos);
                Components.Add(live);
                Components.Add(credits);
                Components.Add(tutor);
            }
        }

        #endregion

        #region Storage

        /// <summary>
        /// Turns the asynchronous open into a blocking call: it waits on the handle until the
        /// container is ready, then closes the handle. Callers dispose the returned container when
        /// they are done.
        /// </summary>
        private static StorageContainer OpenContainer(
          StorageDevice storageDevice, string saveGameName)
        {
            IAsyncResult deviceResult = storageDevice.BeginOpenContainer(saveGameName, null, null);
            deviceResult.AsyncWaitHandle.WaitOne();
            StorageContainer container = storageDevice.EndOpenContainer(deviceResult);
            deviceResult.AsyncWaitHandle.Close();

            return container;
        }

        /// <summary>
        /// Opens the storage device selector unless the Guide is already visible; the chosen device
        /// arrives later in GetDevice through the callback. device is set to null first so an
        /// earlier device is not kept while the selector is open.
        /// </summary>
        public void ChooseStorage()
        {
            if (!Guide.IsVisible)
            {
                device = null;
                stateobj = "GetDevice for Player One";
                GameLoadRequested = true;
                StorageDevice.BeginShowSelector(new AsyncCallback(GetDevice), null);
            }
        }

        /// <summary>
        /// Callback for the selector. With no device chosen, play starts at level 1 with no
        /// assigned player. A connected device loads level, options and online stats in that order,
        /// and each load opens and disposes the container itself. A device that is not connected
        /// changes nothing, and GameLoadRequested stays true.
        /// </summary>
        void GetDevice(IAsyncResult result)
        {

            device = StorageDevice.EndShowSelector(result);
            if (device == null)
            {
                // the player did not select a device to save to. If we were going to
                // save to the device and they did not select a device we could
                // choose to re-prompt here.
                assignedPlayer = false;
                // Without a device no level can be read, so the load request is dropped and level
                // falls back to 1.
                GameLoadRequested = false;
                this.level = 1;
            }
            else
            {
                if (device.IsConnected)
                {
                    level = GameStart.DoLoadGame(device,this);
                    GameStart.DoLoadOptions(device, this);
                    GameStart.DoLoadOnline(device, this);
                }
            }
        }

        /// <summary>
        /// Writes lvl as XML to savegame.sav in the Dortenix container, reusing a stored file name
        /// when one matches.
        /// </summary>
        public static void DoSaveGame(StorageDevice device, int lvl)
        {
            SaveGameData data = new SaveGameData();
            data.Level = lvl;

            StorageContainer container = OpenContainer(device, "Dortenix");

            string filename;
            if (container.GetFileNames("savegame.sav").Count() > 0)
            {
                filename = container.GetFileNames("savegame.sav")[0];
            }
            else
            { filename = "savegame.sav"; }

            // FileMode.Create truncates an existing file, so a shorter new document leaves no
            // trailing bytes from the old one.
            Stream stream = container.OpenFile(filename, FileMode.Create, FileAccess.Write);
            XmlSerializer serializer = new XmlSerializer(typeof(SaveGameData));
            serializer.Serialize(stream, data);
            stream.Close();

            // Close the container
            container.Dispose();
        }

        /// <summary>
        /// Level is the single public field that XmlSerializer writes to and reads from
        /// savegame.sav.
        /// </summary>
        public struct SaveGameData
        {
            public int Level;
        }

        /// <summary>
        /// Save Options
        /// </summary>
        /// <param name="device"></param>
        /// <param name="sound"></param>
        /// <param name="control"></param>
        /// <param name="fx"></param>
        public static void DoSaveOptions(StorageDevice device, bool sound, ControlSchemeRotation control, bool fx,bool vibration)
        {
            // Packs the four settings into OptionsData, which is written as XML to options.sav in
            // the same container as the level.
            OptionsData data = new OptionsData();
            data.FX = fx;
            data.Sound = sound;
            data.Vibration = vibration;
            data.Control = control;

            StorageContainer container = OpenContainer(device, "Dortenix");

            string filename;
            if (container.GetFileNames("options.sav").Count() > 0)
            {
                filename = container.GetFileNames("options.sav")[0];
            }
            else
            { filename = "options.sav"; }

            Stream stream = container.OpenFile(filename, FileMode.Create, FileAccess.Write);
            XmlSerializer serializer = new XmlSerializer(typeof(OptionsData));
            serializer.Serialize(stream, data);
            stream.Close();

            // Close the container
            container.Dispose();
        }

        /// <summary>
        /// Field names become the XML element names, so if a field is renamed, older options.sav
        /// files read it back as its default value.
        /// </summary>
        public struct OptionsData
        {
            public bool Sound;
            public bool FX;
            public ControlSchemeRotation Control;
            public bool Vibration;
        }

        /// <summary>
        /// Save Online Stats
        /// </summary>
        /// <param name="device"></param>
        /// <param name="matches"></param>
        /// <param name="win"></param>
        /// <param name="loose"></param>
        public static void DoSaveOnline(StorageDevice device, int matches, int win, int loose, int draw)
        {
            // Same write pattern as DoSaveOptions, applied to the online match counts.
            OnlineData data = new OnlineData();
            data.matches = matches;
            data.win = win;
            data.loose = loose;
            data.draw = draw;

            StorageContainer container = OpenContainer(device, "Dortenix");

            string filename;
            if (container.GetFileNames("online.sav").Count() > 0)
            {
                filename = container.GetFileNames("online.sav")[0];
            }
            else
            { filename = "online.sav"; }

            Stream stream = container.OpenFile(filename, FileMode.Create, FileAccess.Write);
            XmlSerializer serializer = new XmlSerializer(typeof(OnlineData));
            serializer.Serialize(stream, data);
            stream.Close();

            // Close the container
            container.Dispose();
        }

        public struct OnlineData
        {
            public int matches;
            public int win;
            public int loose;
            public int draw;
        }

        /// <summary>
        /// Load Level
        /// </summary>
        /// <param name="device"></param>
        /// <param name="gs"></param>
        /// <returns></returns>
        private static int DoLoadGame(StorageDevice device,GameStart gs)
        {
            // Opens the shared container. Both paths dispose it: DoCreate does so when the file is
            // missing, and the code below does so otherwise.
            StorageContainer container = OpenContainer(device, "Dortenix");

            // Check to see whether the save exists.
            if (container.GetFileNames("savegame.sav").Count() == 0)
            {
                // DoCreate writes level 1, sets gs.level to 1 and disposes the container, so the
                // return below yields 1.
                GameStart.DoCreate(container, gs);
                return gs.level;
            }
            {

                // Open the file.
                string filename = container.GetFileNames("savegame.sav")[0];
                // Reached only when savegame.sav exists, since the branch above returns;
                // OpenOrCreate with read access opens the existing file.
                Stream stream = container.OpenFile(filename, FileMode.OpenOrCreate, FileAccess.Read);

                // Read the data from the file.
                XmlSerializer serializer = new XmlSerializer(typeof(SaveGameData));
                // The file holds a SaveGameData written by DoSaveGame or DoCreate; malformed XML
                // makes Deserialize throw.
                SaveGameData data = (SaveGameData)serializer.Deserialize(stream);
                stream.Close();

                int Level = data.Level;

                //close files
                container.Dispose();

                return Level;
            }
        }

        /// <summary>
        /// load online stats
        /// </summary>
        /// <param name="device"></param>
        /// <param name="gs"></param>
        private static void DoLoadOnline(StorageDevice device, GameStart gs)
        {
            // If online.sav is missing, DoCreateOnline writes zeros and sets the four counters on
            // gs; otherwise the stored counts replace them.
            StorageContainer container = OpenContainer(device, "Dortenix");

            // Check to see whether the save exists.
            if (container.GetFileNames("online.sav").Count() == 0)
            {
                GameStart.DoCreateOnline(container, gs);
            }
            else
            {

                // Open the file.
                string filename = container.GetFileNames("online.sav")[0];
                Stream stream = container.OpenFile(filename, FileMode.OpenOrCreate, FileAccess.Read);

                // Read the data from the file.
                XmlSerializer serializer = new XmlSerializer(typeof(OnlineData));
                OnlineData data = (OnlineData)serializer.Deserialize(stream);
                stream.Close();

                int matches = data.matches;
                int win = data.win;
                int loose = data.loose;
                int draw = data.draw;

                //close files
                container.Dispose();

                gs.matches = matches;
                gs.win = win;
                gs.lose = loose;
                gs.draw = draw;
                
            }
        }

        /// <summary>
        /// load Options
        /// </summary>
        /// <param name="device"></param>
        /// <param name="gs"></param>
        private static void DoLoadOptions(StorageDevice device, GameStart gs)
        {
            // Same shape as DoLoadOnline: a missing options.sav gets defaults written and applied,
            // while an existing one overwrites FX, SoundOnOff, vibration and controlSchemeRotate.
            StorageContainer container = OpenContainer(device, "Dortenix");

            // Check to see whether the save exists.
            if (container.GetFileNames("options.sav").Count() == 0)
            {
                GameStart.DoCreateOptions(container, gs);
            }
            else
            {

                // Open the file.
                string filename = container.GetFileNames("options.sav")[0];
                Stream stream = container.OpenFile(filename, FileMode.OpenOrCreate, FileAccess.Read);

                // Read the data from the file.
                XmlSerializer serializer = new XmlSerializer(typeof(OptionsData));
                OptionsData data = (OptionsData)serializer.Deserialize(stream);
                stream.Close();

                bool fx = data.FX;
                bool sound = data.Sound;
                ControlSchemeRotation control = data.Control;
                bool vibration = data.Vibration;

                //close files
                container.Dispose();

                gs.FX = fx;
                gs.SoundOnOff = sound;
                gs.vibration = vibration;
                gs.controlSchemeRotate = control;
                
            }
        }


        /// <summary>
        /// create new Option save game
        /// </summary>
        /// <param name="container"></param>
        /// <param name="gs"></param>
        private static void DoCreateOptions(StorageContainer container, GameStart gs)
        {
            // Defaults are horizontal controls with FX, sound and vibration on. They are applied
            // to gs before the file is written, so the game already uses them if writing throws.
            string filename = "options.sav";

            //set default options
            OptionsData data = new OptionsData();
            data.Control = ControlSchemeRotation.horizontal;
            data.FX = true;
            data.Sound = true;
            data.Vibration = true;
            gs.FX = data.FX;
            gs.SoundOnOff = data.Sound;
            gs.vibration = data.Vibration;
            gs.controlSchemeRotate = data.Control;

            // Open the file, creating it if necessary
            Stream stream = container.OpenFile(filename, FileMode.Create);

            // Convert the object to XML data and put it in the stream
            XmlSerializer serializer = new XmlSerializer(typeof(OptionsData));
            serializer.Serialize(stream, data);

            // Close the file
            stream.Close();

            // Close the container
            container.Dispose();
        }

        /// <summary>
        /// create new Online save game
        /// </summary>
        /// <param name="container"></param>
        /// <param name="gs"></param>
        private static void DoCreateOnline(StorageContainer container, GameStart gs)
        {
            // Unlike DoCreateOptions, this opens with OpenOrCreate; its only caller runs it when
            // online.sav is absent, so the file starts empty either way.
            string filename = "online.sav";

            //set default data: 0!!!
            OnlineData data = new OnlineData();
            data.matches = 0;
            data.win = 0;
            data.loose = 0;
            data.draw = 0;
            

            // Open the file, creating it if necessary
            Stream stream = container.OpenFile(filename, FileMode.OpenOrCreate);

            // Convert the object to XML data and put it in the stream
            XmlSerializer serializer = new XmlSerializer(typeof(OnlineData));
            serializer.Serialize(stream, data);

            // Close the file
            stream.Close();

            // Counters on gs are set to 0 only after the file has been written.
            gs.matches = 0;
            gs.win = 0;
            gs.lose = 0;
            gs.draw = 0;

            // Close the container
            container.Dispose();
        }

        /// <summary>
        /// create new game
        /// </summary>
        /// <param name="container"></param>
        /// <param name="gs"></param>
        private static void DoCreate(StorageContainer container, GameStart gs)
        {
            // Called by DoLoadGame when no savegame.sav exists; it writes and sets level 1, the
            // same level GetDevice uses when no device is chosen.
            string filename = "savegame.sav";

            // Create the data to save. Set default values.
            SaveGameData data = new SaveGameData();
            data.Level = 1;
            gs.level = 1;

            // Open the file, creating it if necessary
            Stream stream = container.OpenFile(filename, FileMode.OpenOrCreate);

            // Convert the object to XML data and put it in the stream
            XmlSerializer serializer = new XmlSerializer(typeof(SaveGameData));
            serializer.Serialize(stream, data);

            // Close the file
            stream.Close();

            // Close the container
            container.Dispose();
        }

        #endregion storage

        #region Draw

        /// <summary>
        /// This is called when the game should draw itself.
        /// </summary>
        /// <param name="gameTime">Provides a snapshot of timing values.</param>
        protected override void Draw(GameTime gameTime)
        {
            //Display Startlogo
            if (start == true)
            {
                // Logo screen shown while start is true. The texture is drawn at half scale, so
                // subtracting a quarter of its size from the viewport centre centres it. For
                // example, an 800x400 logo on 1280x720 lands at (440, 260) and covers 400x200.
                GraphicsDevice.Clear(Color.WhiteSmoke);
                spriteBatch.Begin();
                spriteBatch.Draw(tex_logo, new Vector2(graphics.GraphicsDevice.Viewport.Width / 2 - tex_logo.Width / 4, graphics.GraphicsDevice.Viewport.Height / 2 - tex_logo.Height / 4), null, Color.WhiteSmoke, 0f, new Vector2(0, 0), 0.5f, SpriteEffects.None, 0);
                spriteBatch.End();
                graphics.ApplyChanges();
            }

            // Draws the registered components; during the intro the screens are not registered
            // yet, so none of them draw over the logo.
            base.Draw(gameTime);
        }

        #endregion Draw

    }

    
}
