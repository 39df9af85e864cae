/*
 * Shows the end-of-match screen and decides what comes after it. Update and Draw each run only
 * while GameStatesManager.ActState is Summary. Whichever of them first sees IsStateChanged calls
 * Initialize, restarts the start music, rebuilds the two scrolling layers and the text helper,
 * then clears the flag. Draw paints both completion rates as bar segments and the win, loss or
 * draw result; after two seconds it also draws a YES/NO box and sets retryStart, which Update
 * needs before it accepts A. In the single-player campaign, a won stage other than 8 continues
 * with Start, a loss or draw offers a retry, and a win on stage 8 plays a scrolling ending
 * instead. In multiplayer, Update sends its own ready and rematch flags every frame, reads the
 * peer's, and moves on once both sides are ready or the session is gone.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Media;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.GamerServices;


namespace VelvoTix
{
    class Summary: DrawableGameComponent
    {
        #region Deklaration
        /// <summary>
        /// Created in LoadContent; each Draw call opens and closes one batch with it.
        /// </summary>
        SpriteBatch spriteBatch;
        /// <summary>
        /// Rebuilt on every entry with the current viewport size. Each CenterTextOnX or
        /// CenterTextComplete call is followed by a DrawString that reads drawStr.text, posText and
        /// originText, so the two calls stay paired in that order.
        /// </summary>
        UIHelper drawStr; //Helper Klasse für Text
        /// <summary>
        /// Two background layers drawn behind everything else; both are rebuilt on entry and
        /// advanced by Update with different arguments.
        /// </summary>
        Scrolling scroll, scrollForward;


        /// <summary>
        /// The shared game object: textures, font, completion rates, campaign level, online
        /// statistics, save device and network session are all read and written through it.
        /// </summary>
        GameStart gs;

        /// <summary>
        /// elapsedTime gates the menus at 2 seconds and elapsedPress spaces cursor toggles at 0.2
        /// seconds. elapsedEnding counts the last 10 seconds of the ending, elapsedEndingScreen
        /// paces its scrolling in 0.1-second steps, and elapsedRotation delays the icon spin.
        /// </summary>
        float elapsedTime, elapsedPress, elapsedEnding, elapsedEndingScreen, elapsedRotation;
        /// <summary>
        /// True while YES is the highlighted entry; Draw colours the selected entry CornflowerBlue.
        /// </summary>
        bool retry; //Wiederholen des Auftrag
        /// <summary>
        /// Update ignores A, and in multiplayer skips its whole menu and network block, until Draw
        /// sets this after the box has appeared.
        /// </summary>
        bool retryStart; //Menü Initialisierung
        /// <summary>
        /// Rotation in radians for the result icon, advanced in Update; Initialize does not reset
        /// it.
        /// </summary>
        float rotate;
        /// <summary>
        /// Set when the CPU's completion rate is 0; Draw shows PERFECT only together with a win.
        /// </summary>
        bool perfectWin;

        /// <summary>
        /// Horizontal offset from the screen centre of the two competitor sprites in the ending;
        /// Draw lowers it by one each frame so they drift left.
        /// </summary>
        int xEnding;
        /// <summary>
        /// Y position of the first ending line; the other lines sit at fixed offsets below it, so
        /// decreasing it scrolls the whole text up.
        /// </summary>
        int yEnding;

        /// <summary>
        /// Set by every YES/NO toggle and cleared at the end of Update after the cursor cue, so one
        /// toggle gives one sound.
        /// </summary>
        bool makeMove; //Soundeffekte

        /// <summary>
        /// Guards the online statistics in Draw, which runs every frame, so a result is counted and
        /// saved once per visit; only Initialize clears it.
        /// </summary>
        bool statsSaved;

        /// <summary>
        /// opponentReady and rematchOpponent come from the peer; iamReady and rematchOwn are this
        /// instance's own choice.
        /// </summary>
        bool opponentReady, iamReady;
        /// <summary>
        /// rematchOwn copies retry only at the moment A is pressed; the screen moves to ChooseMap
        /// only when both sides are ready and both rematch flags are true.
        /// </summary>
        bool rematchOpponent, rematchOwn;

        #endregion


        /// <summary>
        /// Keeps the GameStart instance, through which all shared state is reached.
        /// </summary>
        public Summary(GameStart game) : base(game)
        {
            this.gs = game;
        }
    
        /// <summary>
        /// Allgemeine Initialisierung
        /// </summary>
        public override void Initialize()
        {
            // Update and Draw call this on every entry to the Summary state, not only at component
            // start, so each per-visit flag and timer is reset here.
            retry = false;
            retryStart = false;
            // Prepares the shared round counter and newGame flag for whatever match follows this
            // screen.
            gs.newGame = true;
            gs.round = 1;
            perfectWin = false;
            elapsedTime = 0.0f;
            elapsedPress = 0.0f;
            elapsedRotation = 0.0f;
            elapsedEnding = 0.0f;
            elapsedEndingScreen = 0.0f;
            opponentReady = false;
            iamReady = false;
            rematchOpponent = false;
            rematchOwn = false;
            // This packet type tags outgoing packets and filters incoming ones in ReadNetworkData.
            gs.packT = GameStart.packetType.Summary;


            // Start positions of the ending: sprites 100 pixels right of centre, first text line
            // at y 500.
            xEnding = 100;
            yEnding = 500;
            // Restarts the count of unmatched packets, whose limit ReadNetworkData checks.
            gs.wrongPackets = 0;

            makeMove = false;
            statsSaved = false;

            base.Initialize();
        }

        /// <summary>
        /// Content Erstellen
        /// </summary>
        protected override void LoadContent()
        {
            // Created once here; every later Draw reuses it.
            spriteBatch = new SpriteBatch(GraphicsDevice);
            base.LoadContent();
        }
        /// <summary>
        /// Packet layout is an Int32 packet type followed by the ready flag and the rematch flag.
        /// ReadNetworkData reads the same three values in the same order, so both must change
        /// together. Update calls this every frame while a session exists, sending through the
        /// first local gamer with reliable, in-order delivery.
        /// </summary>
        private void WriteNetworkData()
        {
            gs.netGame.packetWriter.Write((int)gs.packT);
            gs.netGame.packetWriter.Write(iamReady); //schreibe mein Status	
            gs.netGame.packetWriter.Write(rematchOwn);
            gs.netGame.session.LocalGamers[0].SendData(gs.netGame.packetWriter, Microsoft.Xna.Framework.Net.SendDataOptions.ReliableInOrder);
        }

        /// <summary>
        /// Drains every pending packet for each local gamer. Only packets from a remote sender
        /// whose first Int32 equals packT update opponentReady and rematchOpponent, so when several
        /// arrive in one frame the last one wins.
        /// </summary>
        private void ReadNetworkData()
        {
            foreach (Microsoft.Xna.Framework.Net.LocalNetworkGamer gamer in this.gs.netGame.session.LocalGamers)
            {
                // Hier alle Packete lesen
                while (gamer.IsDataAvailable)
                {
                    try
                    {
                        Microsoft.Xna.Framework.Net.NetworkGamer sender;
                        // ReceiveData fills the shared packetReader and names the sender. Anything
                        // thrown here or while reading is dropped by the empty catch, and the loop
                        // moves on to the next packet.
                        gamer.ReceiveData(gs.netGame.packetReader, out sender);

                        // Ignoriert alle lokalen Gamer (einen Client gibt es in unseren Fall immer)
                        if (!sender.IsLocal)
                        {

                            // Packets carrying any other packet type are counted instead of read
                            // as flags.
                            if (gs.netGame.packetReader.ReadInt32() == (int)gs.packT)
                            {
                                opponentReady = gs.netGame.packetReader.ReadBoolean(); //wie befindet sich die andere Instanz?
                                // The peer's own rematch wish, written as its rematchOwn, arrives
                                // here as rematchOpponent.
                                rematchOpponent = gs.netGame.packetReader.ReadBoolean();
                            }
                            else
                            {
                                gs.wrongPackets++;
                                // The count is reset only here, in Initialize and in Update's
                                // no-session path; the 10001st unmatched packet sends the game to
                                // the start screen.
                                if (gs.wrongPackets > 10000)
                                {
                                    gs.wrongPackets = 0;
                                    GameStatesManager.ActState = GameStatesManager.GameStates.Startscreen;
                                    GameStatesManager.IsStateChanged = true;
                                }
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
        /// Update Methode, Logik
        /// </summary>
        /// <param name="gameTime"></param>
        public override void Update(GameTime gameTime)
        {
            // Nothing here runs while another game state is active.
            if (GameStatesManager.ActState == GameStatesManager.GameStates.Summary)
            {
                // Setup on entry. Draw holds the same block; whichever of the two sees
                // IsStateChanged first performs it and clears the flag.
                if (GameStatesManager.IsStateChanged)
                {
                    Initialize();
                    if (gs.SoundOnOff)
                    {
                        MediaPlayer.Stop();
                        MediaPlayer.Play(gs.StartSound);
                    }

                    // The back layer repeats one texture eight times; the front layer mixes four
                    // tile textures in a fixed order.
                    scroll = new Scrolling(new List<Texture2D> { gs.backgrd1, gs.backgrd1, gs.backgrd1, gs.backgrd1, gs.backgrd1, gs.backgrd1, gs.backgrd1, gs.backgrd1});
                    scrollForward = new Scrolling(new List<Texture2D> { gs.tex_std_tile2, gs.tex_std_tile3, gs.tex_std_tile5, gs.tex_std_tile6, gs.tex_std_tile3, gs.tex_std_tile6, gs.tex_std_tile2, gs.tex_std_tile5 });
                    drawStr = new UIHelper(gs.font, GraphicsDevice.Viewport.Width, GraphicsDevice.Viewport.Height);

                    GameStatesManager.IsStateChanged = false;
                }
                gs.checkProfile();
                #region SinglePlayer
                // A CPU rate of exactly 0 marks a perfect result; the flag is set again each frame
                // and only cleared by Initialize.
                if (gs.completeRateCPU == 0)
                {//0% des Planeten verteidigt wurden
                    perfectWin = true;
                }

                if (gs.GameMode == ActionPart.GameType.SinglePlayerCampaign)
                {
                   
                    // Start only counts after a win on a stage other than 8; wins on stage 8 play
                    // the ending in Draw instead.
                    if (GamePad.GetState(gs.controllingPlayer).Buttons.Start == ButtonState.Pressed && gs.completeRateP1 > gs.completeRateCPU && gs.ChosenMap.stage != 8)
                    {
                        // The unlocked level only advances when the cleared stage is the newest
                        // one. For example, level 3 with stage 3 gives level 4 and a save, while
                        // replaying stage 2 leaves level 3 as it is.
                        if (gs.ChosenMap.stage == gs.level)
                        {
                            gs.level++;
                            
                            // Saving is skipped in trial mode and when the storage device is not
                            // connected; the level still rises in memory.
                            if (!Guide.IsTrialMode && gs.device.IsConnected)
                            {
                                GameStart.DoSaveGame(gs.device, gs.level);
                            }
                        }

                        if (gs.FX)
                        {
                            gs.sBank.PlayCue("submit");
                        }

                        GameStatesManager.ActState = GameStatesManager.GameStates.ChooseMap;
                        GameStatesManager.IsStateChanged = true;
                    }
                    else
                    {

                        #region Wiederholung wählen
                        // All four branches just flip retry, so Up and Down both toggle between
                        // YES and NO. The elapsedPress test spaces the toggles: holding Down for
                        // 0.5 seconds flips at about 0.2 and again at about 0.4 seconds.
                        if ((GamePad.GetState(gs.controllingPlayer).DPad.Down == ButtonState.Pressed || GamePad.GetState(gs.controllingPlayer).ThumbSticks.Left.Y < 0) && retry == false && elapsedPress > 0.2f)
                        {
                            retry = true;
                            makeMove = true;
                            elapsedPress = 0;
                        }
                        else
                            if ((GamePad.GetState(gs.controllingPlayer).DPad.Down == ButtonState.Pressed || GamePad.GetState(gs.controllingPlayer).ThumbSticks.Left.Y < 0) && retry == true && elapsedPress >0.2f)
                            {
                                retry = false;
                                makeMove = true;
                                elapsedPress = 0;
                            }
                            else
                                if ((GamePad.GetState(gs.controllingPlayer).DPad.Up == ButtonState.Pressed || GamePad.GetState(gs.controllingPlayer).ThumbSticks.Left.Y > 0) && retry == false && elapsedPress> 0.2f)
                                {
                                    retry = true;
                                    makeMove = true;
                                    elapsedPress = 0;
                                }
                                else
                                    if ((GamePad.GetState(gs.controllingPlayer).DPad.Up == ButtonState.Pressed || GamePad.GetState(gs.controllingPlayer).ThumbSticks.Left.Y > 0) && retry == true && elapsedPress > 0.2f)
                                    {
                                        retry = false;
                                        makeMove = true;
                                        elapsedPress = 0;
                                    }
                        #endregion
                    }
                    #region Auswahl bestätigen
                    // With retry true the game enters the ActionPart state again, otherwise the
                    // start screen. Draw sets retryStart only after a loss or draw, so A does
                    // nothing after a win.
                    if (GamePad.GetState(gs.controllingPlayer).Buttons.A == ButtonState.Pressed && retryStart == true)
                    {
                        if (retry == true)
                        {
                            GameStatesManager.ActState = GameStatesManager.GameStates.ActionPart;
                            GameStatesManager.IsStateChanged = true;
                        }
                        else
                        {
                            GameStatesManager.ActState = GameStatesManager.GameStates.Startscreen;
                            GameStatesManager.IsStateChanged = true;
                        }

                        if (gs.FX)
                            gs.sBank.PlayCue("submit");
                    }
                    #endregion
                }
                #endregion

                #region Multiplayer
                // Runs only after Draw has shown the REMATCH box; until then this screen neither
                // sends nor reads packets.
                if(gs.GameMode == ActionPart.GameType.MultiPlayer && retryStart == true)
                {
                    #region Wiederholung wählen
                    // Same toggle logic and 0.2-second spacing as the campaign menu.
                    if ((GamePad.GetState(gs.controllingPlayer).DPad.Down == ButtonState.Pressed || GamePad.GetState(gs.controllingPlayer ).ThumbSticks.Left.Y < 0) && retry == false && elapsedPress > 0.2f)
                    {
                        retry = true;
                        elapsedPress = 0;
                        makeMove = true;
                    }
                    else
                        if ((GamePad.GetState(gs.controllingPlayer).DPad.Down == ButtonState.Pressed || GamePad.GetState(gs.controllingPlayer).ThumbSticks.Left.Y < 0) && retry == true && elapsedPress > 0.2f)
                        {
                            retry = false;
                            elapsedPress = 0;
                            makeMove = true;
                        }
                        else
                            if ((GamePad.GetState(gs.controllingPlayer).DPad.Up == ButtonState.Pressed || GamePad.GetState(gs.controllingPlayer).ThumbSticks.Left.Y > 0) && retry == false && elapsedPress > 0.2f)
                            {
                                retry = true;
                                elapsedPress = 0;
                                makeMove = true;
                            }
                            else
                                if ((GamePad.GetState(gs.controllingPlayer).DPad.Up == ButtonState.Pressed || GamePad.GetState(gs.controllingPlayer).ThumbSticks.Left.Y > 0) && retry == true && elapsedPress > 0.2f)
                                {
                                    retry = false;
                                    elapsedPress = 0;
                                    makeMove = true;
                                }
                    #endregion
                    #region Auswahl bestätigen
                    // A marks this side ready and fixes the rematch wish to the current choice;
                    // pressing A again after moving the cursor overwrites it.
                    if (GamePad.GetState(gs.controllingPlayer).Buttons.A == ButtonState.Pressed&& retryStart == true)
                    {
                        iamReady = true;
                        if (retry)
                            rematchOwn = true; 
                        else
                            rematchOwn = false;

                        if (gs.FX)
                            gs.sBank.PlayCue("submit");
                    }

                    #endregion
                    #region Multiplayer Netzwerk
                    // A session with fewer than two gamers is disposed and cleared, which leads
                    // into the no-session branch below in the same frame.
                    if (gs.netGame.session.AllGamers.Count < 2)
                    {  
                        gs.netGame.session.Dispose();
                        gs.netGame.session = null;
                    }
                    // Own flags are sent before the network update and the peer's flags are read
                    // after it.
                    if(gs.netGame.session!=null)
                    {
                        WriteNetworkData();
                        gs.netGame.UpdateNetwork();
                        // A peer that has just ended the game leaves during UpdateNetwork, which
                        // clears the session (Networking.OnGamerLeft); the branch below handles that.
                        if (gs.netGame.session != null)
                            ReadNetworkData();
                    }
                    else
                    {
                        // With no session, the online timer and packet count are reset and newGame
                        // is set. The checks below then see the null session and set ActState to
                        // OnlineMenu in this same frame.
                        gs.elapsedOnline = 0.0f;
                        gs.wrongPackets = 0;
                        GameStatesManager.ActState = GameStatesManager.GameStates.Startscreen;
                        GameStatesManager.IsStateChanged = true;
                        gs.newGame = true;
                    }
                
                    // Nothing moves on until both sides have pressed A; the outcome then depends
                    // on both rematch flags.
                    if (opponentReady && iamReady)
                        
                    {
                        // A peer that left in this frame ends the game even after YES on both sides.
                        if (rematchOwn && rematchOpponent && gs.netGame.session != null)
                        {
                            // Both chose YES, so a new map is chosen for the rematch.
                            GameStatesManager.ActState = GameStatesManager.GameStates.ChooseMap;
                            GameStatesManager.IsStateChanged = true;
                        }
                        else
                        {
                            // Any NO ends the online game through the networking helper before
                            // returning to the online menu.
                            gs.netGame.OnGameEnded(this, new Microsoft.Xna.Framework.Net.GameEndedEventArgs());
                            GameStatesManager.ActState = GameStatesManager.GameStates.OnlineMenu;
                            GameStatesManager.IsStateChanged = true;
                        }
                    }
                    else
                        if ( gs.netGame.session == null)
                        {
                            // Session lost before both sides confirmed: back to the online menu.
                            GameStatesManager.ActState = GameStatesManager.GameStates.OnlineMenu;
                            GameStatesManager.IsStateChanged = true;
                        }
                    #endregion
                }
                #endregion

                // Timers advance after the input checks, so a toggle that reset elapsedPress this
                // frame starts counting from this frame's delta.
                elapsedTime += (float)gameTime.ElapsedGameTime.TotalSeconds;
                elapsedPress +=(float)gameTime.ElapsedGameTime.TotalSeconds;
                elapsedRotation += (float)gameTime.ElapsedGameTime.TotalSeconds;

                // elapsedRotation is never reset, so after the first 0.2 seconds rotate grows by
                // 0.1 radians every frame, starting over from 0 once it reaches 1.
                if (elapsedRotation > 0.2f)
                {
                    if (rotate >= 1.0f)
                        rotate = 0;
                    rotate += 0.1f;
                }

                // Plays the cursor cue for a toggle made in this frame, when effects are on.
                if (makeMove && gs.FX)
                {
                    gs.sBank.PlayCue("cursor");
                    makeMove = false;
                }

                // Advances both background layers with different arguments; Draw paints them
                // afterwards.
                scroll.Update(gameTime, 2, 0 );
                scrollForward.Update(gameTime, 3, 0);

                base.Update(gameTime);
            }
        }

        /// <summary>
        /// Zeichnet alles
        /// </summary>
        /// <param name="gameTime"></param>
        public override void Draw(GameTime gameTime)
        {
            // Same state guard as Update.
            if (GameStatesManager.ActState == GameStatesManager.GameStates.Summary)
            {
                // Same entry setup as in Update, reached when Draw sees the state change first.
                if (GameStatesManager.IsStateChanged)
                {
                    Initialize();

                    elapsedTime = 0;
                    elapsedPress = 0;
                    elapsedRotation = 0;
                    if (gs.SoundOnOff)
                    {
                        MediaPlayer.Stop();
                        MediaPlayer.Play(gs.StartSound);
                    }

                    scroll = new Scrolling(new List<Texture2D> { gs.backgrd1, gs.backgrd1, gs.backgrd1, gs.backgrd1, gs.backgrd1, gs.backgrd1, gs.backgrd1, gs.backgrd1});
                    scrollForward = new Scrolling(new List<Texture2D> { gs.tex_std_tile2, gs.tex_std_tile3, gs.tex_std_tile5, gs.tex_std_tile6, gs.tex_std_tile3, gs.tex_std_tile6, gs.tex_std_tile2, gs.tex_std_tile5 });
                    drawStr = new UIHelper(gs.font, GraphicsDevice.Viewport.Width, GraphicsDevice.Viewport.Height);
                    GameStatesManager.IsStateChanged = false;
                }
                // SpriteSortMode.Deferred draws in call order, so later calls in this method paint
                // over earlier ones.
                GraphicsDevice.Clear(Color.Black);
                spriteBatch.Begin(SpriteSortMode.Deferred, BlendState.AlphaBlend);

                // Background layers go first so every other element lies on top of them.
                scroll.Draw(gameTime, spriteBatch);
                scrollForward.Draw(gameTime, spriteBatch);

                //Bildschirmtextur wird gezeichnet
                if (gs.tex_map != null)
                    spriteBatch.Draw(gs.tex_map, new Vector2(GraphicsDevice.Viewport.Width / 2 + 100, GraphicsDevice.Viewport.Height / 2 - GraphicsDevice.Viewport.Height / 5), null, Color.White, 0.0f, new Vector2(0, 0), 0.3f, SpriteEffects.None, 0f);

                #region End Screen
                // A campaign win on stage 8 replaces the summary with the ending sequence.
                if (gs.ChosenMap.stage == 8 && gs.completeRateP1 > gs.completeRateCPU && gs.GameMode == ActionPart.GameType.SinglePlayerCampaign)
                {

                    // The rocket stays fixed 260 pixels right of centre. Both competitors sit at
                    // xEnding, 30 pixels above and below centre, and all three are turned -90
                    // degrees around origins taken from gs.playe, gs.comp1 and gs.comp2.
                    spriteBatch.Draw(gs.tex_rocket, new Vector2(GraphicsDevice.Viewport.Width / 2 + 260, GraphicsDevice.Viewport.Height / 2), null, Color.White, MathHelper.ToRadians(-90), gs.playe.origin, 1.0f, SpriteEffects.None, 0f);
                    spriteBatch.Draw(gs.tex_compet_blue, new Vector2(GraphicsDevice.Viewport.Width / 2 + xEnding, GraphicsDevice.Viewport.Height / 2 - 30), null, Color.White, MathHelper.ToRadians(-90), gs.comp1.origin, 1.0f, SpriteEffects.None, 0f);
                    spriteBatch.Draw(gs.tex_compet_red, new Vector2(GraphicsDevice.Viewport.Width / 2 + xEnding, GraphicsDevice.Viewport.Height / 2 + 30), null, Color.White, MathHelper.ToRadians(-90), gs.comp2.origin, 1.0f, SpriteEffects.None, 0f);
                    
                    // Moves one pixel per frame regardless of elapsed time, so the drift speed
                    // follows the frame rate.
                    xEnding--;

                    // Lines are 50 pixels apart starting at yEnding, with a larger gap before the
                    // closing lines; GAME OVER sits at yEnding + 600 at twice the size.
                    drawStr.CenterTextOnX("Finally you made it, you are the emperor of this universe", yEnding);
                    spriteBatch.DrawString(gs.font, drawStr.text, drawStr.posText, Color.White, 0f, drawStr.originText, 1f, SpriteEffects.None, 0);
                    drawStr.CenterTextOnX("Now everybody obey you, but what will you do with all this power?", yEnding+50);
                    spriteBatch.DrawString(gs.font, drawStr.text, drawStr.posText, Color.White, 0f, drawStr.originText, 1f, SpriteEffects.None, 0);
                    drawStr.CenterTextOnX("You defeated all the aggresive intruders, or ...", yEnding + 100);
                    spriteBatch.DrawString(gs.font, drawStr.text, drawStr.posText, Color.White, 0f, drawStr.originText, 1f, SpriteEffects.None, 0);
                    drawStr.CenterTextOnX("was you the intruder?", yEnding + 150);
                    spriteBatch.DrawString(gs.font, drawStr.text, drawStr.posText, Color.White, 0f, drawStr.originText, 1f, SpriteEffects.None, 0);
                    drawStr.CenterTextOnX("You're not sure because like all great game characters you have amnesia", yEnding + 200);
                    spriteBatch.DrawString(gs.font, drawStr.text, drawStr.posText, Color.White, 0f, drawStr.originText, 1f, SpriteEffects.None, 0);
                    drawStr.CenterTextOnX("Maybe you're only exploited by evil powers!!! ", yEnding + 250);
                    spriteBatch.DrawString(gs.font, drawStr.text, drawStr.posText, Color.White, 0f, drawStr.originText, 1f, SpriteEffects.None, 0);
                    drawStr.CenterTextOnX("WOW!!!!!! What a unexpected story twist!!", yEnding + 300);
                    spriteBatch.DrawString(gs.font, drawStr.text, drawStr.posText, Color.White, 0f, drawStr.originText, 1f, SpriteEffects.None, 0);
                    drawStr.CenterTextOnX("UNBELIEVABLE! The most brutal cliffhanger in videogame history!", yEnding + 350);
                    spriteBatch.DrawString(gs.font, drawStr.text, drawStr.posText, Color.White, 0f, drawStr.originText, 1f, SpriteEffects.None, 0);

                    drawStr.CenterTextOnX("THANK YOU FOR PLAYING DORTENIX", yEnding + 450);
                    spriteBatch.DrawString(gs.font, drawStr.text, drawStr.posText, Color.White, 0f, drawStr.originText, 1f, SpriteEffects.None, 0);
                    drawStr.CenterTextOnX("Conquer Extraterrestrial Planets Is Not A Solution", yEnding + 500);
                    spriteBatch.DrawString(gs.font, drawStr.text, drawStr.posText, Color.White, 0f, drawStr.originText, 1f, SpriteEffects.None, 0);
                    drawStr.CenterTextOnX("GAME OVER", yEnding+600);
                    spriteBatch.DrawString(gs.font, drawStr.text, drawStr.posText, Color.White, 0f, drawStr.originText, 2f, SpriteEffects.None, 0);

                    // Scrolling stops once the GAME OVER line is above the middle of the screen,
                    // and 10 seconds later the game returns to the start screen. With a 720-pixel
                    // viewport, yEnding must fall from 500 to -241: 741 steps of just over 0.1
                    // seconds, about 74 seconds of scrolling.
                    if (yEnding + 600 < GraphicsDevice.Viewport.Height/2 )
                    {
                        elapsedEnding += (float)gameTime.ElapsedGameTime.TotalSeconds;
                        if (elapsedEnding > 10)
                        {
                            GameStatesManager.ActState = GameStatesManager.GameStates.Startscreen;
                            GameStatesManager.IsStateChanged = true;
                        }
                    }
                    else
                    {
                        // The timer is set back to 0 rather than reduced by 0.1, so each one-pixel
                        // step takes at least 0.1 seconds plus whatever part of a frame it
                        // overshot.
                        elapsedEndingScreen += (float)gameTime.ElapsedGameTime.TotalSeconds;
                        if (elapsedEndingScreen > 0.1f)
                        {
                            yEnding--;
                            elapsedEndingScreen = 0;
                        }
                    }

                    // These strips are drawn after the text, so they hide lines scrolling under
                    // the top and bottom edges. Each row places strategy_bl every Width/6 pixels
                    // from 0 up to Width; a width of 1280 gives steps of 213 and seven copies, at
                    // 0 through 1278.
                    for (int x = 0; x <= GraphicsDevice.Viewport.Width; x += GraphicsDevice.Viewport.Width / 6)
                    {
                        spriteBatch.Draw(gs.strategy_bl, new Vector2(x, 0), Color.White);
                    }

                    for (int x = 0; x <= GraphicsDevice.Viewport.Width; x += GraphicsDevice.Viewport.Width / 6)
                    {
                        spriteBatch.Draw(gs.strategy_bl, new Vector2(x, GraphicsDevice.Viewport.Height - gs.strategy_bl.Height), Color.White);
                    }


                }
                    #endregion
                else
                {
                    // Same top and bottom strips as the ending, but drawn before the summary
                    // content, which then lies over them.
                    for (int posX = 0; posX <= GraphicsDevice.Viewport.Width; posX += GraphicsDevice.Viewport.Width / 6)
                    {
                        spriteBatch.Draw(gs.strategy_bl, new Vector2(posX, 0), Color.White);
                    }

                    for (int posX = 0; posX <= GraphicsDevice.Viewport.Width; posX += GraphicsDevice.Viewport.Width / 6)
                    {
                        spriteBatch.Draw(gs.strategy_bl, new Vector2(posX, GraphicsDevice.Viewport.Height - gs.strategy_bl.Height), Color.White);
                    }
                
                    #region Ausgabe
                    #region Überschrift
                    // Heading at one seventh of the viewport height, drawn at double size.
                    drawStr.CenterTextOnX("SUMMARY", GraphicsDevice.Viewport.Height / 7 );
                    spriteBatch.DrawString(gs.font, drawStr.text, drawStr.posText, Color.White, 0f, drawStr.originText, 2f, SpriteEffects.None, 0);
                    #endregion

                    #region Statistik anzeigen
     
                    // The START hint appears only on campaign wins, matching the condition Update
                    // checks; stage 8 wins never reach this branch.
                    if(gs.completeRateP1>gs.completeRateCPU && gs.GameMode == ActionPart.GameType.SinglePlayerCampaign)
                    {
                        drawStr.CenterTextOnX("Press START to continue",GraphicsDevice.Viewport.Height/2+200);
                        spriteBatch.DrawString(gs.font, drawStr.text, drawStr.posText, Color.White, 0f, drawStr.originText, 1.5f, SpriteEffects.None, 0);
                    }
                            
                    // Status bar centred at y 130; the two players' segments are laid onto it from
                    // opposite ends.
                    spriteBatch.Draw(gs.tex_statusbar, new Vector2(GraphicsDevice.Viewport.Width / 2 - gs.tex_statusbar.Width / 2, 130), Color.White);
                    int x = 0;

                    // completeRateP1 is used as a segment count. Each segment is drawn one segment
                    // width further right from the bar's left edge, so 3 segments of width 10 land
                    // at offsets 0, 10 and 20.
                    for (int i = 0; i != gs.completeRateP1; i++)
                    {
                        spriteBatch.Draw(gs.tex_statusP1, new Vector2(GraphicsDevice.Viewport.Width / 2 - gs.tex_statusbar.Width / 2 + x, 130), Color.White);
                        x += gs.tex_statusP1.Width;
                    }


                    // The result comes from the two completion rates: a higher P1 rate wins, a
                    // lower one loses, and equal rates are a draw.
                    if (gs.completeRateP1 > gs.completeRateCPU)
                    {
                        drawStr.CenterTextComplete("YOU WIN!");
                        // Online statistics are counted and saved only for multiplayer, outside
                        // trial mode and with a connected device. statsSaved limits this to one
                        // save per visit even though Draw runs every frame.
                        if (gs.GameMode == ActionPart.GameType.MultiPlayer && !Guide.IsTrialMode && gs.device.IsConnected && !statsSaved)
                        {
                            gs.matches += 1;
                            gs.win += 1;
                            GameStart.DoSaveOnline(gs.device, gs.matches, gs.win, gs.lose, gs.draw);
                            statsSaved = true;
                        }

                        spriteBatch.DrawString(gs.font, drawStr.text, drawStr.posText, Color.White, 0f, drawStr.originText, 3, SpriteEffects.None, 0);
                        Vector2 rotationPoint = new Vector2();
                        rotationPoint.X = gs.tex_player.Width / 2;
                        rotationPoint.Y = gs.tex_player.Height / 2;
                        // The player icon spins by rotate around its own centre at scale 0.1. Its
                        // offset of tex_map.Width/3/2 puts it near the centre of the map drawn at
                        // scale 0.3: a 600-pixel map gives 100, while the scaled map's centre lies
                        // at 90.
                        spriteBatch.Draw(gs.tex_player, new Vector2(GraphicsDevice.Viewport.Width / 2 + 100 + gs.tex_map.Width / 3/2, GraphicsDevice.Viewport.Height / 2 - GraphicsDevice.Viewport.Height / 5 + gs.tex_map.Height / 3/2), null, Color.White, rotate, rotationPoint, 0.1f, SpriteEffects.None, 0);
                        // Only a win with the CPU at 0 shows PERFECT.
                        if(perfectWin)
                        {
                            drawStr.CenterTextOnX("PERFECT",GraphicsDevice.Viewport.Height/2+100);
                            spriteBatch.DrawString(gs.font, drawStr.text, drawStr.posText, Color.CornflowerBlue , 0f, drawStr.originText, 2, SpriteEffects.None, 0);
                        }
                        
                      
                    }
                    else
                        if (gs.completeRateP1 < gs.completeRateCPU)
                        {
                            drawStr.CenterTextComplete("YOU LOST!");
                            if (gs.GameMode == ActionPart.GameType.MultiPlayer && !Guide.IsTrialMode && gs.device.IsConnected && !statsSaved)
                            {
                                gs.matches += 1;
                                gs.lose += 1;
                                GameStart.DoSaveOnline(gs.device, gs.matches, gs.win, gs.lose, gs.draw);
                                statsSaved = true;
                            }

                            spriteBatch.DrawString(gs.font, drawStr.text, drawStr.posText, Color.White, 0f, drawStr.originText, 3, SpriteEffects.None, 0);

                            // The CPU icon appears after a campaign loss only; a multiplayer loss
                            // shows no icon.
                            if (gs.GameMode == ActionPart.GameType.SinglePlayerCampaign)
                            {
                                Vector2 rotationPointCPU = new Vector2();
                                rotationPointCPU.X = gs.tex_compet_blue.Width / 2;
                                rotationPointCPU.Y = gs.tex_compet_blue.Height / 2;
                                spriteBatch.Draw(gs.tex_compet_blue, new Vector2(GraphicsDevice.Viewport.Width / 2 + 100 + gs.tex_map.Width / 3 / 2, GraphicsDevice.Viewport.Height / 2 - GraphicsDevice.Viewport.Height / 5 + gs.tex_map.Height / 3 / 2), null, Color.White, rotate, rotationPointCPU, 1f, SpriteEffects.None, 0);

                            }
                        }
                        else
                        {
                            // A draw shows the spinning CPU icon in every mode, unlike a loss.
                            drawStr.CenterTextComplete("DRAW!");
                            if (gs.GameMode == ActionPart.GameType.MultiPlayer && !Guide.IsTrialMode && gs.device.IsConnected && !statsSaved)
                            {
                                gs.matches += 1;
                                gs.draw += 1;
                                GameStart.DoSaveOnline(gs.device, gs.matches, gs.win, gs.lose, gs.draw);
                                statsSaved = true;
                            }

                            spriteBatch.DrawString(gs.font, drawStr.text, drawStr.posText, Color.White, 0f, drawStr.originText, 3, SpriteEffects.None, 0);
                            Vector2 rotationPointCPU = new Vector2();
                            rotationPointCPU.X = gs.tex_compet_blue.Width / 2;
                            rotationPointCPU.Y = gs.tex_compet_blue.Height / 2;
                            spriteBatch.Draw(gs.tex_compet_blue, new Vector2(GraphicsDevice.Viewport.Width / 2 + 100 + gs.tex_map.Width / 3 / 2, GraphicsDevice.Viewport.Height / 2 - GraphicsDevice.Viewport.Height / 5 + gs.tex_map.Height / 3 / 2), null, Color.White, rotate, rotationPointCPU, 1f, SpriteEffects.None, 0);
                        }

                    // x restarts for the CPU, whose segments begin at the bar's right edge and
                    // step left, so the two fills grow towards each other.
                    x = 0;
                    for (int i = 0; i != gs.completeRateCPU; i++)
                    {
                        spriteBatch.Draw(gs.tex_statusCPU, new Vector2(GraphicsDevice.Viewport.Width / 2 + gs.tex_statusbar.Width / 2 - gs.tex_statusCPU.Width + x, 130), Color.White);
                        x -= gs.tex_statusCPU.Width;
                    }

                    if(gs.GameMode == ActionPart.GameType.SinglePlayerCampaign)
                    {
                        #region CPU Rematch

                        // The retry box appears only after more than 2 seconds and only when the
                        // player did not win. Drawing it sets retryStart, which Update needs
                        // before it accepts A.
                        if (elapsedTime > 2 && gs.completeRateCPU >= gs.completeRateP1)
                        {
                       
                            retryStart = true;
                            Vector2 pos = new Vector2(GraphicsDevice.Viewport.Width / 2 - gs.strategy_bl.Width / 2, GraphicsDevice.Viewport.Height / 2 - gs.strategy_bl.Height / 2);
                    
                            spriteBatch.Draw(gs.strategy_bl, pos, Color.White);
                            // Border drawn 2 pixels outside the box, using the green horizontal
                            // and vertical textures.
                            drawStr.DrawBorderForRectangle(spriteBatch, new Vector2(GraphicsDevice.Viewport.Width / 2 - gs.strategy_bl.Width / 2 - 2, GraphicsDevice.Viewport.Height / 2 - gs.strategy_bl.Height / 2 - 2), gs.strategy_bl.Width -1, gs.strategy_bl.Height, gs.tex_green_hor, gs.tex_green_vert);
                    
                            drawStr.CenterTextComplete("RETRY?");
                            spriteBatch.DrawString(gs.font, drawStr.text, drawStr.posText, Color.White, 0f, drawStr.originText, 3, SpriteEffects.None, 0);

                            // YES sits at y 400 and NO at 420; the selected entry is drawn in
                            // CornflowerBlue, and retry false means NO is selected.
                            drawStr.CenterTextOnX("YES", 400);
                            if (retry == false)
                            {

                                spriteBatch.DrawString(gs.font, drawStr.text, drawStr.posText, Color.White, 0f, drawStr.originText, 1, SpriteEffects.None, 0);

                                drawStr.CenterTextOnX("NO", 420);
                                spriteBatch.DrawString(gs.font, drawStr.text, drawStr.posText, Color.CornflowerBlue, 0f, drawStr.originText, 1, SpriteEffects.None, 0);
                            }
                            else
                            {
                                spriteBatch.DrawString(gs.font, drawStr.text, drawStr.posText, Color.CornflowerBlue, 0f, drawStr.originText, 1, SpriteEffects.None, 0);
                                
                                drawStr.CenterTextOnX("NO", 420);
                                spriteBatch.DrawString(gs.font, drawStr.text, drawStr.posText, Color.White, 0f, drawStr.originText, 1, SpriteEffects.None, 0);
                     
                            }
                        }
                        #endregion
                        #region CPU StatusRandmenü
                        
                        // The bar is drawn again after the segments, so it lies above them in draw
                        // order.
                        spriteBatch.Draw(gs.tex_statusbar, new Vector2(GraphicsDevice.Viewport.Width / 2 - gs.tex_statusbar.Width / 2, 130), Color.White);
                        #endregion
                    }
                    #endregion
                    #endregion
                }       

                #region MULTIPLAYER
                // The rematch box is drawn for every multiplayer result once elapsedTime reaches 2
                // seconds, while the campaign box needs strictly more than 2.
                if(gs.GameMode == ActionPart.GameType.MultiPlayer)
                {
                    if(elapsedTime >= 2)
                    {
                        // Sets retryStart, which opens the menu and network block in Update.
                        retryStart = true;
                        Vector2 pos = new Vector2(GraphicsDevice.Viewport.Width / 2 - gs.strategy_bl.Width / 2, GraphicsDevice.Viewport.Height / 2 - gs.strategy_bl.Height / 2);
                    
                        spriteBatch.Draw(gs.strategy_bl, pos, Color.White);
                        drawStr.DrawBorderForRectangle(spriteBatch, new Vector2(GraphicsDevice.Viewport.Width / 2 - gs.strategy_bl.Width / 2 - 2, GraphicsDevice.Viewport.Height / 2 - gs.strategy_bl.Height / 2 - 2), gs.strategy_bl.Width -1, gs.strategy_bl.Height, gs.tex_green_hor, gs.tex_green_vert);
                    
                        drawStr.CenterTextOnX("REMATCH", 310);
                        spriteBatch.DrawString(gs.font, drawStr.text, drawStr.posText, Color.White, 0f, drawStr.originText, 2, SpriteEffects.None, 0);

                        drawStr.CenterTextOnX("YES", 390);
                        // The selected entry is drawn in CornflowerBlue at one and a half times
                        // the size of the other.
                        if (retry == false)
                        {

                            spriteBatch.DrawString(gs.font, drawStr.text, drawStr.posText, Color.White, 0f, drawStr.originText, 1, SpriteEffects.None, 0);

                            drawStr.CenterTextOnX("NO", 430);
                            spriteBatch.DrawString(gs.font, drawStr.text, drawStr.posText, Color.CornflowerBlue, 0f, drawStr.originText, 1.5f, SpriteEffects.None, 0);
                        }
                        else
                        {
                            spriteBatch.DrawString(gs.font, drawStr.text, drawStr.posText, Color.CornflowerBlue, 0f, drawStr.originText, 1.5f, SpriteEffects.None, 0);
                                
                            drawStr.CenterTextOnX("NO", 430);
                            spriteBatch.DrawString(gs.font, drawStr.text, drawStr.posText, Color.White, 0f, drawStr.originText, 1, SpriteEffects.None, 0);
                     
                        }
                    }
                    // Drawn again after the segments, as in the campaign branch, so the bar lies
                    // above them.
                    spriteBatch.Draw(gs.tex_statusbar, new Vector2(GraphicsDevice.Viewport.Width / 2 - gs.tex_statusbar.Width / 2, 130), Color.White);
                
                }
                #endregion
                

                // Closes the batch opened above; every draw call of this frame is flushed here in
                // call order.
                spriteBatch.End();
                base.Draw(gameTime);
            }
        }
    }
}
