/*
 * Runs the loading state: while GameStatesManager reports Loading, Update moves a ship image along
 * a fixed path and Draw paints scrolling layers, bars, the chosen map and the ship. The rest of
 * the content loads on a separate Thread. Update moves on only once gs.allComponentsLoaded is set
 * and at least 5 seconds have passed. In single player it then switches straight to ActionPart. In
 * multiplayer it sets iamReady, sends it every frame, reads the opponent's flag and switches only
 * when both flags are true. Each time the state is entered, whichever of Update or Draw runs first
 * redoes the setup.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Storage;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Net;
using RenbeRen;


namespace VelvoTix
{
    /// <summary>
    /// Loading screen. A background thread loads the remaining content while a ship animation
    /// plays. In online play it exchanges ready flags with the opponent.
    /// </summary>
    public class Loading : DrawableGameComponent
    {  
        //elements
        SpriteBatch spriteBatch;
        /// <summary>
        /// Seconds since this loading state was entered; it sets the 5 second minimum before moving
        /// on.
        /// </summary>
        float elapsedLoad;
        /// <summary>
        /// Draw scale of the ship image, counted down from 0.5 in Update.
        /// </summary>
        float scale;
        /// <summary>
        /// Offsets of the ship image: PlayerX is its screen X and PlayerY is taken away from its
        /// base Y in Draw.
        /// </summary>
        float PlayerX, PlayerY;
        /// <summary>
        /// Shared game object that holds the textures, the network session, the game mode and the
        /// load flag used across states.
        /// </summary>
        public GameStart gs;
        UIHelper drawStr;
        /// <summary>
        /// Last ready flag read from a packet of the other side; it stays false until such a packet
        /// arrives.
        /// </summary>
        bool opponentReady;
        /// <summary>
        /// Set only after content is loaded and 5 seconds have passed; WriteNetworkData sends it to
        /// the other side.
        /// </summary>
        bool iamReady;
        Thread backgroundThread;
       
        // scrolling background

        Scrolling scroll;
        Scrolling scrollForward;
       
       //load class
       public Loading(GameStart game)
          : base(game)
        {
           // Kept as GameStart so its own members can be used without casting Game.
           gs = game;
        }

        /// <summary>
        /// Called again on every entry into the loading state, so the ship path, the timers and
        /// both ready flags start over each time.
        /// </summary>
        public override void Initialize()
        {            
            PlayerY = 0;
            PlayerX = 50;
            scale = 0.5f;            
            elapsedLoad = 0;
            // The same packet type is written at the start of outgoing packets and compared
            // against incoming ones in ReadNetworkData.
            gs.packT = GameStart.packetType.Loading;

            //multi loading
            backgroundThread = new Thread(BackgroundWorkerThread);
            // The wrong-packet count starts from zero on each entry, so the limit in
            // ReadNetworkData counts only this loading phase.
            gs.wrongPackets = 0;
            iamReady = false;
            opponentReady = false;

            base.Initialize();
        }

        protected override void LoadContent()
        {
            spriteBatch = new SpriteBatch(Game.GraphicsDevice);
        }

        protected override void UnloadContent()
        {

        }

        /// <summary>
        /// Writes the packet type followed by the ready flag, the order ReadNetworkData expects
        /// when it reads them back.
        /// </summary>
        private void WriteNetworkData()
        {
            // Send them to tell them we are ready
            gs.netGame.packetWriter.Write((int)gs.packT);
            gs.netGame.packetWriter.Write(iamReady);
            // ReliableInOrder makes sure the latest ready flag arrives, even though it is sent
            // again every frame.
            gs.netGame.session.LocalGamers[0].SendData(gs.netGame.packetWriter, SendDataOptions.ReliableInOrder);
        }

        private void ReadNetworkData()
        {
            foreach (LocalNetworkGamer gamer in gs.netGame.session.LocalGamers)
            {
                // Drains every queued packet this frame, so a stale ready flag is overwritten by
                // the newest one.
                while (gamer.IsDataAvailable)
                {
                    NetworkGamer sender;
                    // read data
                    gamer.ReceiveData(gs.netGame.packetReader, out sender);

                    // check data

                    if (sender.IsLocal)
                    {
                        // Packets this machine sent itself are skipped before their contents are
                        // read.
                        continue;
                    }
                    // Each packet starts with its type. Only Loading packets carry the ready flag;
                    // any other type just counts toward the limit.
                    if (gs.netGame.packetReader.ReadInt32() == (int)gs.packT)
                    {
                        //look if opponent is ready
                        opponentReady = gs.netGame.packetReader.ReadBoolean();
                    }
                    else
                    {
                        gs.wrongPackets++;
                        // After more than 10000 packets of the wrong type the game goes back to
                        // the start screen instead of waiting forever.
                        if (gs.wrongPackets > 10000)
                        {
                            gs.wrongPackets = 0;
                            GameStatesManager.ActState = GameStatesManager.GameStates.Startscreen;
                            GameStatesManager.IsStateChanged = true;
                        }
                    }

                }
            }
        }

        /// <summary>
        /// Update and Draw both check the state, so nothing runs while another game state is
        /// active.
        /// </summary>
        public override void Update(GameTime gameTime)
        {
            if (GameStatesManager.ActState == GameStatesManager.GameStates.Loading)
            {
                if (GameStatesManager.IsStateChanged)
                {
                    // Draw has the same reset block, and whichever of Update and Draw runs first
                    // clears IsStateChanged, so setup happens once.
                    Initialize();
                    scroll = new Scrolling(new List<Texture2D>() { gs.backgrd1, gs.backgrd1, gs.backgrd1, gs.backgrd1, gs.backgrd1, gs.backgrd1, gs.backgrd1, gs.backgrd1});
                    scrollForward = new Scrolling(new List<Texture2D>() { gs.tex_std_tile2, gs.tex_std_tile3, gs.tex_std_tile5, gs.tex_std_tile6, gs.tex_std_tile3, gs.tex_std_tile6, gs.tex_std_tile2, gs.tex_std_tile5 });
                    drawStr = new UIHelper(gs.font, GraphicsDevice.Viewport.Width, GraphicsDevice.Viewport.Height);
                    GameStatesManager.IsStateChanged = false;
                    //start thread 
                    if (backgroundThread != null)
                    {
                        // A new Thread is made in Initialize on every entry, because a Thread
                        // object can be started only once.
                        backgroundThread.Start();
                    }
                }
                
                //match info auslesen
                gs.checkProfile();
                // Reads match info for the profile on every frame of loading.
                elapsedLoad += (float)gameTime.ElapsedGameTime.TotalSeconds;

                //beam
                if (PlayerX < 500)
                {
                    // The ship slows down in steps: at 0.8 per frame the run from 50 to 500 takes
                    // about 563 frames, after which it creeps until it stops at 1050.
                    PlayerX += 0.8f;
                }
                else if (PlayerX < 600)
                {
                    PlayerX += 0.6f;
                }
                else if (PlayerX < 700)
                {
                    PlayerX += 0.2f;
                }
                else if (PlayerX < 1050)
                {
                    PlayerX += 0.1f;
                }
                // The ship shrinks from scale 0.5 to about 0.1, about 500 frames, while it rises,
                // so it seems to fly into the distance.
                if (scale >= 0.1f)
                {
                    scale -= 0.0008f;
                    PlayerY -= 0.15f;
                }
                //check network thread
                if (gs.GameMode == ActionPart.GameType.MultiPlayer)
                {                   
                    
                    //multi loading
                    if (gs.netGame.session.AllGamers.Count < 2) 
                    {
                        // With fewer than two gamers the session is closed and set to null, so the
                        // next check sends the game back to the start screen.
                        gs.netGame.session.Dispose();
                        gs.netGame.session = null;                       
                    }                  
                    if (gs.netGame.session != null)
                    {
                        // Order each frame: send our flag, let the network layer pump, then read
                        // what came in.
                        WriteNetworkData();
                        gs.netGame.UpdateNetwork();
                        ReadNetworkData();
                    }
                    else //network fail
                    {
                        // On network failure the online timers are cleared and newGame is set
                        // before going back to the start screen.
                        gs.elapsedOnline = 0;
                        gs.wrongPackets = 0;
                        GameStatesManager.ActState = GameStatesManager.GameStates.Startscreen;
                        GameStatesManager.IsStateChanged = true;
                        gs.newGame = true;
                    }
                    // The game starts only when both sides have reported ready.
                    if (opponentReady && iamReady)
                    {
                        GameStatesManager.ActState = GameStatesManager.GameStates.ActionPart;
                        GameStatesManager.IsStateChanged = true;
                    }
                }
                //singlePlayer
                if (gs.allComponentsLoaded && elapsedLoad > 5.0f)
                {
                    if (gs.GameMode == ActionPart.GameType.SinglePlayerCampaign)
                    {
                        GameStatesManager.ActState = GameStatesManager.GameStates.ActionPart;
                        GameStatesManager.IsStateChanged = true;
                    }
                    else if (gs.GameMode == ActionPart.GameType.MultiPlayer)
                    {
                        // iamReady is set after this frame's packet has already gone out, so the
                        // ready flag is first sent on the next frame.
                        iamReady = true;
                        gs.packT = GameStart.packetType.Loading;
                    }
                }
                
                // The background layer and the front tiles are updated with different values, 8
                // and 12, so the two layers move apart.
                scroll.Update(gameTime, 8, 0);
                scrollForward.Update(gameTime, 12, 0);

                base.Update(gameTime);
            }
        }

        /// <summary>
        /// Entry point of backgroundThread; it does only the content load and touches no drawing
        /// state.
        /// </summary>
        private void BackgroundWorkerThread()
        {           
            // Runs on its own thread, so content already loaded is not loaded again.
            if (!gs.allComponentsLoaded)
            {
                gs.LoadRestComponents();
            }
        }        
        public override void Draw(GameTime gameTime)
        {
            if (GameStatesManager.ActState == GameStatesManager.GameStates.Loading)
            {
                if (GameStatesManager.IsStateChanged)
                {
                    Initialize();
                    scroll = new Scrolling(new List<Texture2D>() { gs.backgrd1, gs.backgrd1, gs.backgrd1, gs.backgrd1, gs.backgrd1, gs.backgrd1, gs.backgrd1, gs.backgrd1 });
                    scrollForward = new Scrolling(new List<Texture2D>() { gs.tex_std_tile2, gs.tex_std_tile3, gs.tex_std_tile5, gs.tex_std_tile6, gs.tex_std_tile3, gs.tex_std_tile6, gs.tex_std_tile2, gs.tex_std_tile5 });
                    drawStr = new UIHelper(gs.font, GraphicsDevice.Viewport.Width, GraphicsDevice.Viewport.Height);
                    GameStatesManager.IsStateChanged = false;
                    //start thread 
                    if (backgroundThread != null)
                    {
                        backgroundThread.Start();
                    }
                }
                // The screen is cleared to black before the layers are drawn over it.
                GraphicsDevice.Clear(Color.Black);
                
                spriteBatch.Begin(SpriteSortMode.Deferred, BlendState.AlphaBlend);
                    // Draw order sets depth: the background, then the tiles, then the bars, text
                    // and ship on top.
                    scroll.Draw(gameTime, spriteBatch);
                    scrollForward.Draw(gameTime, spriteBatch);

                    // Tiles the bar across the top in steps of one sixth of the width; the
                    // less-or-equal check adds a last tile at the right edge.
                    for (int x = 0; x <= GraphicsDevice.Viewport.Width; x += GraphicsDevice.Viewport.Width / 6)
                    {
                        // For a width of 1280 the step is 213, so tiles go at 0, 213 and so on up
                        // to 1278, seven in all.
                        spriteBatch.Draw(gs.strategy_bl, new Vector2(x, 0), Color.White);
                    }
                    if (gs.ChosenMap != null)
                    {

                        // The map name is centered across the width at one seventh of the height
                        // and drawn at three times the font size.
                        drawStr.CenterTextOnX(gs.ChosenMap.name, GraphicsDevice.Viewport.Height / 7);
                        spriteBatch.DrawString(gs.font, drawStr.text, drawStr.posText, Color.White, 0, drawStr.originText, 3, SpriteEffects.None, 0);
                    }
                    for (int x = 0; x <= GraphicsDevice.Viewport.Width; x += GraphicsDevice.Viewport.Width / 6)
                    {
                        // The same tiling at the bottom edge, lifted by the texture's height so
                        // the bar sits fully on screen.
                        spriteBatch.Draw(gs.strategy_bl, new Vector2(x, GraphicsDevice.Viewport.Height - gs.strategy_bl.Height), Color.White);
                    }
                    if (gs.tex_map != null)
                    {
                        // The map preview is drawn at 0.3 scale, right of center and above the
                        // middle of the screen.
                        spriteBatch.Draw(gs.tex_map, new Vector2(GraphicsDevice.Viewport.Width / 2 + 100, GraphicsDevice.Viewport.Height / 2 - GraphicsDevice.Viewport.Height / 5), null, Color.White, 0, new Vector2(0, 0), 0.3f, SpriteEffects.None, 0);
                    }
                    if (gs.GameMode == ActionPart.GameType.SinglePlayerCampaign)
                    {
                        spriteBatch.Draw(gs.tex_player, new Vector2(PlayerX, GraphicsDevice.Viewport.Height / 2 - 113 - PlayerY), null, Color.White, 0, new Vector2(0, 0), scale, SpriteEffects.None, 0);//Gerade jetzt fliegt er in die Mitte
                    }
                    else if (gs.GameMode == ActionPart.GameType.MultiPlayer)
                    {
                        // The host draws tex_player and the other side draws tex_player2, so each
                        // player sees their own ship.
                        if (gs.netGame.session.IsHost)
                        {
                            spriteBatch.Draw(gs.tex_player, new Vector2(PlayerX, GraphicsDevice.Viewport.Height / 2 - 113 - PlayerY), null, Color.White, 0, new Vector2(0, 0), scale, SpriteEffects.None, 0);
                        }
                        else
                        {
                            spriteBatch.Draw(gs.tex_player2, new Vector2(PlayerX, GraphicsDevice.Viewport.Height / 2 - 113 - PlayerY), null, Color.White, 0, new Vector2(0, 0), scale, SpriteEffects.None, 0);
                        }
                    }              
               
                    // The text is drawn at a fixed pixel position that does not follow the
                    // viewport size.
                    spriteBatch.DrawString(gs.font, "LOADING...", new Vector2(800, 650), Color.White, 0, new Vector2(0, 0), 3, SpriteEffects.None, 0);
                
                spriteBatch.End();
                base.Draw(gameTime);
            }
        }
    }
}
