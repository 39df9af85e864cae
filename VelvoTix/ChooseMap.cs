/*
 * Runs the star-map selection screen. A gamepad-driven cursor moves among eight star systems, and
 * on confirmation the chosen system's texture goes into gs.tex_map and its Map entry into
 * gs.ChosenMap before the state switches to ChooseStartPosition. Update and Draw act only while
 * ActState is ChooseMap. Whichever of them first sees IsStateChanged rebuilds the text helper and
 * scrolling background and calls Initialize, which puts the cursor back on Zeron. In single player
 * a choice is accepted only when the map's stage does not exceed gs.level. In multiplayer the host
 * picks and keeps sending packets, while the client shows a wait message until a packet with a
 * false flag arrives.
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
    /// The cursor state lives in star. The elapsedTime field is shared by HandleInput and the A and
    /// B checks in Update, and it enforces a gap of more than 0.3 seconds between accepted inputs.
    /// In multiplayer, waitMess both blocks input and decides whether the wait message is drawn.
    /// </summary>
    class ChooseMap:DrawableGameComponent
    {
        // Attributes
        List<RenbeRen.Map> maps;
        /// <summary>
        /// Created in LoadContent and used by Draw and DrawMessage, which both run between Begin
        /// and End.
        /// </summary>
        SpriteBatch spriteBatch;
        /// <summary>
        /// Not set in LoadContent; it is created in the entry blocks of Update and Draw, so Draw
        /// and DrawMessage depend on one of those blocks having run after the state change.
        /// </summary>
        UIHelper drawStr;

        /// <summary>
        /// Member names must equal the name field of entries in maps, because MapIsChosen matches
        /// them through star.ToString(). Values run from 1 to 8 and are sent to the other side as
        /// ints; 0 is not a member, and the client treats a received 0 as no choice yet.
        /// </summary>
        public enum StarMap
        {
            Zeron = 1,
            Dekol = 2,
            Koragi = 3,
            Qualik = 4,
            Chesa = 5,
            Melen = 6,
            Kopro = 7,
            Bromo = 8
        }

        // GameStart-Object to all shared data
        public GameStart gs;

        // For the starmap
        Texture2D starmap;
        /// <summary>
        /// Background built on each entry from eight tile textures, some of them repeated; updated
        /// in Update and drawn first in Draw, so everything else is drawn over it.
        /// </summary>
        Scrolling scroll;
        /// <summary>
        /// Current cursor position; it selects the highlighted border and the name label drawn in
        /// Draw, and it is the value sent to the client.
        /// </summary>
        StarMap star;
        /// <summary>
        /// Seconds since the last accepted cursor move or single-player confirmation; Update adds
        /// the frame time, and every input test requires it to exceed 0.3.
        /// </summary>
        float elapsedTime;

        /// <summary>
        /// Lock image drawn over systems that gs.level has not yet unlocked.
        /// </summary>
        Texture2D tex_levelNotFree;

        // variables for multiplayer
        bool waitMess;
        /// <summary>
        /// Set to true in multiplayer Initialize and only used as the flag written into pre-choice
        /// packets, which keeps the client waiting.
        /// </summary>
        bool keepWaiting;
        /// <summary>
        /// Set by any cursor move in HandleInput and cleared only when the cursor cue plays at the
        /// end of that method.
        /// </summary>
        bool makeMove;

        /// <summary>
        /// Keeps the GameStart reference, which gives access to shared textures, fonts, sound,
        /// network session and the chosen map.
        /// </summary>
        public ChooseMap(GameStart game)
            : base(game)
        {
            gs = game;
        }
        protected override void LoadContent()
        {          
            // Screen Initialization
            spriteBatch = new SpriteBatch(this.Game.GraphicsDevice);
                  
            // Get Map information
            maps = new List<RenbeRen.Map>();
            // The map list comes from the content pipeline; GetMap and MapIsChosen search it for
            // the entry whose name equals the current enum name.
            maps = this.Game.Content.Load<List<RenbeRen.Map>>("Maps/ChooseMap");

            // Load the image for maps, which are not available yet
            tex_levelNotFree = Game.Content.Load<Texture2D>("Textures/ButtonImages/MapTransLevel");

            // For the starmap
            starmap = Game.Content.Load<Texture2D>("Textures/Planets/Sternensysteme/Sternenkarte");
            

            base.LoadContent();
        }

        /// <summary>
        /// Runs on each entry to this screen, not just once, so the cursor, timer and network flags
        /// start fresh every time.
        /// </summary>
        public override void Initialize()
        {
            star = StarMap.Zeron;
            elapsedTime = 0;

            base.Initialize();

            waitMess = false;
            // Restarts the count of foreign packets that, once past 10000 on the client, sends the
            // game back to the start screen.
            gs.wrongPackets = 0;
            makeMove = false;

            if (gs.GameMode == ActionPart.GameType.MultiPlayer)
            {
                keepWaiting = true;
                // Stamps outgoing packets as ChooseMap packets; the client ignores any packet
                // whose first int differs.
                gs.packT = GameStart.packetType.ChooseMap;

                // The host makes the choice and so starts unblocked, while the client starts in
                // the waiting state and shows the wait message until the host's chosen-map packet
                // arrives.
                if (gs.netGame.session.IsHost)
                    waitMess = false;
                else
                    waitMess = true;
            }
        }

        /// <summary>
        /// Returns the entry whose name matches the current star and also stores it in
        /// gs.ChosenMap. When no name matches, ret ends as the last list element and gs.ChosenMap
        /// is unchanged; with an empty list the freshly constructed Map is returned.
        /// </summary>
        RenbeRen.Map GetMap()

        {
            RenbeRen.Map ret = new RenbeRen.Map();
            for (int i = 0; i != maps.Count; ++i)
            {
                // ret is overwritten on every pass, which is why a failed search yields the last
                // element rather than the new Map.
                ret = maps[i];
                if (ret.name == star.ToString())
                {
                    gs.ChosenMap = maps[i];
                    break;
                }
            }
            return ret;
        }

        /// <summary>
        /// Moves the cursor along a fixed neighbour graph that depends on the current star, using
        /// either the D-pad or the left stick. The blocks are sequential ifs, not else-ifs, so a
        /// move can change star before the next block is tested. Resetting elapsedTime to 0 on each
        /// move stops any later test, since all of them require more than 0.3. For example, Zeron
        /// with D-pad Down moves to Melen, and the Melen block in the same call then fails its time
        /// test. At most one move happens per call, and the first matching test wins.
        /// </summary>
        void HandleInput(ref float elapsedTime)
        {
            // Zeron is the hub: straight stick directions need the other axis to be exactly 0, and
            // the four diagonals each lead to a different system.
            if (star == StarMap.Zeron)
            {
                // Stick straight down (X exactly 0) or D-pad Down goes to Melen; a stick pushed
                // down and right instead falls through to the Kopro test below.
                if ((GamePad.GetState(gs.controllingPlayer).DPad.Down == ButtonState.Pressed ||
                    GamePad.GetState(gs.controllingPlayer).ThumbSticks.Left.X == 0 && GamePad.GetState(gs.controllingPlayer).ThumbSticks.Left.Y < 0) &&
                    elapsedTime > 0.3f)
                {
                    makeMove = true;
                    star = StarMap.Melen;
                    elapsedTime = 0;

                }

                if ((GamePad.GetState(gs.controllingPlayer).DPad.Right == ButtonState.Pressed ||
                    GamePad.GetState(gs.controllingPlayer).ThumbSticks.Left.X > 0 && GamePad.GetState(gs.controllingPlayer).ThumbSticks.Left.Y == 0) &&
                    elapsedTime > 0.3f)
                {
                    makeMove = true;
                    star = StarMap.Bromo;
                    elapsedTime = 0;

                }

                if ((GamePad.GetState(gs.controllingPlayer).DPad.Left == ButtonState.Pressed ||
                    GamePad.GetState(gs.controllingPlayer).ThumbSticks.Left.X < 0 && GamePad.GetState(gs.controllingPlayer).ThumbSticks.Left.Y == 0) &&
                    elapsedTime > 0.3f)
                {
                    makeMove = true;
                    star = StarMap.Dekol;
                    elapsedTime = 0;

                }

                // D-pad Up and the up-right diagonal both lead to Koragi; a straight-up stick with
                // X at 0 matches no test here.
                if ((GamePad.GetState(gs.controllingPlayer).DPad.Up == ButtonState.Pressed ||
                    GamePad.GetState(gs.controllingPlayer).ThumbSticks.Left.X > 0 && GamePad.GetState(gs.controllingPlayer).ThumbSticks.Left.Y > 0) &&
                    elapsedTime > 0.3f)
                {
                    makeMove = true;
                    star = StarMap.Koragi;
                    elapsedTime = 0;

                }

                if ((GamePad.GetState(gs.controllingPlayer).ThumbSticks.Left.X < 0 && GamePad.GetState(gs.controllingPlayer).ThumbSticks.Left.Y > 0) &&
                    elapsedTime > 0.3f)
                {
                    makeMove = true;
                    star = StarMap.Qualik;
                    elapsedTime = 0;

                }

                if ((GamePad.GetState(gs.controllingPlayer).ThumbSticks.Left.X > 0 && GamePad.GetState(gs.controllingPlayer).ThumbSticks.Left.Y < 0) &&
                    elapsedTime > 0.3f)
                {
                    makeMove = true;
                    star = StarMap.Kopro;
                    elapsedTime = 0;

                }

                if ((GamePad.GetState(gs.controllingPlayer).ThumbSticks.Left.X < 0 && GamePad.GetState(gs.controllingPlayer).ThumbSticks.Left.Y < 0) &&
                    elapsedTime > 0.3f)
                {
                    makeMove = true;
                    star = StarMap.Chesa;
                    elapsedTime = 0;

                }
            }

            // From Dekol the stick tests ignore the other axis, so any downward push goes to Chesa
            // even if it also points right, because Down is tested first.
            if (star == StarMap.Dekol)
            {
                if ((GamePad.GetState(gs.controllingPlayer).DPad.Down == ButtonState.Pressed ||
                    GamePad.GetState(gs.controllingPlayer).ThumbSticks.Left.Y < 0) &&
                    elapsedTime > 0.3f)
                {
                    makeMove = true;
                    star = StarMap.Chesa;
                    elapsedTime = 0;

                }

                if ((GamePad.GetState(gs.controllingPlayer).DPad.Right == ButtonState.Pressed ||
                     GamePad.GetState(gs.controllingPlayer).ThumbSticks.Left.X > 0) &&
                    elapsedTime > 0.3f)
                {
                    makeMove = true;
                    star = StarMap.Zeron;
                    elapsedTime = 0;

                }

                if ((GamePad.GetState(gs.controllingPlayer).DPad.Up == ButtonState.Pressed ||
                     GamePad.GetState(gs.controllingPlayer).ThumbSticks.Left.Y > 0) &&
                    elapsedTime > 0.3f)
                {
                    makeMove = true;
                    star = StarMap.Qualik;
                    elapsedTime = 0;
                }
            }

            // Qualik has only two exits, down to Dekol and right to Zeron.
            if (star == StarMap.Qualik)
            {
                if ((GamePad.GetState(gs.controllingPlayer).DPad.Down == ButtonState.Pressed ||
                    GamePad.GetState(gs.controllingPlayer).ThumbSticks.Left.Y < 0) &&
                    elapsedTime > 0.3f)
                {
                    makeMove = true;
                    star = StarMap.Dekol;
                    elapsedTime = 0;

                }

                if ((GamePad.GetState(gs.controllingPlayer).DPad.Right == ButtonState.Pressed ||
                     GamePad.GetState(gs.controllingPlayer).ThumbSticks.Left.X > 0) &&
                    elapsedTime > 0.3f)
                {
                    makeMove = true;
                    star = StarMap.Zeron;
                    elapsedTime = 0;

                }
            }

            // From Chesa, straight up goes to Dekol, straight right goes to Melen, and only the
            // up-right diagonal reaches Zeron.
            if (star == StarMap.Chesa)
            {
                if ((GamePad.GetState(gs.controllingPlayer).DPad.Up == ButtonState.Pressed ||
                    GamePad.GetState(gs.controllingPlayer).ThumbSticks.Left.Y > 0 &&
                    GamePad.GetState(gs.controllingPlayer).ThumbSticks.Left.X == 0) &&
                    elapsedTime > 0.3f)
                {
                    makeMove = true;
                    star = StarMap.Dekol;
                    elapsedTime = 0;
                }

                if ((GamePad.GetState(gs.controllingPlayer).DPad.Right == ButtonState.Pressed ||
                    (GamePad.GetState(gs.controllingPlayer).ThumbSticks.Left.Y == 0 && GamePad.GetState(gs.controllingPlayer).ThumbSticks.Left.X > 0)) &&
                    elapsedTime > 0.3f)
                {
                    makeMove = true;
                    star = StarMap.Melen;
                    elapsedTime = 0;

                }

                if ((GamePad.GetState(gs.controllingPlayer).ThumbSticks.Left.Y > 0 && GamePad.GetState(gs.controllingPlayer).ThumbSticks.Left.X > 0) &&
                    elapsedTime > 0.3f)
                {
                    makeMove = true;
                    star = StarMap.Zeron;
                    elapsedTime = 0;
                }
            }

            // Melen sits under Zeron, with Chesa to its left and Kopro to its right.
            if (star == StarMap.Melen)
            {
                if ((GamePad.GetState(gs.controllingPlayer).DPad.Up == ButtonState.Pressed ||
                    GamePad.GetState(gs.controllingPlayer).ThumbSticks.Left.Y > 0) &&
                    elapsedTime > 0.3f)
                {
                    makeMove = true;
                    star = StarMap.Zeron;
                    elapsedTime = 0;
                }

                if ((GamePad.GetState(gs.controllingPlayer).DPad.Left == ButtonState.Pressed ||
                    GamePad.GetState(gs.controllingPlayer).ThumbSticks.Left.X < 0) &&
                    elapsedTime > 0.3f)
                {
                    makeMove = true;
                    star = StarMap.Chesa;
                    elapsedTime = 0;

                }

                if ((GamePad.GetState(gs.controllingPlayer).DPad.Right == ButtonState.Pressed ||
                    GamePad.GetState(gs.controllingPlayer).ThumbSticks.Left.X > 0) &&
                    elapsedTime > 0.3f)
                {
                    makeMove = true;
                    star = StarMap.Kopro;
                    elapsedTime = 0;

                }
            }

            if (star == StarMap.Kopro)
            {
                // Up, or up-right with X at or above 0, goes to Bromo; up-left is left to the
                // Zeron test below.
                if ((GamePad.GetState(gs.controllingPlayer).DPad.Up == ButtonState.Pressed ||
                    GamePad.GetState(gs.controllingPlayer).ThumbSticks.Left.Y > 0 &&
                    (GamePad.GetState(gs.controllingPlayer).ThumbSticks.Left.X == 0 ||
                    GamePad.GetState(gs.controllingPlayer).ThumbSticks.Left.X > 0)) &&
                    elapsedTime > 0.3f)
                {
                    makeMove = true;
                    star = StarMap.Bromo;
                    elapsedTime = 0;
                }

                // Left, or down-left with Y at or below 0, goes back to Melen.
                if ((GamePad.GetState(gs.controllingPlayer).DPad.Left == ButtonState.Pressed ||
                    GamePad.GetState(gs.controllingPlayer).ThumbSticks.Left.X < 0 &&
                    (GamePad.GetState(gs.controllingPlayer).ThumbSticks.Left.Y == 0 ||
                    GamePad.GetState(gs.controllingPlayer).ThumbSticks.Left.Y < 0)) &&
                    elapsedTime > 0.3f)
                {
                    makeMove = true;
                    star = StarMap.Melen;
                    elapsedTime = 0;

                }

                if ((GamePad.GetState(gs.controllingPlayer).ThumbSticks.Left.Y > 0 &&
                    GamePad.GetState(gs.controllingPlayer).ThumbSticks.Left.X < 0) &&
                    elapsedTime > 0.3f)
                {
                    makeMove = true;
                    star = StarMap.Zeron;
                    elapsedTime = 0;
                }
            }

            // Bromo links up to Koragi, left to Zeron and down to Kopro.
            if (star == StarMap.Bromo)
            {
                if ((GamePad.GetState(gs.controllingPlayer).DPad.Up == ButtonState.Pressed ||
                    GamePad.GetState(gs.controllingPlayer).ThumbSticks.Left.Y > 0) &&
                    elapsedTime > 0.3f)
                {
                    makeMove = true;
                    star = StarMap.Koragi;
                    elapsedTime = 0;

                }

                if ((GamePad.GetState(gs.controllingPlayer).DPad.Left == ButtonState.Pressed ||
                    GamePad.GetState(gs.controllingPlayer).ThumbSticks.Left.X < 0) &&
                    elapsedTime > 0.3f)
                {
                    makeMove = true;
                    star = StarMap.Zeron;
                    elapsedTime = 0;

                }

                if ((GamePad.GetState(gs.controllingPlayer).DPad.Down == ButtonState.Pressed ||
                    GamePad.GetState(gs.controllingPlayer).ThumbSticks.Left.Y < 0) &&
                    elapsedTime > 0.3f)
                {
                    makeMove = true;
                    star = StarMap.Kopro;
                    elapsedTime = 0;
                }
            }

            // Koragi is a corner with exits only left to Zeron and down to Bromo.
            if (star == StarMap.Koragi)
            {
                if ((GamePad.GetState(gs.controllingPlayer).DPad.Left == ButtonState.Pressed ||
                    GamePad.GetState(gs.controllingPlayer).ThumbSticks.Left.X < 0) &&
                    elapsedTime > 0.3f)
                {
                    makeMove = true;
                    star = StarMap.Zeron;
                    elapsedTime = 0;
                }

                if ((GamePad.GetState(gs.controllingPlayer).DPad.Down == ButtonState.Pressed ||
                    GamePad.GetState(gs.controllingPlayer).ThumbSticks.Left.Y < 0) &&
                    elapsedTime > 0.3f)
                {
                    makeMove = true;
                    star = StarMap.Bromo;
                    elapsedTime = 0;
                }
            }

            // The cursor cue plays once per call in which a move happened, and only when sound
            // effects are on.
            if (makeMove && gs.FX)
            {
                gs.sBank.PlayCue("cursor");
                makeMove = false;
            }
        }

        /// <summary>
        /// Draws a centred panel with the given text and a green border. The border origin is 2
        /// pixels up and left of the panel so that it surrounds the panel's edge. It must be called
        /// between spriteBatch.Begin and End, after drawStr has been created.
        /// </summary>
        void DrawMessage(string mess)
        {
            // Draw the Message
            spriteBatch.Draw(gs.strategy_bl,
                        new Vector2((this.GraphicsDevice.Viewport.Width / 2) - (gs.strategy_bl.Width / 2),
                                (this.GraphicsDevice.Viewport.Height / 2) - (gs.strategy_bl.Height / 2)),
                                Color.White);

            // The helper computes the centred position and origin, which the following DrawString
            // reads back from drawStr.
            drawStr.CenterTextComplete(mess); 
            spriteBatch.DrawString(gs.font, drawStr.text, drawStr.posText, 
                Color.CornflowerBlue, 0, drawStr.originText, 1.5f, SpriteEffects.None, 0);

            // Draw Border
            drawStr.DrawBorderForRectangle(spriteBatch,
                new Vector2((this.GraphicsDevice.Viewport.Width / 2) - (gs.strategy_bl.Width / 2) - 2,
                (this.GraphicsDevice.Viewport.Height / 2) - (gs.strategy_bl.Height / 2) - 2),
                gs.strategy_bl.Width - 1, gs.strategy_bl.Height, gs.tex_green_hor, gs.tex_green_vert);
        }
        /// <summary>
        /// Commits the current star: it loads that system's texture into gs.tex_map, then sets
        /// gs.ChosenMap to the list entry named like the enum member. For example, star Kopro loads
        /// the Kopro texture and picks the entry named "Kopro". If no entry matches, gs.ChosenMap
        /// keeps its earlier value.
        /// </summary>
        void MapIsChosen()
        {
            switch (star)
            {
                case StarMap.Bromo:
                    gs.tex_map = Game.Content.Load<Texture2D>("Textures/Planets/Sternensysteme/Bromo");
                    break;

                case StarMap.Chesa:
                    gs.tex_map = Game.Content.Load<Texture2D>("Textures/Planets/Sternensysteme/Chesa");
                    break;

                case StarMap.Dekol:
                    gs.tex_map = Game.Content.Load<Texture2D>("Textures/Planets/Sternensysteme/Dekol");
                    break;

                case StarMap.Kopro:
                    gs.tex_map = Game.Content.Load<Texture2D>("Textures/Planets/Sternensysteme/Kopro");
                    break;

                case StarMap.Koragi:
                    gs.tex_map = Game.Content.Load<Texture2D>("Textures/Planets/Sternensysteme/Koragi");
                    break;

                case StarMap.Melen:
                    gs.tex_map = Game.Content.Load<Texture2D>("Textures/Planets/Sternensysteme/Melen");
                    break;

                case StarMap.Qualik:
                    gs.tex_map = Game.Content.Load<Texture2D>("Textures/Planets/Sternensysteme/Qualik");
                    break;

                case StarMap.Zeron:
                    gs.tex_map = Game.Content.Load<Texture2D>("Textures/Planets/Sternensysteme/Zeron");
                    break;
            }
            // The same name match as GetMap, but here a failed search leaves gs.ChosenMap
            // untouched.
            for (int i = 0; i != maps.Count; ++i)
            {
                RenbeRen.Map map = maps[i];
                if (map.name == star.ToString())
                {
                    gs.ChosenMap = maps[i];
                    break;
                }
            }
        }

        /// <summary>
        /// Per-frame logic for this screen, split by game mode. Multiplayer is split again into the
        /// host path, where waitMess is false, and the client path. Single player needs no network,
        /// and a locked map simply fails the stage test and leaves the player on the screen.
        /// </summary>
        public override void Update(GameTime gameTime)
        {
            if (GameStatesManager.ActState == GameStatesManager.GameStates.ChooseMap)
            {
                // First frame after entering the screen: builds per-entry objects and resets state
                // through Initialize, then clears the flag so this runs once per entry.
                if (GameStatesManager.IsStateChanged)
                {
                    drawStr = new UIHelper(gs.font, this.GraphicsDevice.Viewport.Width,
                                                    this.GraphicsDevice.Viewport.Height);

                    this.scroll = new Scrolling(new List<Texture2D> {(gs.tex_std_tile2), (gs.tex_std_tile3), (gs.tex_std_tile5),
                            (gs.tex_std_tile6), (gs.tex_std_tile3), (gs.tex_std_tile6),(gs.tex_std_tile2), (gs.tex_std_tile5)});
                    this.Initialize();
                    GameStatesManager.IsStateChanged = false;
                }
                gs.checkProfile();

                // Frame time is added before input is handled, so a press counts once more than
                // 0.3 seconds have gone by since the last accepted input.
                elapsedTime += (float)gameTime.ElapsedGameTime.TotalSeconds;

                scroll.Update(gameTime, 2, 0);

                

                // Host side: choose, then keep sending the choice for about three seconds. Client
                // side: drain packets until the host's choice arrives.
                if (gs.GameMode == ActionPart.GameType.MultiPlayer)
                {
                    if (!waitMess)
                    {
                        // The cursor stays on the chosen map while its 3-second send window runs.
                        if (gs.elapsedOnline == 0)
                            HandleInput(ref elapsedTime);
                        // elapsedTime is not reset here, so while A is held this branch repeats
                        // each frame, calling MapIsChosen again and adding to elapsedOnline, and
                        // no chosen-map packet is sent until A is released.
                        if ((GamePad.GetState(gs.controllingPlayer).Buttons.A == ButtonState.Pressed) && elapsedTime > 0.3f)
                        {
                            MapIsChosen();
                            if (gs.FX)
                            {
                                gs.sBank.PlayCue("submit");
                            }
                            // A non-zero elapsedOnline both starts the send window and turns off
                            // HandleInput for the following frames.
                            gs.elapsedOnline += (float)gameTime.ElapsedGameTime.TotalSeconds;
                        }
                        else if (gs.elapsedOnline > 0)
                        {
                            // Each frame after A is released, the host sends type, false and the
                            // star value reliably. At about 60 frames per second, the window over
                            // 3 seconds gives roughly 180 such packets.
                            gs.elapsedOnline += (float)gameTime.ElapsedGameTime.TotalSeconds;
                            gs.netGame.packetWriter.Write((int)gs.packT);
                            gs.netGame.packetWriter.Write(waitMess);
                            gs.netGame.packetWriter.Write((int)star);
                            gs.netGame.session.LocalGamers[0].SendData(gs.netGame.packetWriter, Microsoft.Xna.Framework.Net.SendDataOptions.Reliable);
                            gs.netGame.UpdateNetwork();

                            // Once past 3 seconds the host resets elapsedOnline, so the next entry
                            // starts with input enabled, and then moves on.
                            if (gs.elapsedOnline > 3)
                            {
                                gs.elapsedOnline = 0;
                                GameStatesManager.ActState = GameStatesManager.GameStates.ChooseStartPosition;
                                GameStatesManager.IsStateChanged = true;
                            }
                        }
                        else
                        {
                            // Until a choice is made, the host sends true (keepWaiting) and 0 as the map
                            // value. This keeps the client waiting without changing its star.
                            gs.netGame.packetWriter.Write((int)gs.packT);
                            gs.netGame.packetWriter.Write(keepWaiting);
                            gs.netGame.packetWriter.Write(0);
                            gs.netGame.session.LocalGamers[0].SendData(gs.netGame.packetWriter, Microsoft.Xna.Framework.Net.SendDataOptions.Reliable);
                            gs.netGame.UpdateNetwork();
                        }

                        // Packets waiting on the host side are read and their contents ignored.
                        foreach (Microsoft.Xna.Framework.Net.LocalNetworkGamer gamer in gs.netGame.session.LocalGamers)
                        {
                            while (gamer.IsDataAvailable)
                            {
                                Microsoft.Xna.Framework.Net.NetworkGamer sender;

                                gamer.ReceiveData(gs.netGame.packetReader, out sender);
                            }
                        }
                    }
                    else
                    {
                        foreach (Microsoft.Xna.Framework.Net.LocalNetworkGamer gamer in gs.netGame.session.LocalGamers)
                        {
                            // The network is pumped inside the per-gamer loop, before checking for
                            // data, so newly arrived packets can be read in the same frame.
                            gs.netGame.UpdateNetwork();
                            while (gamer.IsDataAvailable)
                            {
                                Microsoft.Xna.Framework.Net.NetworkGamer sender;

                                // Read the data from the buffer.

                                gamer.ReceiveData(gs.netGame.packetReader, out sender);
                                // Discard packets sent by the local gamer: we already know their state!

                                try
                                {
                                    // The first int is the packet type; only ChooseMap packets are
                                    // read further, and others count toward wrongPackets.
                                    if (gs.netGame.packetReader.ReadInt32() == (int)gs.packT)
                                    {
                                        // The flag is taken from the packet before checking the
                                        // sender, so it changes waitMess whoever sent it.
                                        waitMess = gs.netGame.packetReader.ReadBoolean();

                                        // For a local sender, continue skips the star update and
                                        // the transition check for that packet.
                                        if (sender.IsLocal)
                                        {
                                            continue;
                                        }
                                        int enumVal = gs.netGame.packetReader.ReadInt16();

                                        // 0 means the host has not chosen yet, so the client's
                                        // star stays as it is. For example, a host choice of Bromo
                                        // arrives as 8, and the client sets star to Bromo and
                                        // loads its map.
                                        if (enumVal != 0)
                                        {
                                            star = (StarMap)enumVal;
                                            MapIsChosen();
                                        }
                                    }
                                    else
                                    {
                                        // Counts packets of another type; after more than 10000
                                        // the client gives up and returns to the start screen.
                                        gs.wrongPackets++;
                                        if (gs.wrongPackets > 10000)
                                        {
                                            gs.wrongPackets = 0;
                                            GameStatesManager.ActState = GameStatesManager.GameStates.Startscreen;
                                            GameStatesManager.IsStateChanged = true;
                                        }
                                    }

                                    // A false flag comes only in the host's chosen-map packets, so
                                    // the client moves on in the same packet that delivered the
                                    // star value.
                                    if (!waitMess)
                                    {
                                        gs.elapsedOnline = 0;
                                        GameStatesManager.ActState = GameStatesManager.GameStates.ChooseStartPosition;
                                        GameStatesManager.IsStateChanged = true;
                                    }
                                }
                                catch (Exception e)
                                {
                                    // Any exception while reading a packet is caught here, and the
                                    // loop moves on to the next waiting packet.
                                    e.ToString();
                                }
                            }
                        }
                    }
                }

                // Single player: move the cursor, press A to confirm, press B to go back.
                if (gs.GameMode == ActionPart.GameType.SinglePlayerCampaign)
                {
                    HandleInput(ref elapsedTime);

                    // Map chosen -> start the game
                    if ((GamePad.GetState(gs.controllingPlayer).Buttons.A == ButtonState.Pressed) && elapsedTime > 0.3f)
                    {
                        MapIsChosen();
                        elapsedTime = 0f;
                        if (gs.FX)
                        {
                            gs.sBank.PlayCue("submit");
                        }
                        // The map is entered only if its stage is at most the player's level. For
                        // example, at level 3 a stage-3 map starts, and a stage-4 map keeps the
                        // player on this screen. The texture and gs.ChosenMap have already been
                        // replaced by MapIsChosen.
                        if (gs.ChosenMap.stage <= gs.level)
                        {   
                            GameStatesManager.ActState = GameStatesManager.GameStates.ChooseStartPosition;
                            GameStatesManager.IsStateChanged = true;
                        }
                    }
                    else if ((GamePad.GetState(gs.controllingPlayer).Buttons.B == ButtonState.Pressed && (elapsedTime) > 0.3f))
                    {
                        // B returns to the start screen; it is checked only when the A test did
                        // not pass.
                        GameStatesManager.ActState = GameStatesManager.GameStates.Startscreen;
                        GameStatesManager.IsStateChanged = true;
                    }
                }
            }

            base.Update(gameTime);
        }

        /// <summary>
        /// Draws the background, title, current star name, star map image, single-player lock
        /// overlays, the highlight border for the current star and, for a waiting client, the wait
        /// message. It repeats the entry block from Update, so whichever runs first after a state
        /// change does the setup.
        /// </summary>
        public override void Draw(GameTime gameTime)
        {
            if (GameStatesManager.ActState == GameStatesManager.GameStates.ChooseMap)
            {
                if (GameStatesManager.IsStateChanged)
                {
                    drawStr = new UIHelper(gs.font, this.GraphicsDevice.Viewport.Width,
                                                    this.GraphicsDevice.Viewport.Height);

                    this.scroll = new Scrolling(new List<Texture2D> {(gs.tex_std_tile2), (gs.tex_std_tile3), (gs.tex_std_tile5),
                            (gs.tex_std_tile6), (gs.tex_std_tile3), (gs.tex_std_tile6),(gs.tex_std_tile2), (gs.tex_std_tile5)});
                    this.Initialize();
                    GameStatesManager.IsStateChanged = false;
                }

                // The screen is cleared to black before the batch starts, and the scrolling
                // background is drawn first so that the later draws appear over it.
                this.GraphicsDevice.Clear(Color.Black);

                spriteBatch.Begin();
                scroll.Draw(gameTime, spriteBatch);

                // The title is centred horizontally at y 34 and drawn at 1.5 scale; the star name
                // below uses y 75 at scale 1.
                drawStr.CenterTextOnX("Starmap", 34);
                spriteBatch.DrawString(gs.font, drawStr.text, drawStr.posText, Color.White, 0, drawStr.originText, 1.5f, SpriteEffects.None, 0);

                drawStr.CenterTextOnX(star.ToString(), 75);
                spriteBatch.DrawString(gs.font, drawStr.text, drawStr.posText, Color.White, 0, drawStr.originText, 1f, SpriteEffects.None, 0);
                

                // For the starmap
                spriteBatch.Draw(starmap, new Vector2(190f, 40), Color.White);

                // Lock images follow gs.level alone and do not read the stage values that Update
                // checks.
                if (gs.GameMode == ActionPart.GameType.SinglePlayerCampaign)
                {
                    // Each lock position lies within two pixels of a highlight border below, so
                    // locks cover Melen, Kopro, Koragi, Bromo, Qualik, Chesa and Dekol. Zeron is
                    // never locked.
                    if (gs.level == 1)
                    {
                        spriteBatch.Draw(tex_levelNotFree, new Vector2(532f, 469f), Color.White);
                        spriteBatch.Draw(tex_levelNotFree, new Vector2(791f, 432f), Color.White);
                        spriteBatch.Draw(tex_levelNotFree, new Vector2(821f, 25f), Color.White);
                        spriteBatch.Draw(tex_levelNotFree, new Vector2(857f, 225f), Color.White);
                        spriteBatch.Draw(tex_levelNotFree, new Vector2(250f, 55f), Color.White);
                        spriteBatch.Draw(tex_levelNotFree, new Vector2(229f, 469f), Color.White);
                        spriteBatch.Draw(tex_levelNotFree, new Vector2(177f, 276f), Color.White);
                    }

                    else if (gs.level == 2)
                    {
                        // Each level from 2 to 8 drops the first lock of the previous list and
                        // marks the newly freed system "NEW". Here that is Melen, so level 2 shows
                        // six locks. A level outside 1 to 8 draws neither locks nor label.
                        spriteBatch.DrawString(gs.font, "NEW", new Vector2(580f, 550f), Color.CornflowerBlue, 0, new Vector2(0, 0), 3, SpriteEffects.None, 0);
                        //Draw Lock images
                        spriteBatch.Draw(tex_levelNotFree, new Vector2(791f, 432f), Color.White);
                        spriteBatch.Draw(tex_levelNotFree, new Vector2(821f, 25f), Color.White);
                        spriteBatch.Draw(tex_levelNotFree, new Vector2(857f, 225f), Color.White);
                        spriteBatch.Draw(tex_levelNotFree, new Vector2(250f, 55f), Color.White);
                        spriteBatch.Draw(tex_levelNotFree, new Vector2(229f, 469f), Color.White);
                        spriteBatch.Draw(tex_levelNotFree, new Vector2(177f, 276f), Color.White);
                    }
                    else if (gs.level == 3)
                    {
                        spriteBatch.DrawString(gs.font, "NEW", new Vector2(839f, 515f), Color.CornflowerBlue, 0, new Vector2(0, 0), 3, SpriteEffects.None, 0);
                        //Draw Lock images
                        spriteBatch.Draw(tex_levelNotFree, new Vector2(821f, 25f), Color.White);
                        spriteBatch.Draw(tex_levelNotFree, new Vector2(857f, 225f), Color.White);
                        spriteBatch.Draw(tex_levelNotFree, new Vector2(250f, 55f), Color.White);
                        spriteBatch.Draw(tex_levelNotFree, new Vector2(229f, 469f), Color.White);
                        spriteBatch.Draw(tex_levelNotFree, new Vector2(177f, 276f), Color.White);
                    }
                    else if (gs.level == 4)
                    {
                        spriteBatch.DrawString(gs.font, "NEW", new Vector2(869f, 107f), Color.CornflowerBlue, 0, new Vector2(0, 0), 3, SpriteEffects.None, 0);
                        //Draw Lock images
                        spriteBatch.Draw(tex_levelNotFree, new Vector2(857f, 225f), Color.White);
                        spriteBatch.Draw(tex_levelNotFree, new Vector2(250f, 55f), Color.White);
                        spriteBatch.Draw(tex_levelNotFree, new Vector2(229f, 469f), Color.White);
                        spriteBatch.Draw(tex_levelNotFree, new Vector2(177f, 276f), Color.White);
                    }
                    else if (gs.level == 5)
                    {
                        spriteBatch.DrawString(gs.font, "NEW", new Vector2(905f, 306f), Color.CornflowerBlue, 0, new Vector2(0, 0), 3, SpriteEffects.None, 0);
                        //Draw Lock images
                        spriteBatch.Draw(tex_levelNotFree, new Vector2(250f, 55f), Color.White);
                        spriteBatch.Draw(tex_levelNotFree, new Vector2(229f, 469f), Color.White);
                        spriteBatch.Draw(tex_levelNotFree, new Vector2(177f, 276f), Color.White);
                    }
                    else if (gs.level == 6)
                    {
                        spriteBatch.DrawString(gs.font, "NEW", new Vector2(299f, 137f), Color.CornflowerBlue, 0, new Vector2(0, 0), 3, SpriteEffects.None, 0);
                        //Draw Lock images
                        spriteBatch.Draw(tex_levelNotFree, new Vector2(229f, 469f), Color.White);
                        spriteBatch.Draw(tex_levelNotFree, new Vector2(177f, 276f), Color.White);
                    }
                    else if (gs.level == 7)
                    {
                        spriteBatch.DrawString(gs.font, "NEW", new Vector2(277f, 551f), Color.CornflowerBlue, 0, new Vector2(0, 0), 3, SpriteEffects.None, 0);
                        //Draw Lock images
                        spriteBatch.Draw(tex_levelNotFree, new Vector2(177f, 276f), Color.White);
                    }
                    else if (gs.level == 8)
                    {
                        spriteBatch.DrawString(gs.font, "NEW", new Vector2(225f, 363f), Color.CornflowerBlue, 0, new Vector2(0, 0), 3, SpriteEffects.None, 0);
                    }
                }

                // Border around chosen star
                if (star == StarMap.Bromo)
                {
                    // Each system has its own fixed highlight position; all are 234 by 200 except
                    // Kopro, which uses a width of 233.
                    drawStr.DrawBorderForRectangle(spriteBatch, new Vector2(857, 226), 234, 200, gs.tex_green_hor, gs.tex_green_vert);
                }
                else if (star == StarMap.Zeron)
                {
                     drawStr.DrawBorderForRectangle(spriteBatch, new Vector2(510, 226), 234, 200, gs.tex_green_hor, gs.tex_green_vert);
                }
                else if (star == StarMap.Kopro)
                {
                    drawStr.DrawBorderForRectangle(spriteBatch, new Vector2(791, 434), 233, 200, gs.tex_green_hor, gs.tex_green_vert);

                }
                else if (star == StarMap.Koragi)
                {
                    drawStr.DrawBorderForRectangle(spriteBatch, new Vector2(821, 27), 234, 200, gs.tex_green_hor, gs.tex_green_vert);

                }
                else if (star == StarMap.Melen)
                {
                    drawStr.DrawBorderForRectangle(spriteBatch, new Vector2(532, 470), 234, 200, gs.tex_green_hor, gs.tex_green_vert);

                }
                else if (star == StarMap.Chesa)
                {
                    drawStr.DrawBorderForRectangle(spriteBatch, new Vector2(229, 471), 234, 200, gs.tex_green_hor, gs.tex_green_vert);
                }
                else if (star == StarMap.Dekol)
                {
                    drawStr.DrawBorderForRectangle(spriteBatch, new Vector2(177, 278), 234, 200, gs.tex_green_hor, gs.tex_green_vert);
                }
                else if (star == StarMap.Qualik)
                {
                    drawStr.DrawBorderForRectangle(spriteBatch, new Vector2(251, 57), 234, 200, gs.tex_green_hor, gs.tex_green_vert);
                }
                // Drawn last, so the wait panel covers the map for a client still waiting on the
                // host.
                if (waitMess)
                {
                    DrawMessage("Please wait...");
                }
                spriteBatch.End();
            }
            // Base drawing runs every frame, even when this screen is inactive.
            base.Draw(gameTime);
        }
    }
}
