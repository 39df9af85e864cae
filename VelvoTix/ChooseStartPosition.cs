/*
 * Runs the screen where each player picks the side of the map texture (unten, oben, links or
 * rechts) that their rocket starts from. It acts only while GameStatesManager.ActState is
 * ChooseStartPosition. Update reads the gamepad and moves the selected side, turns sides into
 * rocket positions through GetDrawPos, and switches to the next state on confirm or cancel. Draw
 * renders the scrolling layers, the half-scale map and the rockets at those positions. In
 * multiplayer the host picks first and sends its side. The guest receives it, gets a random
 * different side, and may change it to any side except the host's; it then sends its choice every
 * frame for about a second while the host waits for it. Each machine keeps its own side in
 * gs.startPointPlayer and the other player's in gs.startPointPlayer2.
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
using Microsoft.Xna.Framework.Net;
using Microsoft.Xna.Framework.Storage;




namespace VelvoTix
{
    /// <summary>
    /// A single elapsedTime counter paces both direction changes and the A/B buttons, so after a
    /// move the player must wait before confirming. Both Update and Draw rebuild the per-visit
    /// objects when GameStatesManager.IsStateChanged is set, so whichever of them runs first after
    /// the state switch does the setup.
    /// </summary>
    class ChooseStartPosition : Microsoft.Xna.Framework.DrawableGameComponent
    {
        /// <summary>
        /// Created in LoadContent and used only by Draw and DrawMessage, which must run between its
        /// Begin and End.
        /// </summary>
        SpriteBatch spriteBatch;
        /// <summary>
        /// Tiled in a strip along the top and bottom edges by Draw; DrawMessage uses gs.strategy_bl
        /// instead of this field.
        /// </summary>
        Texture2D strategy_bl;
        /// <summary>
        /// Null until the first frame of a visit to this state creates it, so it must not be used
        /// before that setup has run.
        /// </summary>
        UIHelper drawStr;
        GameStart gs;
        /// <summary>
        /// A side as an int: the value written to or read from the network packet before it is cast
        /// back to GameStart.StartPunkt.
        /// </summary>
        int startPosMP;
        /// <summary>
        /// Radians. GetDrawPos adds to these instead of assigning them, so callers set them to 0
        /// before each call; otherwise the angle would grow every frame.
        /// </summary>
        float rotationP1, rotationP2;
        /// <summary>
        /// Vector2.Zero means "no position yet", and Draw skips a rocket whose position is still
        /// zero.
        /// </summary>
        Vector2 drawPosP1, drawPosP2;
        /// <summary>
        /// Seconds since the visit began, since the last accepted direction change, or since the
        /// host confirmed. Input is ignored until it passes 0.3, 0.4 or 0.5 seconds.
        /// </summary>
        float elapsedTime;
        /// <summary>
        /// makeMove means a "cursor" cue is pending. waitMess shows the "Please wait" box. On the
        /// host goNextStep comes from the guest's packet, and on the guest it marks its own
        /// confirm. On the host chosenFinish means it has confirmed; on the guest it means the
        /// host's confirm has arrived.
        /// </summary>
        bool makeMove, waitMess, goNextStep, chosenFinish;
        /// <summary>
        /// Background and foreground layers that Update advances at different speeds and Draw
        /// renders; they are rebuilt on each visit.
        /// </summary>
        Scrolling scroll, scrollForward;

        public ChooseStartPosition(GameStart game)
            : base(game)
        {
            // Keeps the concrete GameStart so the shared game state, textures, sound bank and
            // network session can be read and written through it.
            gs = game;
        }

        /// <summary>
        /// Called again at the start of every visit to this state, so it works as a per-visit reset
        /// rather than one-time setup.
        /// </summary>
        public override void Initialize()
        {
            rotationP1 = 0;
            rotationP2 = 0;
            elapsedTime = 0;
            // Zero positions hide both rockets until GetDrawPos sets a position for them.
            drawPosP1 = Vector2.Zero;
            drawPosP2 = Vector2.Zero;
            // Restarts the count of foreign packets, so the limit of 10000 in Update applies to
            // each visit separately.
            gs.wrongPackets = 0;
            makeMove = false;

            // immer startpunkt unten
            gs.startPointPlayer = GameStart.StartPunkt.unten;
            // The network flags are reset only in multiplayer; in single player Update never reads
            // them.
            if (gs.GameMode == ActionPart.GameType.MultiPlayer)
            {
                // Tags outgoing packets, and incoming packets are accepted only if their first int
                // equals this value.
                gs.packT = VelvoTix.GameStart.packetType.ChoosePos;
                chosenFinish = false;
                // The host chooses first and so starts with no overlay. The guest shows "Please
                // wait" until the host's packet with the confirm flag arrives.
                if (gs.netGame.session.IsHost)
                    waitMess = false;
                else
                    waitMess = true;
                goNextStep = false;
            }

            // Leaves the rest of the setup to DrawableGameComponent.
            base.Initialize();
        }


        /// <summary>
        /// Handler with the NetworkSessionEnded signature. In multiplayer it switches to the start
        /// screen and sets IsStateChanged so that screen re-initialises.
        /// </summary>
        void netGame_SessionEnded(object sender, NetworkSessionEndedEventArgs e)
        {
            if (gs.GameMode == ActionPart.GameType.MultiPlayer)
            {
                GameStatesManager.ActState = GameStatesManager.GameStates.Startscreen;
                GameStatesManager.IsStateChanged = true;
            }

        }

        /// <summary>
        /// Creates the SpriteBatch for this component and loads the texture used for the top and
        /// bottom strips.
        /// </summary>
        protected override void LoadContent()
        {

            // Create a new SpriteBatch, which can be used to draw textures.
            spriteBatch = new SpriteBatch(GraphicsDevice);

            strategy_bl = Game.Content.Load<Texture2D>("Textures/Background/Strategy_black_small");


            base.LoadContent();
        }

        /// <summary>
        /// Gives gs.startPointPlayer a random side that differs from sp. It keeps drawing numbers
        /// from 0 to 3 until one maps to a side other than sp; each draw succeeds with chance 3/4,
        /// so it takes about 4/3 draws on average. Example: with sp = oben, a draw of 1 is rejected
        /// and the loop repeats, while a draw of 2 sets links and returns.
        /// </summary>
        void SetNewStartPos(GameStart.StartPunkt sp)
        {
            int zufall;

            for (; ; )
            {
                // Random.Next(4) returns 0 to 3, one value for each of the four sides checked
                // below.
                zufall = GameStart.random.Next(4);
                if (zufall == 0 && sp != GameStart.StartPunkt.unten)
                {
                    gs.startPointPlayer = GameStart.StartPunkt.unten;
                    return;
                }
                if (zufall == 1 && sp != GameStart.StartPunkt.oben)
                {
                    gs.startPointPlayer = GameStart.StartPunkt.oben;
                    return;
                }
                if (zufall == 2 && sp != GameStart.StartPunkt.links)
                {
                    gs.startPointPlayer = GameStart.StartPunkt.links;
                    return;
                }
                if (zufall == 3 && sp != GameStart.StartPunkt.rechts)
                {
                    gs.startPointPlayer = GameStart.StartPunkt.rechts;
                    return;
                }
            }


        }

        /// <summary>
        /// Places the rocket just outside the matching edge of the map, which Draw renders at half
        /// scale centred on the viewport. The half-size of the drawn map is therefore tex_map size
        /// / 4, and 15 pixels of gap are added beyond that. The rotation is added, not assigned.
        /// Example with a 1280x720 viewport, an 800x600 map and a 32-wide rocket: the map spans y
        /// 210 to 510, so unten gives (640 - 16, 360 + 150 + 15) = (624, 525). All terms are
        /// integer divisions before the conversion to float.
        /// </summary>
        void GetDrawPos(GameStart.StartPunkt startpos, ref Vector2 drawPos, ref float rotation)
        {
            if (startpos == GameStart.StartPunkt.unten)
            {
                // unten keeps rotation 0, so the rocket is upright below the map.
                drawPos = new Vector2(
                    GraphicsDevice.Viewport.Width / 2 - gs.tex_rocket.Width / 2,
                    GraphicsDevice.Viewport.Height / 2 + gs.tex_map.Height / 4 + 15);
                return;
            }
            if (startpos == GameStart.StartPunkt.oben)
            {
                // The sprite turns about its top-left corner, so after a 180 degree turn it
                // extends left of and above this point. Adding half the rocket width instead of
                // subtracting it keeps the rocket horizontally centred.
                drawPos = new Vector2(
                    GraphicsDevice.Viewport.Width / 2 + gs.tex_rocket.Width / 2,
                    GraphicsDevice.Viewport.Height / 2 - gs.tex_map.Height / 4 - 15);
                rotation += MathHelper.ToRadians(180);
                return;
            }
            if (startpos == GameStart.StartPunkt.links)
            {
                // Left of the map, turned 90 degrees about its top-left corner.
                drawPos = new Vector2(
                    GraphicsDevice.Viewport.Width / 2 - gs.tex_map.Width / 4 - 15,
                    GraphicsDevice.Viewport.Height / 2 - gs.tex_rocket.Height / 2);
                rotation += MathHelper.ToRadians(90);
                return;
            }
            if (startpos == GameStart.StartPunkt.rechts)
            {
                // Right of the map, turned 270 degrees about its top-left corner; half the rocket
                // height is added here because the turn flips which way the sprite extends
                // vertically.
                drawPos = new Vector2(
                    GraphicsDevice.Viewport.Width / 2 + gs.tex_map.Width / 4 + 15,
                    GraphicsDevice.Viewport.Height / 2 + gs.tex_rocket.Height / 2);
                rotation += MathHelper.ToRadians(270);
                return;
            }

        }

        /// <summary>
        /// Moves sp1 to the side given by the D-pad or the left thumbstick. Directions are checked
        /// in the order down, up, right, left, and only the first one held counts. Nothing happens
        /// until elapsedTime passes 0.3 seconds. When check is true, sp1 may not move onto sp2,
        /// which is how the guest is kept off the host's side. elapsedTime restarts only when sp1
        /// actually changes, which also holds off the A-button confirm in Update.
        /// </summary>
        void HandleInput(ref GameStart.StartPunkt sp1, ref GameStart.StartPunkt sp2, bool check)
        {
            // Move the sprite around.
            if ((GamePad.GetState(gs.controllingPlayer).DPad.Down == ButtonState.Pressed || GamePad.GetState(gs.controllingPlayer).ThumbSticks.Left.Y < 0) && elapsedTime > 0.3f)
            {
                // makeMove is set for any held direction past the time threshold, even when the
                // side does not change because it is already selected or is blocked by sp2.
                makeMove = true;
                if (check)
                {
                    // Moving down selects unten from any other side, unless the other player (sp2)
                    // already holds unten.
                    if ((sp1 == GameStart.StartPunkt.oben || sp1 == GameStart.StartPunkt.rechts || sp1 == GameStart.StartPunkt.links)
                        && sp2 != GameStart.StartPunkt.unten)
                    {
                        sp1 = GameStart.StartPunkt.unten;
                        elapsedTime = 0f;
                    }
                }
                else
                {
                    if (sp1 == GameStart.StartPunkt.oben || sp1 == GameStart.StartPunkt.rechts || sp1 == GameStart.StartPunkt.links)
                    {
                        sp1 = GameStart.StartPunkt.unten;
                        elapsedTime = 0f;
                    }
                }
            }
            else if ((GamePad.GetState(gs.controllingPlayer).DPad.Up == ButtonState.Pressed || GamePad.GetState(gs.controllingPlayer).ThumbSticks.Left.Y > 0) && elapsedTime > 0.3f)
            {
                makeMove = true;
                if (check)
                {

                    if ((sp1 == GameStart.StartPunkt.unten || sp1 == GameStart.StartPunkt.rechts || sp1 == GameStart.StartPunkt.links)
                        && sp2 != GameStart.StartPunkt.oben)
                    {
                        sp1 = GameStart.StartPunkt.oben;
                        elapsedTime = 0f;
                    }
                }
                else
                    if (sp1 == GameStart.StartPunkt.unten || sp1 == GameStart.StartPunkt.rechts || sp1 == GameStart.StartPunkt.links)
                    {
                        sp1 = GameStart.StartPunkt.oben;
                        elapsedTime = 0f;
                    }
            }
            else if ((GamePad.GetState(gs.controllingPlayer).DPad.Right == ButtonState.Pressed || GamePad.GetState(gs.controllingPlayer).ThumbSticks.Left.X > 0) && elapsedTime > 0.3f)
            {
                makeMove = true;

                if (check)
                {
                    if ((sp1 == GameStart.StartPunkt.links || sp1 == GameStart.StartPunkt.unten || sp1 == GameStart.StartPunkt.oben)
                        && sp2 != GameStart.StartPunkt.rechts)
                    {
                        sp1 = GameStart.StartPunkt.rechts;
                        elapsedTime = 0f;
                    }
                }
                else
                {
                    if (sp1 == GameStart.StartPunkt.links || sp1 == GameStart.StartPunkt.unten || sp1 == GameStart.StartPunkt.oben)
                    {
                        sp1 = GameStart.StartPunkt.rechts;
                        elapsedTime = 0f;
                    }
                }
            }
            else if ((GamePad.GetState(gs.controllingPlayer).DPad.Left == ButtonState.Pressed || GamePad.GetState(gs.controllingPlayer).ThumbSticks.Left.X < 0) && elapsedTime > 0.3f)
            {
                makeMove = true;
                if (check)
                {
                    if ((sp1 == GameStart.StartPunkt.rechts || sp1 == GameStart.StartPunkt.unten || sp1 == GameStart.StartPunkt.oben)
                        && sp2 != GameStart.StartPunkt.links)
                    {
                        sp1 = GameStart.StartPunkt.links;
                        elapsedTime = 0f;
                    }
                }
                else
                {
                    if (sp1 == GameStart.StartPunkt.rechts || sp1 == GameStart.StartPunkt.unten || sp1 == GameStart.StartPunkt.oben)
                    {
                        sp1 = GameStart.StartPunkt.links;
                        elapsedTime = 0f;
                    }
                }
            }
            // The cue plays and makeMove is cleared only when sound effects are on. With FX off
            // the flag stays set, but it has no other effect.
            if (makeMove)
                if (gs.FX)
                {
                    gs.sBank.PlayCue("cursor");
                    makeMove = false;
                }
        }

        /// <summary>
        /// Draws a centred panel with the given text at 1.5 scale and a green frame around it. It
        /// must be called inside spriteBatch.Begin/End and after drawStr exists; Draw calls it last
        /// so the panel covers the rockets.
        /// </summary>
        void DrawMessage(string mess)
        {
            spriteBatch.Draw(gs.strategy_bl, new Vector2(
                GraphicsDevice.Viewport.Width / 2 - gs.strategy_bl.Width / 2,
                    GraphicsDevice.Viewport.Height / 2 - gs.strategy_bl.Height / 2),
                    Color.White);
            // CenterTextComplete fills drawStr.text, posText and originText, which the next
            // DrawString call reads.
            drawStr.CenterTextComplete(mess);
            spriteBatch.DrawString(gs.font, drawStr.text, drawStr.posText, Color.CornflowerBlue, 0, drawStr.originText, 1.5f, SpriteEffects.None, 0);
            // The frame starts 2 pixels up and left of the panel so it sits just outside its edge.
            drawStr.DrawBorderForRectangle(
                spriteBatch,
                new Vector2(GraphicsDevice.Viewport.Width / 2 - gs.strategy_bl.Width / 2 - 2,
                    GraphicsDevice.Viewport.Height / 2 - gs.strategy_bl.Height / 2 - 2),
                gs.strategy_bl.Width - 1,
                gs.strategy_bl.Height,
                gs.tex_green_hor,
                gs.tex_green_vert);

        }


        /// <summary>
        /// Works only while this screen is the active state, and ends each frame by advancing the
        /// two scroll layers. In single player the choice is local. In multiplayer the code follows
        /// the host/guest handshake described in the comment block below. Every path that loses the
        /// second player disposes the session and returns to the start screen with the online
        /// counters cleared.
        /// </summary>
        public override void Update(GameTime gameTime)
        {
            switch (GameStatesManager.ActState)
            {
                case GameStatesManager.GameStates.ChooseStartPosition:
                    {
                        // On the first frame of a visit the scroll layers, the text helper and the
                        // per-visit state are rebuilt. Clearing the flag stops Draw from doing the
                        // same again in this frame.
                        if (GameStatesManager.IsStateChanged)
                        {
                            scroll = new Scrolling(new List<Texture2D>(
                                    new Texture2D[] 
                                    {    
                                        gs.backgrd1,
                                        gs.backgrd1,
                                        gs.backgrd1,
                                        gs.backgrd1,
                                        gs.backgrd1,
                                        gs.backgrd1,
                                        gs.backgrd1,
                                        gs.backgrd1
                                    })
                                );

                            scrollForward = new Scrolling(new List<Texture2D>(
                                    new Texture2D[] 
                                    {  
                                        gs.tex_std_tile2,
                                        gs.tex_std_tile3,
                                        gs.tex_std_tile5,
                                        gs.tex_std_tile6,
                                        gs.tex_std_tile3,
                                        gs.tex_std_tile6,
                                        gs.tex_std_tile2,
                                        gs.tex_std_tile5
                                    })
                            );
                            drawStr = new UIHelper(gs.font, GraphicsDevice.Viewport.Width, GraphicsDevice.Viewport.Height);
                            // Resets rotations, positions, timers and network flags for this
                            // visit.
                            this.Initialize();
                            GameStatesManager.IsStateChanged = false;
                        }
                        gs.checkProfile();

                        // Accumulated every frame; the input thresholds below compare against it.
                        elapsedTime += (float)gameTime.ElapsedGameTime.TotalSeconds;


                        if (gs.GameMode == ActionPart.GameType.SinglePlayerCampaign)
                        {
                            // No check against the other side here, since there is no second
                            // player in this mode.
                            HandleInput(ref gs.startPointPlayer, ref gs.startPointPlayer2, false);
                            rotationP1 = 0;
                            GetDrawPos(gs.startPointPlayer, ref drawPosP1, ref rotationP1);
                            // The 0.5 second wait after entering the screen or after the last move
                            // keeps an A press still held from the previous screen, or made right
                            // after moving, from confirming at once.
                            if (GamePad.GetState(gs.controllingPlayer).Buttons.A == ButtonState.Pressed && elapsedTime > 0.5f)
                            {
                                gs.newGame = true;
                                if (gs.FX)
                                    gs.sBank.PlayCue("submit");
                                // The music is stopped before the Loading state takes over.
                                MediaPlayer.Stop();
                                GameStatesManager.ActState = GameStatesManager.GameStates.Loading;
                                GameStatesManager.IsStateChanged = true;
                            }
                            else if (GamePad.GetState(gs.controllingPlayer).Buttons.B == ButtonState.Pressed && elapsedTime > 0.3f)
                            {
                                // B goes back to map selection without starting a game.
                                GameStatesManager.ActState = GameStatesManager.GameStates.ChooseMap;
                                GameStatesManager.IsStateChanged = true;
                            }
                        }
                        else if (gs.GameMode == ActionPart.GameType.MultiPlayer)
                        {

                            /*
                              * Server = host = Player1
                            if host:
                                own startposition
                                send startposition
                              * Client = Player2
                            if client:
                                recive startposition from server
                                set own startposition
                                send to server
                             */
                            if (gs.netGame.session.IsHost)
                            {
                                // Before the host confirms it picks its own side freely; the guest
                                // has no side yet.
                                if (!chosenFinish)
                                {
                                    HandleInput(ref gs.startPointPlayer, ref gs.startPointPlayer2, false);
                                    rotationP1 = 0;
                                    GetDrawPos(gs.startPointPlayer, ref drawPosP1, ref rotationP1);

                                    if (GamePad.GetState(gs.controllingPlayer).Buttons.A == ButtonState.Pressed && elapsedTime > 0.4f)
                                    {
                                        // From here on the host only listens for the guest's
                                        // answer, with the waiting overlay shown and the timer
                                        // restarted.
                                        chosenFinish = true;
                                        waitMess = true;
                                        elapsedTime = 0f;
                                        if (gs.FX)
                                            gs.sBank.PlayCue("submit");
                                        startPosMP = (int)gs.startPointPlayer;
                                        // Fewer than two gamers means the guest has left, so the
                                        // session is disposed and nulled and the check just below
                                        // sends the host to the start screen.
                                        if (gs.netGame.session.AllGamers.Count < 2)
                                        {
                                            gs.netGame.session.Dispose();
                                            gs.netGame.session = null;
                                        }

                                        if (gs.netGame.session != null)
                                        {
                                            // Packet layout: packet type as an int, the confirm
                                            // flag, then the chosen side as an int. The reading
                                            // code in both roles takes the fields in this order.
                                            gs.netGame.packetWriter.Write((int)gs.packT);
                                            gs.netGame.packetWriter.Write(chosenFinish);
                                            gs.netGame.packetWriter.Write(startPosMP);

                                            // ReliableInOrder keeps this packet behind any earlier
                                            // ones and resends it if lost, so the guest reads the
                                            // host's only choice packet in sequence.
                                            gs.netGame.session.LocalGamers[0].SendData(gs.netGame.packetWriter, SendDataOptions.ReliableInOrder);
                                            // Sent once; the reliable, in-order delivery is what
                                            // the host relies on here, since it does not resend.
                                            gs.netGame.UpdateNetwork();
                                        }
                                        else
                                        {
                                            gs.elapsedOnline = 0f;
                                            gs.wrongPackets = 0;
                                            GameStatesManager.ActState = GameStatesManager.GameStates.Startscreen;
                                            GameStatesManager.IsStateChanged = true;
                                            gs.newGame = true;
                                        }

                                    }
                                }
                                else
                                {

                                    // Polls every frame after confirming until the guest's packet
                                    // with the confirm flag moves the host to Loading.
                                    foreach (LocalNetworkGamer gamer in gs.netGame.session.LocalGamers)
                                    {
                                        if (gs.netGame.session.AllGamers.Count < 2)
                                        {
                                            gs.netGame.session.Dispose();
                                            gs.netGame.session = null;
                                        }

                                        if (gs.netGame.session != null)
                                        {
                                            // Pumps the session so that newly arrived packets show
                                            // up in IsDataAvailable.
                                            gs.netGame.UpdateNetwork();
                                            while (gamer.IsDataAvailable)
                                            {
                                                NetworkGamer sender;
                                                gamer.ReceiveData(gs.netGame.packetReader, out sender);

                                                //ist das eigene packet,wird verworfen
                                                if (!sender.IsLocal)
                                                {
                                                    try
                                                    {
                                                        // Only packets tagged with this screen's type are
                                                        // read. Others are counted, and more than 10000 of
                                                        // them send the host back to the start screen.
                                                        if (gs.netGame.packetReader.ReadInt32() == (int)gs.packT)
                                                        {
                                                            goNextStep = gs.netGame.packetReader.ReadBoolean();
                                                            startPosMP = gs.netGame.packetReader.ReadInt16();
                                                        }
                                                        else
                                                        {
                                                            gs.wrongPackets++;
                                                            if (gs.wrongPackets > 10000)
                                                            {
                                                                gs.wrongPackets = 0;
                                                                GameStatesManager.ActState = GameStatesManager.GameStates.Startscreen;
                                                                GameStatesManager.IsStateChanged = true;
                                                            }
                                                        }


                                                    }
                                                    catch (Exception ex)
                                                    {
                                                        // A failed read is ignored, and the values from the
                                                        // last good packet remain in goNextStep and
                                                        // startPosMP.
                                                        ex.ToString();
                                                    }

                                                    // On the host, startPointPlayer2 holds the guest's
                                                    // side as last received.
                                                    gs.startPointPlayer2 = (GameStart.StartPunkt)startPosMP;

                                                    // The guest's confirm ends the screen for the host.
                                                    // The break leaves the receive loop, so later queued
                                                    // packets are not read in this frame.
                                                    if (goNextStep)
                                                    {
                                                        waitMess = false;
                                                        gs.newGame = true;
                                                        MediaPlayer.Stop();
                                                        GameStatesManager.ActState = GameStatesManager.GameStates.Loading;
                                                        GameStatesManager.IsStateChanged = true;
                                                        elapsedTime = 0f;
                                                        break;
                                                    }
                                                }
                                            }
                                        }
                                        else
                                        {
                                            gs.elapsedOnline = 0f;
                                            gs.wrongPackets = 0;
                                            GameStatesManager.ActState = GameStatesManager.GameStates.Startscreen;
                                            GameStatesManager.IsStateChanged = true;
                                            gs.newGame = true;
                                        }



                                    }
                                }

                            }
                            else if (!gs.netGame.session.IsHost)
                            {
                                // chosenFinish turns true once the host's confirm packet has
                                // arrived; before that the guest only listens.
                                if (chosenFinish)
                                {

                                    // Both rotations are reset because GetDrawPos adds to them and
                                    // both are recomputed every frame.
                                    rotationP1 = 0;
                                    rotationP2 = 0;
                                    // check = true stops the guest from moving onto the host's
                                    // side held in startPointPlayer2.
                                    HandleInput(ref gs.startPointPlayer, ref gs.startPointPlayer2, true);
                                    // On the guest its own rocket uses the player-2 slot and
                                    // texture, and the host's side is drawn in the player-1 slot.
                                    GetDrawPos(gs.startPointPlayer, ref drawPosP2, ref rotationP2);
                                    GetDrawPos(gs.startPointPlayer2, ref drawPosP1, ref rotationP1);

                                    if (GamePad.GetState(gs.controllingPlayer).Buttons.A == ButtonState.Pressed && elapsedTime > 0.5f)
                                    {
                                        gs.newGame = true;
                                        goNextStep = true;
                                        if (gs.FX)
                                            gs.sBank.PlayCue("submit");
                                        startPosMP = (int)gs.startPointPlayer;
                                        // Adding one frame's time raises gs.elapsedOnline above
                                        // zero, which starts the sending phase below.
                                        gs.elapsedOnline += (float)gameTime.ElapsedGameTime.TotalSeconds;
                                    }

                                    if (gs.netGame.session.AllGamers.Count < 2)
                                    {
                                        gs.netGame.session.Dispose();
                                        gs.netGame.session = null;
                                    }

                                    if (gs.netGame.session != null)
                                    {
                                        // Once the send phase starts, the guest sends its confirm
                                        // flag and side in every frame, so more than one copy
                                        // reaches the host.
                                        if (gs.elapsedOnline > 0f)
                                        {
                                            gs.elapsedOnline += (float)gameTime.ElapsedGameTime.TotalSeconds;
                                            gs.netGame.packetWriter.Write((int)gs.packT);
                                            gs.netGame.packetWriter.Write(goNextStep);
                                            gs.netGame.packetWriter.Write(startPosMP);

                                            gs.netGame.session.LocalGamers[0].SendData(gs.netGame.packetWriter, SendDataOptions.ReliableInOrder);
                                            gs.netGame.UpdateNetwork();
                                            // seltsamer cache, der jedes mal geleert werden muss, weil ansonsten player2 packets bekommt die er nicht benötigt und
                                            // die ab → Absturz
                                            foreach (LocalNetworkGamer gamer in gs.netGame.session.LocalGamers)
                                            {
                                                while (gamer.IsDataAvailable)
                                                {
                                                    NetworkGamer sender;
                                                    gamer.ReceiveData(gs.netGame.packetReader, out sender);
                                                }
                                            }
                                            // After more than one second of sending the guest
                                            // moves to Loading. By then the host has had many
                                            // frames in which to receive one of the packets.
                                            if (gs.elapsedOnline > 1.0f)
                                            {
                                                MediaPlayer.Stop();
                                                GameStatesManager.ActState = GameStatesManager.GameStates.Loading;
                                                GameStatesManager.IsStateChanged = true;
                                                elapsedTime = 0f;
                                            }
                                        }
                                    }
                                    else
                                    {
                                        gs.elapsedOnline = 0f;
                                        gs.wrongPackets = 0;
                                        GameStatesManager.ActState = GameStatesManager.GameStates.Startscreen;
                                        GameStatesManager.IsStateChanged = true;
                                        gs.newGame = true;
                                    }
                                }
                                else
                                {

                                    // Same rule as on the host: with fewer than two gamers the
                                    // session is dropped and the guest returns to the start
                                    // screen.
                                    if (gs.netGame.session.AllGamers.Count < 2)
                                    {
                                        gs.netGame.session.Dispose();
                                        gs.netGame.session = null;
                                    }

                                    if (gs.netGame.session != null)
                                    {
                                        foreach (LocalNetworkGamer gamer in gs.netGame.session.LocalGamers)
                                        {
                                            // Pumped inside the loop over local gamers, so the
                                            // session is updated once per local gamer each frame.
                                            gs.netGame.UpdateNetwork();

                                            while (gamer.IsDataAvailable)
                                            {
                                                NetworkGamer sender;
                                                gamer.ReceiveData(gs.netGame.packetReader, out sender);

                                                //ist das eigene packet,wird verworfen
                                                if (!sender.IsLocal)
                                                {
                                                    try
                                                    {
                                                        if (gs.netGame.packetReader.ReadInt32() == (int)gs.packT)
                                                        {
                                                            // On the guest the host's confirm flag is stored in
                                                            // chosenFinish, so receiving it switches the guest
                                                            // to its choosing branch on the next frame.
                                                            chosenFinish = gs.netGame.packetReader.ReadBoolean();
                                                            startPosMP = gs.netGame.packetReader.ReadInt16();
                                                        }
                                                        else
                                                        {
                                                            gs.wrongPackets++;
                                                            if (gs.wrongPackets > 10000)
                                                            {
                                                                gs.wrongPackets = 0;
                                                                GameStatesManager.ActState = GameStatesManager.GameStates.Startscreen;
                                                                GameStatesManager.IsStateChanged = true;
                                                            }
                                                        }
                                                    }
                                                    catch { }

                                                    // The host's side becomes startPointPlayer2.
                                                    gs.startPointPlayer2 = (GameStart.StartPunkt)startPosMP;
                                                    // The guest is given a random side different from
                                                    // the host's, so the two rockets never start on the
                                                    // same side. This runs again for every packet from
                                                    // the host until it confirms.
                                                    SetNewStartPos(gs.startPointPlayer2);
                                                    if (chosenFinish)
                                                    {
                                                        // The host has confirmed, so the overlay is removed
                                                        // and the guest can choose.
                                                        waitMess = false;
                                                    }

                                                }

                                            }
                                        }
                                    }
                                    else
                                    {
                                        gs.elapsedOnline = 0f;
                                        gs.wrongPackets = 0;
                                        GameStatesManager.ActState = GameStatesManager.GameStates.Startscreen;
                                        GameStatesManager.IsStateChanged = true;
                                        gs.newGame = true;
                                    }
                                }

                            }
                        }

                        // The foreground layer moves at twice the speed of the background (8
                        // against 4), which gives a parallax effect.
                        scroll.Update(gameTime, 4f, 0);
                        scrollForward.Update(gameTime, 8f, 0);
                        base.Update(gameTime);
                        break;
                    }
                default:
                    break;
            }
        }


        /// <summary>
        /// Renders the screen back to front, in the order the calls are made: scroll layers, top
        /// strip, title, map, bottom strip, rockets, A-button icon, then the optional waiting
        /// panel.
        /// </summary>
        public override void Draw(GameTime gameTime)
        {
            switch (GameStatesManager.ActState)
            {
                case GameStatesManager.GameStates.ChooseStartPosition:
                    {
                        // Repeats Update's per-visit setup for the case where Draw runs first
                        // after a state switch; whichever of the two runs first clears the flag.
                        if (GameStatesManager.IsStateChanged)
                        {
                            scroll = new Scrolling(new List<Texture2D>(
                                new Texture2D[] 
                                {    
                                    gs.backgrd1,
                                    gs.backgrd1,
                                    gs.backgrd1,
                                    gs.backgrd1,
                                    gs.backgrd1,
                                    gs.backgrd1,
                                    gs.backgrd1,
                                    gs.backgrd1
                                })
                            );

                            scrollForward = new Scrolling(new List<Texture2D>(
                                new Texture2D[] 
                                {     
                                    gs.tex_std_tile2,
                                    gs.tex_std_tile3,
                                    gs.tex_std_tile5,
                                    gs.tex_std_tile6,
                                    gs.tex_std_tile3,
                                    gs.tex_std_tile6,
                                    gs.tex_std_tile2,
                                    gs.tex_std_tile5
                                })
                            );

                            drawStr = new UIHelper(gs.font, GraphicsDevice.Viewport.Width, GraphicsDevice.Viewport.Height);
                            this.Initialize();
                            GameStatesManager.IsStateChanged = false;
                        }
                        GraphicsDevice.Clear(Color.Black);
                        // With Deferred sorting the sprites appear in call order, and the
                        // layerDepth values passed below have no effect.
                        spriteBatch.Begin(SpriteSortMode.Deferred, BlendState.AlphaBlend);

                        // Das Scrollen wird aufgerufen
                        scroll.Draw(gameTime, spriteBatch);
                        scrollForward.Draw(gameTime, spriteBatch);


                        // Tiles the strip texture along the top at steps of a sixth of the
                        // viewport width. With a width of 1280 the step is 213, so copies are
                        // drawn at x = 0, 213, ..., 1278, seven in all.
                        for (int i = 0; i <= GraphicsDevice.Viewport.Width; i += GraphicsDevice.Viewport.Width / 6)
                        {
                            spriteBatch.Draw(strategy_bl, new Vector2(i, 0), Color.White);
                        }

                        // The title is centred horizontally at y = 60.
                        drawStr.CenterTextOnX("Choose your Startposition", 60);
                        spriteBatch.DrawString(gs.font, drawStr.text, drawStr.posText, Color.CornflowerBlue, 0, drawStr.originText, 1f, SpriteEffects.None, 0);

                        // Top-left corner for the map at half scale, chosen so its centre falls on
                        // the viewport centre. With a 1280x720 viewport and an 800x600 map this
                        // gives (440, 210), and the drawn map spans to (840, 510).
                        Vector2 mapPos = new Vector2(GraphicsDevice.Viewport.Width / 2 - gs.tex_map.Width / 4, GraphicsDevice.Viewport.Height / 2 - gs.tex_map.Height / 4);

                        spriteBatch.Draw(gs.tex_map, mapPos, null, Color.White, 0f, new Vector2(0, 0), 0.5f, SpriteEffects.None, 1);

                        for (int i = 0; i <= GraphicsDevice.Viewport.Width; i += GraphicsDevice.Viewport.Width / 6)
                        {
                            // The same strip is repeated along the bottom edge, aligned to the
                            // viewport's last pixel row.
                            spriteBatch.Draw(strategy_bl, new Vector2(i, GraphicsDevice.Viewport.Height - strategy_bl.Height), Color.White);
                        }

                        // player 1 rakete
                        if (drawPosP1 != Vector2.Zero)
                        {
                            spriteBatch.Draw(gs.tex_rocket, drawPosP1, null, Color.White, rotationP1, new Vector2(0, 0), 1, SpriteEffects.None, 1);
                        }

                        // player2 rakete
                        if (gs.GameMode == ActionPart.GameType.MultiPlayer
                            && drawPosP2 != Vector2.Zero)
                        {
                            spriteBatch.Draw(gs.tex_rocket2, drawPosP2, null, Color.White, rotationP2, new Vector2(0, 0), 1, SpriteEffects.None, 1);
                        }

                        // The A-button icon sits at one twelfth of the viewport width from the
                        // left and is centred vertically.
                        spriteBatch.Draw(gs.tex_buttonA, 
                            new Vector2(GraphicsDevice.Viewport.Width/12,
                                            GraphicsDevice.Viewport.Height/2-gs.tex_buttonA.Height/2), Color.White);

                        // Drawn after everything else, so the panel covers the map and the rockets
                        // while the player waits.
                        if (waitMess)
                        {
                            DrawMessage("Please wait");
                        }
                        spriteBatch.End();
                        base.Draw(gameTime);
                        break;
                    }
                default:
                    break;
            }
        }
    }
}
