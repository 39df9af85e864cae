/*
 * Runs the online lobby screen: while the global state is OnlineMenu, Update reads the controlling
 * gamepad and Draw renders the matching view, and both do nothing in any other state. On each
 * entry into that state, Initialize resets every menu flag and creates a fresh Networking object.
 * Before a session exists, the pad moves through a four-entry menu that creates a session,
 * searches for one, cycles a skill filter or toggles a private slot. Once sessionStarted is set,
 * each frame sends this player's ready flag, pumps the network and reads the other player's flag,
 * and when both flags are true the state switches to ChooseMap. A decorative sprite crosses the
 * screen behind the menu, and fields such as elapsedTime, searching and drawNoSessionFound carry
 * timing and status from Update to Draw.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework; //GameTime and so on!!
using Microsoft.Xna.Framework.Graphics; //SpriteBatch and so on!!!
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Net;
using Microsoft.Xna.Framework.GamerServices;

namespace VelvoTix
{
    /// <summary>
    /// Game component that keeps all lobby state in fields; gs is the shared GameStart object
    /// through which it reaches textures, the font, sound, profile stats and the Networking
    /// instance netGame.
    /// </summary>
    class Multiplayer : DrawableGameComponent
    {
        /// <summary>
        /// Entries of the pre-session menu, in the order Down steps through them; Up walks them in
        /// reverse, and both directions wrap around.
        /// </summary>
        private enum MultiplayerMenu
        {
            JoinGame = 0,
            CreateGame,
            Skill,
            Private
        }

        /// <summary>
        /// The skill filter is cast to int when passed to CreateNetGame and FindSession, so All
        /// goes out as 0, Beginner as 1, Intermediate as 2 and Pro as 3; A on the Skill entry steps
        /// through them in this order and wraps.
        /// </summary>
        private enum OnlineFilter
        {
            All = 0,
            Beginner,
            Intermediate,
            Pro
        }

        private SpriteBatch spriteBatch = null;
        private UIHelper drawStr;
        private GameStart gs;
        private MultiplayerMenu menu;
        private OnlineFilter filter;
        /// <summary>
        /// Seconds since the last accepted button action. Every input check requires more than 0.2
        /// and resets it to 0, so a held button repeats about every 0.2 s instead of every frame.
        /// </summary>
        private float elapsedTime;
        /// <summary>
        /// Countdown in seconds before the next decorative sprite launches; it only runs while no
        /// sprite is flying, and because Initialize leaves it at 0 the first sprite launches on the
        /// first Update.
        /// </summary>
        private float elapsedFlyingShip;
        /// <summary>
        /// Seconds the "No session found" box has been shown; Draw adds to it and resets it once it
        /// passes 2.
        /// </summary>
        private float elapsedDrawNoSession;
        private Texture2D sprite;
        /// <summary>
        /// Top-left position of the decorative sprite; X advances 8 pixels per Update and Y is
        /// picked by getValY at each launch.
        /// </summary>
        private Vector2 ship;
        /// <summary>
        /// False while the pre-session menu is active; set true after creating a session or after a
        /// search that found one, which switches both Update and Draw to the lobby branch.
        /// </summary>
        private bool sessionStarted;
        /// <summary>
        /// Draw scale for the decorative sprite, written by ChooseEnemy together with the texture
        /// choice.
        /// </summary>
        private float scale;
        private bool drawNoSessionFound;
        private bool drawOpponentReady;
        /// <summary>
        /// Passed to CreateNetGame; A on the Private entry toggles it.
        /// </summary>
        private bool privateSlot;
        private bool isFlying;
        private bool isReady;
        private Texture2D tex_pl1_lobby, tex_pl2_lobby;
        private Texture2D tex_buttonX;
        private Texture2D tex_buttonY;

        /// <summary>
        /// Back layer, drawn first; scrollForward is drawn over it, and Update passes it 2f where
        /// this layer gets 1f.
        /// </summary>
        private Scrolling scroll;
        private Scrolling scrollForward;
        /// <summary>
        /// True while the stats overlay is open; it blocks all menu input except B, which closes
        /// it.
        /// </summary>
        private bool drawStats;
        /// <summary>
        /// Set by the first A press on Join Game so that the search itself runs on a later Update,
        /// after Draw has had frames to show the SEARCHING box.
        /// </summary>
        private bool showSearch;
        /// <summary>
        /// The other player's ready flag, as last received in ReadNetworkData.
        /// </summary>
        private bool opponentReady;
        /// <summary>
        /// This player's ready flag, sent on every lobby frame by WriteNetworkData.
        /// </summary>
        private bool iamReady;
        /// <summary>
        /// Makes Draw show the SEARCHING box; it stays true from the first A press on Join Game
        /// until the search returns.
        /// </summary>
        private bool searching;

        /// <summary>
        /// Keeps only the GameStart reference; all other setup happens in Initialize.
        /// </summary>
        public Multiplayer(GameStart game)
            : base(game)
        {
            gs = game;
        }

        /// <summary>
        /// Resets the screen to its entry state. Update and Draw call it again whenever the state
        /// flag reports a change into OnlineMenu, so each visit starts with Join Game selected, no
        /// filter, no private slot and no session view.
        /// </summary>
        public override void Initialize()
        {
            menu = MultiplayerMenu.JoinGame;
            isFlying = false;
            privateSlot = false;
            filter = OnlineFilter.All;
            gs.netGame = null;
            sessionStarted = false;
            // Each call installs a new Networking object, so the handlers below are attached to
            // this new instance only.
            gs.netGame = new Networking();
            elapsedTime = 0;
            elapsedFlyingShip = 0;
            elapsedDrawNoSession = 0;
            ship = new Vector2(0, 0);
            scale = 1f;
            isReady = false;
            drawNoSessionFound = false;
            drawOpponentReady = false;
            showSearch = false;
            opponentReady = false;
            iamReady = false;
            searching = false;
            drawStats = false;
            // Tags outgoing lobby packets; ReadNetworkData compares against the same value and
            // accepts only packets of this type.
            gs.packT = GameStart.packetType.Multiplayer;

            gs.netGame.SessionEnded +=
                    new EventHandler<NetworkSessionEndedEventArgs>(netGame_SessionEnded);
            gs.netGame.GamerJoined += 
                    new EventHandler<GamerJoinedEventArgs>(netGame_GamerJoined);

            base.Initialize();
        }

        /// <summary>
        /// Sends one packet from the first local gamer, reliably and in order. Update calls it on
        /// every lobby frame, so the current flag is repeated each frame rather than sent only when
        /// it changes. It needs a non-null session with at least one local gamer.
        /// </summary>
        void WriteNetworkData()
        {
            // The layout must match ReadNetworkData: the packet type as an int first, then the
            // ready bool.
            gs.netGame.packetWriter.Write((int)gs.packT);
            gs.netGame.packetWriter.Write(iamReady);

            gs.netGame.session.LocalGamers[0].SendData(
                                         gs.netGame.packetWriter,
                                         SendDataOptions.ReliableInOrder);
        }

        /// <summary>
        /// Drains every queued packet for each local gamer. A packet is used only if it came from a
        /// remote gamer and starts with the matching packet type; its bool then becomes
        /// opponentReady. Any exception while receiving or reading a packet is swallowed, and the
        /// while loop checks IsDataAvailable again.
        /// </summary>
        void ReadNetworkData()
        {
            foreach (LocalNetworkGamer gamer in gs.netGame.session.LocalGamers)
            {
                while (gamer.IsDataAvailable)
                {
                    try
                    {
                        NetworkGamer sender;
                        gamer.ReceiveData(gs.netGame.packetReader, out sender);

                        // Skipping packets from local senders keeps this player's own flag from
                        // being read back as the opponent's.
                        if (sender.IsLocal)
                        {
                            continue;
                        }

                        // For a packet of another type the bool is left unread; the next
                        // ReceiveData refills the reader, so nothing carries over.
                        if (gs.netGame.packetReader.ReadInt32() == (int)gs.packT)
                        {
                            opponentReady = gs.netGame.packetReader.ReadBoolean();
                        }
                    }
                    catch { }
                }
            }
        }

        /// <summary>
        /// Draws a centered strategy_bl panel, the message centered on screen in cornflower blue at
        /// 1.5 scale, and a green border 2 pixels outside the panel. Draw calls it between
        /// spriteBatch.Begin and End, which it relies on.
        /// </summary>
        private void DrawMessage(string mess)
        {
            spriteBatch.Draw(gs.strategy_bl, new Vector2(
                    GraphicsDevice.Viewport.Width / 2 - gs.strategy_bl.Width / 2,
                    GraphicsDevice.Viewport.Height / 2 - gs.strategy_bl.Height / 2), Color.White);

            drawStr.CenterTextComplete(mess);
            spriteBatch.DrawString(gs.font, drawStr.text, drawStr.posText,
                    Color.CornflowerBlue, 0, drawStr.originText, 1.5f, SpriteEffects.None, 0);

            drawStr.DrawBorderForRectangle(spriteBatch, new Vector2(
                GraphicsDevice.Viewport.Width / 2 - gs.strategy_bl.Width / 2 - 2,
                GraphicsDevice.Viewport.Height / 2 - gs.strategy_bl.Height / 2 - 2),
                gs.strategy_bl.Width - 1, gs.strategy_bl.Height, gs.tex_green_hor, gs.tex_green_vert);
        }

        /// <summary>
        /// Picks one of four textures for the decorative flyover and sets scale to match: 1 for the
        /// alien and pirate textures, 0.1 for the two player textures. Because scale is written as
        /// a side effect, the texture and scale always change together.
        /// </summary>
        private Texture2D ChooseEnemy()
        {
            // The upper bound of Next is exclusive, so num is 1 to 4 and one branch always sets
            // enemy.
            int num = GameStart.random.Next(1, 5);
            Texture2D enemy = null;
            if (num == 1)
            {
                enemy = gs.tex_alien;
                scale = 1f;
            }
            else if (num == 2)
            {
                enemy = gs.tex_player;
                scale = 0.1f;
            }
            else if (num == 3)
            {
                enemy = gs.tex_player2;
                scale = 0.1f;
            }
            else if (num == 4)
            {
                enemy = gs.tex_pirate;
                scale = 1f;
            }

            return enemy;
        }

        /// <summary>
        /// Returns a random row for the flyover: Next(1, 6) yields 1 to 5, which map to 250, 300,
        /// 350, 400 or 450, so the 0 default is never returned.
        /// </summary>
        private float getValY()
        {
            int valY = GameStart.random.Next(1, 6);
            float y = 0;
            switch (valY)
            {
                case 1:
                    y = 250f;
                    break;
                case 2:
                    y = 300f;
                    break;
                case 3:
                    y = 350f;
                    break;
                case 4:
                    y = 400f;
                    break;
                case 5:
                    y = 450f;
                    break;
            }
            return y;
        }

        void netGame_GamerJoined(object sender, GamerJoinedEventArgs e)
        {
            
        }

        void netGame_SessionEnded(object sender, NetworkSessionEndedEventArgs e)
        {
            
        }

        /// <summary>
        /// Loads the two lobby player panels and the X and Y button images; the A and B images and
        /// all other textures come from gs.
        /// </summary>
        protected override void LoadContent()
        {
            spriteBatch = new SpriteBatch(Game.GraphicsDevice);

            tex_pl1_lobby = Game.Content.Load<Texture2D>("Textures/Player/player1_lobby2");
            tex_pl2_lobby = Game.Content.Load<Texture2D>("Textures/Player/player2_lobby2");
            tex_buttonX = Game.Content.Load<Texture2D>("Textures/ButtonImages/ButtonX_retro");
            tex_buttonY = Game.Content.Load<Texture2D>("Textures/ButtonImages/ButtonY_retro");

            base.LoadContent();
        }

        /// <summary>
        /// Handles one frame while the state is OnlineMenu. It rebuilds and resets on entry, moves
        /// the decorative sprite, runs either the pre-session menu or the lobby, and finally
        /// advances both scrolling layers.
        /// </summary>
        public override void Update(GameTime gameTime)
        {
            if (GameStatesManager.ActState == GameStatesManager.GameStates.OnlineMenu)
            {
                // elapsedTime grows every frame but is reset only by an accepted action, so it
                // measures the time since the last one.
                elapsedTime += (float)gameTime.ElapsedGameTime.TotalSeconds;
                // On entry the scroll layers and the text helper are rebuilt for the current
                // viewport size and Initialize resets all fields; clearing the flag afterwards
                // makes this happen once per entry.
                if (GameStatesManager.IsStateChanged)
                {
                    this.scroll = new Scrolling(new List<Texture2D>()
                        { gs.backgrd1, gs.backgrd1, gs.backgrd1, gs.backgrd1, 
                            gs.backgrd1, gs.backgrd1, gs.backgrd1, gs.backgrd1
                        });
                    this.scrollForward = new Scrolling(new List<Texture2D>()
                        { gs.tex_std_tile7, gs.tex_std_tile9, gs.tex_std_tile7, gs.tex_special_tile3,
                            gs.tex_std_tile7, gs.tex_special_tile2, gs.tex_std_tile9, gs.tex_std_tile7
                        });
                    this.drawStr = new UIHelper(gs.font, GraphicsDevice.Viewport.Width, GraphicsDevice.Viewport.Height);
                    this.Initialize();
                    GameStatesManager.IsStateChanged = false;
                }

                gs.checkProfile();

                // The launch countdown runs only between flights.
                if (!isFlying)
                {
                   elapsedFlyingShip -= (float)gameTime.ElapsedGameTime.TotalSeconds;
                }

                // When the countdown reaches zero, a new texture, scale and row are picked. With
                // elapsedFlyingShip at 0 after Initialize, the first Update subtracts a positive
                // frame time and launches at once.
                if (elapsedFlyingShip <= 0f && !isFlying)
                {                    
                    sprite = ChooseEnemy();
                    ship.Y = getValY();
                    isFlying = true;
                }

                //Flug
                if (isFlying)
                {
                    // The sprite moves 8 pixels per Update until its left edge reaches the
                    // viewport width. At 1280 pixels wide that is 160 updates, about 2.7 s at 60
                    // updates per second, followed by a 1.0 s pause with X back at 0.
                    if (ship.X < this.GraphicsDevice.Viewport.Width)
                    {
                        ship.X += 8f;
                    }
                    else
                    {
                        elapsedFlyingShip = 1.0f;
                        isFlying = false;
                        ship.X = 0;
                    }
                }                             

                // Pre-session menu. All checks below run in turn within one frame, but each
                // accepted action resets elapsedTime, so any later check in the same frame fails
                // its 0.2 test and only one action happens per frame.
                if (sessionStarted == false)
                {                
                    // Presence is set to AtMenu on every pre-session frame and switched to AtEvent
                    // when a session is created.
                    gs.gamer.Presence.PresenceMode = GamerPresenceMode.AtMenu;

                    if (drawStats == true)
                    {
                        if (GamePad.GetState(gs.controllingPlayer).Buttons.B == ButtonState.Pressed
                            && (elapsedTime > 0.2f))
                        {
                            drawStats = false;
                            elapsedTime = 0f;
                        }
                    }

                    else
                    {
                        // A downward stick gives a negative Y in XNA, so the D-pad and the stick
                        // both step the menu down; the Up check below uses the positive side.
                        if ((GamePad.GetState(gs.controllingPlayer).DPad.Down == ButtonState.Pressed) || (GamePad.GetState(gs.controllingPlayer).ThumbSticks.Left.Y < 0))
                        {
                            if (elapsedTime > 0.2f)
                            {
                                if (menu == MultiplayerMenu.JoinGame)
                                {
                                    menu = MultiplayerMenu.CreateGame;
                                }
                                else if (menu == MultiplayerMenu.CreateGame)
                                {
                                    menu = MultiplayerMenu.Skill;
                                }
                                else if (menu == MultiplayerMenu.Skill)
                                {
                                    menu = MultiplayerMenu.Private;
                                }
                                else if (menu == MultiplayerMenu.Private)
                                {
                                    menu = MultiplayerMenu.JoinGame;
                                }

                                elapsedTime = 0f;
                                if (gs.FX)
                                    gs.sBank.PlayCue("cursor");
                            }
                        }

                        // X opens the stats overlay; from the next frame on, the branch above
                        // takes over all input.
                        if (GamePad.GetState(gs.controllingPlayer).Buttons.X == ButtonState.Pressed
                            && (elapsedTime > 0.2f))
                        {
                            drawStats = true;
                            elapsedTime = 0f;
                        }

                        if ((GamePad.GetState(gs.controllingPlayer).Buttons.A == ButtonState.Pressed)
                            && menu == MultiplayerMenu.CreateGame
                            && (elapsedTime > 0.2f))
                        {
                            // Creates a session from the filter as an int and the private flag.
                            // sessionStarted switches to the lobby branch, whose input is handled
                            // only while netGame.session is not null.
                            gs.netGame.CreateNetGame((int)filter, privateSlot);
                            if (gs.FX)
                                gs.sBank.PlayCue("submit");
                            gs.gamer.Presence.PresenceMode = GamerPresenceMode.AtEvent;
                            elapsedTime = 0f;
                            sessionStarted = true;
                        }

                        // Join runs in two passes. The first A press sets searching and showSearch
                        // and resets the timer, so Draw shows the SEARCHING box. Once 0.2 s have
                        // passed, showSearch alone satisfies this test with no button held, and
                        // FindSession runs with the filter. A null session afterwards shows "No
                        // session found"; otherwise the lobby opens.
                        if ((GamePad.GetState(gs.controllingPlayer).Buttons.A == ButtonState.Pressed
                            || showSearch) && (menu == MultiplayerMenu.JoinGame)
                            && (elapsedTime > 0.2f))
                        {
                            searching = true;
                            if (showSearch)
                            {
                                gs.netGame.FindSession((int)filter);
                                showSearch = false;
                                if (gs.netGame.session == null)
                                {
                                    drawNoSessionFound = true;
                                    sessionStarted = false;
                                }
                                else
                                {
                                    if (gs.FX)
                                        gs.sBank.PlayCue("submit");
                                    sessionStarted = true;
                                }
                                // searching is cleared in the same Update as the search, so the
                                // box is gone on the next Draw.
                                searching = false;
                            }
                            else
                            {
                                showSearch = true;
                            }
                            elapsedTime = 0f;
                        }

                        if ((GamePad.GetState(gs.controllingPlayer).Buttons.A == ButtonState.Pressed)
                            && menu == MultiplayerMenu.Private
                            && (elapsedTime > 0.2f))
                        {
                            if (privateSlot)
                            {
                                privateSlot = false;
                            }
                            else
                            {
                                privateSlot = true;
                            }
                            elapsedTime = 0f;
                            if(gs.FX)
                                gs.sBank.PlayCue("cursor");
                        }

                        if ((GamePad.GetState(gs.controllingPlayer).Buttons.A == ButtonState.Pressed)
                            && menu == MultiplayerMenu.Skill
                            && (elapsedTime > 0.2f))
                        {
                            if (filter == OnlineFilter.All)
                            {
                                filter = OnlineFilter.Beginner;
                            }
                            else if (filter == OnlineFilter.Beginner)
                            {
                                filter = OnlineFilter.Intermediate;
                            }
                            else if (filter == OnlineFilter.Intermediate)
                            {
                                filter = OnlineFilter.Pro;
                            }
                            else if (filter == OnlineFilter.Pro)
                            {
                                filter = OnlineFilter.All;
                            }
                            if (gs.FX)
                                gs.sBank.PlayCue("cursor");
                            elapsedTime = 0f;
                        }

                        if ((GamePad.GetState(gs.controllingPlayer).DPad.Up == ButtonState.Pressed)
                            || (GamePad.GetState(gs.controllingPlayer).ThumbSticks.Left.Y > 0))
                        {
                            if (elapsedTime > 0.2f)
                            {
                                if (menu == MultiplayerMenu.JoinGame)
                                {
                                    menu = MultiplayerMenu.Private;
                                }
                                else if (menu == MultiplayerMenu.CreateGame)
                                {
                                    menu = MultiplayerMenu.JoinGame;
                                }
                                else if (menu == MultiplayerMenu.Skill)
                                {
                                    menu = MultiplayerMenu.CreateGame;
                                }
                                else if (menu == MultiplayerMenu.Private)
                                {
                                    menu = MultiplayerMenu.Skill;
                                }
                                elapsedTime = 0f;

                                if (gs.FX)
                                    gs.sBank.PlayCue("cursor");
                            }
                        }
                        // B with no overlay open leaves for the start screen and raises
                        // IsStateChanged, the same flag this class checks on entry.
                        if ((GamePad.GetState(gs.controllingPlayer).Buttons.B == ButtonState.Pressed)
                            && (elapsedTime > 0.2f))
                        {
                            GameStatesManager.ActState = GameStatesManager.GameStates.Startscreen;
                            GameStatesManager.IsStateChanged = true;
                            elapsedTime = 0f;
                        }
                    }
                }
                // start session;
                else 
                {                    
                    // Lobby handling needs a live session; while sessionStarted is set and session
                    // is null, none of this branch runs.
                    if (gs.netGame.session != null)
                    {
                        // Y and the unready B form an if/else-if, so a single frame acts on only
                        // one of them.
                        if ((GamePad.GetState(gs.controllingPlayer).Buttons.Y == ButtonState.Pressed) &&
                            (elapsedTime > 0.2f))
                        {
                            Guide.ShowFriends(gs.controllingPlayer);
                            elapsedTime = 0f;
                        }
                        else if ((GamePad.GetState(gs.controllingPlayer).Buttons.B == ButtonState.Pressed)
                            && (elapsedTime > 0.2f) && iamReady == true)
                        {
                            // B while ready clears the ready flag on the session gamer and in
                            // iamReady. Because elapsedTime is reset here, the leave check below
                            // cannot fire on the same frame, so leaving takes another B at least
                            // 0.2 s later.
                            gs.netGame.session.LocalGamers[0].IsReady = false;
                            iamReady = false;
                            elapsedTime = 0f;
                        }
                            
                        // Send, pump, then read: the flag sent reflects input handled above, and
                        // opponentReady reflects whatever has been received by the time of the
                        // read.
                        WriteNetworkData();

                        gs.netGame.UpdateNetwork();

                        ReadNetworkData();

                        // Both flags true moves to map selection. The check sees iamReady from
                        // before this frame's A handling below, so a ready press takes effect on
                        // the following frame.
                        if (opponentReady == true && iamReady == true)
                        {
                            GameStatesManager.ActState = GameStatesManager.GameStates.ChooseMap;
                            GameStatesManager.IsStateChanged = true;
                        }

                        // Ready is accepted only with exactly two gamers in the session; with one
                        // gamer, A does nothing here.
                        if (GamePad.GetState(gs.controllingPlayer).Buttons.A == ButtonState.Pressed
                            && gs.netGame.session.AllGamers.Count == 2
                            && elapsedTime > 0.2f)
                        {
                            if (gs.FX)
                                gs.sBank.PlayCue("submit");
                            iamReady = true;
                            elapsedTime = 0f;
                        }
                        if ((GamePad.GetState(gs.controllingPlayer).Buttons.B == ButtonState.Pressed) && (isReady == false)
                            && (elapsedTime > 0.2f))
                        {
                            // Leaving disposes the session and clears the reference before
                            // sessionStarted drops, which returns Update and Draw to the
                            // pre-session menu; the netGame object itself is kept.
                            gs.netGame.session.Dispose();
                            gs.netGame.session = null;
                            sessionStarted = false;
                            elapsedTime = 0f;
                        }
                    }
                }
                // Both layers advance on every frame of this state, in the menu and the lobby
                // alike.
                scroll.Update(gameTime, 1f, 0f);
                scrollForward.Update(gameTime, 2f, 0f);
                base.Update(gameTime);
            }
        }

        /// <summary>
        /// Renders in this order: background layers, top and bottom bars, title, decorative sprite,
        /// pre-session menu, button hints, "No session found" box, lobby panels, stats overlay, and
        /// finally the SEARCHING box. With Deferred sorting sprites appear in call order, so later
        /// items cover earlier ones and the layerDepth arguments do not change the stacking.
        /// </summary>
        public override void Draw(GameTime gameTime)
        {
            if (GameStatesManager.ActState == GameStatesManager.GameStates.OnlineMenu)
            {
                // If the entry flag is still set when Draw runs, meaning Update has not cleared it
                // yet, Draw rebuilds the layers itself with a different front tile list and
                // reinitializes. It leaves the flag for Update to clear.
                if (GameStatesManager.IsStateChanged)
                {
                    this.scroll = new Scrolling(new List<Texture2D>()
                        { gs.backgrd1, gs.backgrd1, gs.backgrd1, gs.backgrd1, 
                            gs.backgrd1, gs.backgrd1, gs.backgrd1, gs.backgrd1 
                        });
                    this.scrollForward = new Scrolling(new List<Texture2D>()
                        {gs.tex_std_tile2, gs.tex_std_tile3, gs.tex_std_tile5, gs.tex_std_tile2, 
                            gs.tex_std_tile2, gs.tex_std_tile5, gs.tex_std_tile3, gs.tex_std_tile2 
                        });
                    this.drawStr = new UIHelper(gs.font, GraphicsDevice.Viewport.Width, GraphicsDevice.Viewport.Height);
                    this.Initialize();
                }
                GraphicsDevice.Clear(Color.Black);

                spriteBatch.Begin(SpriteSortMode.Deferred, BlendState.AlphaBlend);

                scroll.Draw(gameTime, spriteBatch);
                scrollForward.Draw(gameTime, spriteBatch);

                // Tiles the top bar at steps of one sixth of the width, and the loop includes x
                // equal to the width. At 1280 wide the step is 213, so tiles start at 0, 213, 426,
                // 639, 852, 1065 and 1278, seven in all.
                for (int x = 0; x <= this.GraphicsDevice.Viewport.Width; x += GraphicsDevice.Viewport.Width / 6)
                {
                    spriteBatch.Draw(gs.strategy_bl, new Vector2(x, 0), Color.White);
                }

                // The title is centered horizontally at one seventh of the screen height and drawn
                // at double scale.
                drawStr.CenterTextOnX("Multiplayer", GraphicsDevice.Viewport.Height / 7);
                spriteBatch.DrawString(gs.font, drawStr.text, drawStr.posText, Color.White,
                    0, drawStr.originText, 2, SpriteEffects.None, 0);


                for (int x = 0; x <= this.GraphicsDevice.Viewport.Width; x += GraphicsDevice.Viewport.Width / 6)
                {
                    spriteBatch.Draw(gs.strategy_bl, new Vector2(x, GraphicsDevice.Viewport.Height - gs.strategy_bl.Height), Color.White);
                }

                if (isFlying)
                {
                    spriteBatch.Draw(sprite, ship, null, Color.White, 0, new Vector2(0, 0), scale, SpriteEffects.None, 1);
                }

                // Menu rows sit at y 300, 350, 400 and 450; the selected row is drawn in
                // cornflower blue at 1.5 scale and the others in white at scale 1.
                if (sessionStarted == false)
                {
                    // Online session or Create Online session
                    if (menu == MultiplayerMenu.JoinGame)
                    {
                        drawStr.CenterTextOnX("Join Game", 300);
                        spriteBatch.DrawString(gs.font, drawStr.text, drawStr.posText, Color.CornflowerBlue,
                            0, drawStr.originText, 1.5f, SpriteEffects.None, 0f);
                    }
                    else
                    {
                        drawStr.CenterTextOnX("Join Game", 300);
                        spriteBatch.DrawString(gs.font, drawStr.text, drawStr.posText, Color.White,
                            0, drawStr.originText, 1f, SpriteEffects.None, 0f);
                    }
                    if (menu == MultiplayerMenu.CreateGame)
                    {
                        drawStr.CenterTextOnX("Create Game", 350);
                        spriteBatch.DrawString(gs.font, drawStr.text, drawStr.posText, Color.CornflowerBlue,
                            0, drawStr.originText, 1.5f, SpriteEffects.None, 0f);
                    }
                    else
                    {
                        drawStr.CenterTextOnX("Create Game", 350);
                        spriteBatch.DrawString(gs.font, drawStr.text, drawStr.posText, Color.White,
                            0, drawStr.originText, 1f, SpriteEffects.None, 0f);
                    }

                    // select online filter
                    if (filter == OnlineFilter.All)
                    {
                        // CenterTextOnX fills drawStr.text, posText and originText, which the
                        // DrawString below reads, while the color is chosen afterwards from the
                        // selection. All is labelled No, and Beginner is labelled Novice.
                        drawStr.CenterTextOnX("Filter : No", 400);
                    }
                    else if (filter == OnlineFilter.Beginner)
                    {
                        drawStr.CenterTextOnX("Filter : Novice", 400);
                    }
                    else if (filter == OnlineFilter.Intermediate)
                    {
                        drawStr.CenterTextOnX("Filter : Intermediate", 400);
                    }
                    else if (filter == OnlineFilter.Pro)
                    {
                        drawStr.CenterTextOnX("Filter : Pro", 400);
                    }
                    if (menu == MultiplayerMenu.Skill)
                    {
                        spriteBatch.DrawString(gs.font, drawStr.text, drawStr.posText, Color.CornflowerBlue,
                            0, drawStr.originText, 1.5f, SpriteEffects.None, 0f);
                    }
                    else
                    {
                        spriteBatch.DrawString(gs.font, drawStr.text, drawStr.posText, Color.White,
                            0, drawStr.originText, 1f, SpriteEffects.None, 0f);
                    }

                    if (privateSlot == true)
                    {
                        drawStr.CenterTextOnX("Private Slot : Yes", 450);
                    }
                    else
                    {
                        drawStr.CenterTextOnX("Private Slot : No", 450);
                    }

                    if (menu == MultiplayerMenu.Private)
                    {
                        spriteBatch.DrawString(gs.font, drawStr.text, drawStr.posText, Color.CornflowerBlue,
                            0, drawStr.originText, 1.5f, SpriteEffects.None, 0f);
                    }
                    else
                    {
                        spriteBatch.DrawString(gs.font, drawStr.text, drawStr.posText, Color.White,
                            0, drawStr.originText, 1f, SpriteEffects.None, 0f);
                    }

                }

                // Button hints on the bottom bar: A and B always, then X for stats before a
                // session or Y for invite inside one, each icon at half scale with its label 50
                // pixels to the right.
                spriteBatch.Draw(gs.tex_buttonA, new Vector2(50, GraphicsDevice.Viewport.Height - gs.strategy_bl.Height + 20),
                    null, Color.White, 0, new Vector2(0, 0), 0.5f, SpriteEffects.None, 0);
                spriteBatch.DrawString(gs.font, "Confirm", new Vector2(100,
                    GraphicsDevice.Viewport.Height - gs.strategy_bl.Height + 35), Color.White);

                spriteBatch.Draw(gs.tex_buttonB, new Vector2(250, GraphicsDevice.Viewport.Height - gs.strategy_bl.Height + 20),
                    null, Color.White, 0, new Vector2(0, 0), 0.5f, SpriteEffects.None, 0);
                spriteBatch.DrawString(gs.font, "Back", new Vector2(300,
                    GraphicsDevice.Viewport.Height - gs.strategy_bl.Height + 35), Color.White);

                if (sessionStarted == false)
                {
                    spriteBatch.Draw(tex_buttonX, new Vector2(400, GraphicsDevice.Viewport.Height - gs.strategy_bl.Height + 20),
                    null, Color.White, 0, new Vector2(0, 0), 0.5f, SpriteEffects.None, 0);
                    spriteBatch.DrawString(gs.font, "Stats", new Vector2(450,
                        GraphicsDevice.Viewport.Height - gs.strategy_bl.Height + 35), Color.White);
                }
                else
                {
                    spriteBatch.Draw(tex_buttonY, new Vector2(400, GraphicsDevice.Viewport.Height - gs.strategy_bl.Height + 20),
                    null, Color.White, 0, new Vector2(0, 0), 0.5f, SpriteEffects.None, 0);
                    spriteBatch.DrawString(gs.font, "Invite", new Vector2(450,
                        GraphicsDevice.Viewport.Height - gs.strategy_bl.Height + 35), Color.White);
                }

                // The "No session found" box stays up for just over 2 s of drawn time.
                // elapsedDrawNoSession grows on each Draw while the flag is set, and the first
                // Draw after it passes 2.0 clears both the flag and the timer.
                if (drawNoSessionFound == true && elapsedDrawNoSession <= 2.0)
                {
                    DrawMessage("No session found");
                   
                    elapsedDrawNoSession += (float)gameTime.ElapsedGameTime.TotalSeconds;
                }
                else if (elapsedDrawNoSession > 2.0)
                {
                    drawNoSessionFound = false;
                    elapsedDrawNoSession = 0f;
                }

                // Lobby view whenever a session exists: the host's gamertag goes above the left
                // panel, any other gamer's above the right one, and the right panel appears once
                // there is more than one gamer.
                if (gs.netGame.session != null)
                {
                    // The left panel's x is half the width minus 1.5 panel widths; with a width of
                    // 1280 and a 200-pixel panel, that gives 640 - 200 - 100 = 340, and the right
                    // panel then starts at 740.
                    spriteBatch.Draw(tex_pl1_lobby, new Vector2(GraphicsDevice.Viewport.Width / 2 - tex_pl1_lobby.Width -
                    tex_pl1_lobby.Width / 2, GraphicsDevice.Viewport.Height / 2 - tex_pl1_lobby.Height / 2), null,
                    Color.White, 0f, new Vector2(0, 0), 1.0f, SpriteEffects.None, 0);

                    foreach (NetworkGamer gamer in gs.netGame.session.AllGamers)
                    {
                        if (gamer.IsHost)
                        {
                            spriteBatch.DrawString(gs.font, gamer.Gamertag, new Vector2(
                            GraphicsDevice.Viewport.Width / 2 - tex_pl1_lobby.Width - tex_pl1_lobby.Width / 2,
                            GraphicsDevice.Viewport.Height / 2 - tex_pl1_lobby.Height / 2 - 30),
                            Color.White, 0, new Vector2(0, 0), 1.0f, SpriteEffects.None, 1.0f);
                        }
                        else
                        {
                            spriteBatch.DrawString(gs.font, gamer.Gamertag, new Vector2(
                            GraphicsDevice.Viewport.Width / 2 + tex_pl2_lobby.Width / 2,
                            GraphicsDevice.Viewport.Height / 2 - tex_pl1_lobby.Height / 2 - 30),
                            Color.White, 0, new Vector2(0, 0), 1.0f, SpriteEffects.None, 1.0f);
                        }
                    }

                    if (gs.netGame.session.AllGamers.Count > 1)
                    {
                        spriteBatch.Draw(tex_pl2_lobby, new Vector2(GraphicsDevice.Viewport.Width / 2 + tex_pl2_lobby.Width / 2,
                        GraphicsDevice.Viewport.Height / 2 - tex_pl2_lobby.Height / 2), null,
                        Color.White, 0f, new Vector2(0f, 0f), 1.0f, SpriteEffects.None, 0);

                        // READY labels follow each local gamer's side: a non-host sees its own
                        // flag on the right and the opponent's on the left, a host the reverse,
                        // matching where the host and guest gamertags are drawn.
                        foreach (NetworkGamer gamer in gs.netGame.session.LocalGamers)
                        {
                            if (gamer.IsHost == false)
                            {
                                if (iamReady == true)
                                {
                                    spriteBatch.DrawString(gs.font, "READY", new Vector2(
                                    GraphicsDevice.Viewport.Width / 2 + tex_pl2_lobby.Width / 2 + 12,
                                    GraphicsDevice.Viewport.Height / 2 - 30), Color.White, 0, new Vector2(0, 0), 2.5f, SpriteEffects.None, 1.0f);
                                }
                                if (opponentReady == true)
                                {
                                    spriteBatch.DrawString(gs.font, "READY", new Vector2(
                                    GraphicsDevice.Viewport.Width / 2 - tex_pl1_lobby.Width - tex_pl1_lobby.Width / 2 + 12,
                                    GraphicsDevice.Viewport.Height / 2 - 30), Color.White, 0, new Vector2(0, 0), 2.5f, SpriteEffects.None, 1.0f);
                                }
                            }
                            else
                            {
                                if (iamReady == true)
                                {
                                    spriteBatch.DrawString(gs.font, "READY", new Vector2(
                                    GraphicsDevice.Viewport.Width / 2 - tex_pl1_lobby.Width - tex_pl1_lobby.Width / 2 + 12,
                                    GraphicsDevice.Viewport.Height / 2 - 30), Color.White, 0, new Vector2(0, 0), 2.5f, SpriteEffects.None, 1.0f);
                                }
                                if (opponentReady == true)
                                {
                                    spriteBatch.DrawString(gs.font, "READY", new Vector2(
                                    GraphicsDevice.Viewport.Width / 2 + tex_pl2_lobby.Width / 2 + 12,
                                    GraphicsDevice.Viewport.Height / 2 - 30), Color.White, 0, new Vector2(0, 0), 2.5f, SpriteEffects.None, 1.0f);
                                }
                            }
                        }
                    }

                    // Shown in the lobby even before a second gamer joins, although A is accepted
                    // only with two.
                    drawStr.CenterTextOnX("Press A if Ready", GraphicsDevice.Viewport.Height / 2 + 150);
                    spriteBatch.DrawString(gs.font, drawStr.text, drawStr.posText,
                        Color.White, 0, drawStr.originText, 1f, SpriteEffects.None, 0);
                }

                if (drawStats == true)
                {
                    spriteBatch.Draw(gs.strategy_bl, new Vector2(
                        GraphicsDevice.Viewport.Width / 2 - gs.strategy_bl.Width / 2,
                        GraphicsDevice.Viewport.Height / 2 - gs.strategy_bl.Height / 2), Color.White);

                    drawStr.CenterTextOnX("Matches : " + gs.matches, gs.GraphicsDevice.Viewport.Height / 2 - 60);
                    spriteBatch.DrawString(gs.font, drawStr.text, drawStr.posText, Color.White,
                        0, drawStr.originText, 1f, SpriteEffects.None, 0);

                    drawStr.CenterTextOnX("Win : " + gs.win, gs.GraphicsDevice.Viewport.Height / 2 - 20);
                    spriteBatch.DrawString(gs.font, drawStr.text, drawStr.posText, Color.White,
                    0, drawStr.originText, 1f, SpriteEffects.None, 0);

                    drawStr.CenterTextOnX("Lose : " + gs.lose, gs.GraphicsDevice.Viewport.Height / 2 + 20);
                    spriteBatch.DrawString(gs.font, drawStr.text, drawStr.posText, Color.White,
                    0, drawStr.originText, 1f, SpriteEffects.None, 0);

                    drawStr.CenterTextOnX("Draw : " + gs.draw, gs.GraphicsDevice.Viewport.Height / 2 + 60);
                    spriteBatch.DrawString(gs.font, drawStr.text, drawStr.posText, Color.White,
                    0, drawStr.originText, 1f, SpriteEffects.None, 0);

                    drawStr.DrawBorderForRectangle(spriteBatch, new Vector2(
                    GraphicsDevice.Viewport.Width / 2 - gs.strategy_bl.Width / 2 - 2,
                    GraphicsDevice.Viewport.Height / 2 - gs.strategy_bl.Height / 2 - 2),
                    gs.strategy_bl.Width - 1, gs.strategy_bl.Height, gs.tex_green_hor, gs.tex_green_vert);

                }
                

                // Drawn last, so it covers the menu and any overlay while a search is pending.
                if (searching == true)
                {
                    DrawMessage("SEARCHING");
                }
                spriteBatch.End();

                base.Draw(gameTime);
            }
        }
    }
}
