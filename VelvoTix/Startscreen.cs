/*
 * Runs the title screen and its main menu as a drawable component, and does so only while
 * GameStatesManager.ActState is Startscreen. On the first frame after a state change, it resets
 * its timers and flags, rebuilds the two scrolling background layers, restarts the title music and
 * puts the focus back on Campaign. Until a signed-in player presses Start on one of the four
 * gamepads, it shows a blinking PRESS START. That press binds the pad and gamer in GameStart, and
 * from then on storage selection runs and the six-entry menu is driven from that pad only.
 * Choosing an entry sets the next state and raises IsStateChanged so that screen can reset itself,
 * while Exit or Back opens a YES/NO confirmation. Update and Draw share the focus, timer and
 * dialog fields, so input handled in Update shows in the following Draw.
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
    public class Startscreen : Microsoft.Xna.Framework.DrawableGameComponent
    {
        /// <summary>
        /// The declaration order is not the menu order: the on-screen and navigation order is
        /// Campaign, Multiplayer, Options, HowTo, Credits, Exit, set by the up/down chains in
        /// Update and the y positions in Draw.
        /// </summary>
        enum menuFocus //blue marker shows everytime where the focus is
        {
            Campaign,
            Options,
            Credits,
            Multiplayer,
            HowTo,
            Exit
        }

        SpriteBatch spriteBatch;
        Texture2D tex_back_opa, tex_erde, tex_Dortenix;

        /// <summary>
        /// scroll is advanced with 1f and scrollForward with 0.5f in Update, so the two layers move
        /// at different speeds.
        /// </summary>
        Scrolling scroll, scrollForward; //background motion

        /// <summary>
        /// CenterTextOnX fills drawStr.text, posText and originText, and every DrawString reads
        /// them right after. So each label needs its own CenterTextOnX call before it is drawn.
        /// </summary>
        UIHelper drawStr; //draw centered texts on the screen
        GameStart gs; //accessing the variables of GameStart.cs

        menuFocus focus; //marking which of the menu items the player is hovering
        /// <summary>
        /// elapsedTime is the shared input debounce: a press only counts once it is above 0.2 s,
        /// and cursor moves reset it. elapsedStart drives the PRESS START blink.
        /// elapsedNoLiveAccount is 0 while the online error box is hidden and counts up to 2 s
        /// while it shows.
        /// </summary>
        float elapsedTime, elapsedStart, elapsedNoLiveAccount; //for determining time elapsed in seconds
        /// <summary>
        /// While exitMess is true, the menu ignores input and only the confirmation dialog reacts.
        /// exitYesNo true means YES is highlighted, and it starts false so NO is the default.
        /// </summary>
        bool exitMess, exitYesNo; // for exit message (draw)


        /// <summary>
        /// The GameStart reference supplies the shared font, textures, sound bank, gamer,
        /// controlling pad and storage call used throughout.
        /// </summary>
        public Startscreen(GameStart game)
            : base(game)
        {
            gs = game;
        }

        /// <summary>
        /// Called by the framework and again by Update or Draw each time the screen is re-entered,
        /// so it is the reset point for the timers and dialog flags. elapsedStart is not reset
        /// here.
        /// </summary>
        public override void Initialize()

        {
            elapsedTime = 0;
            base.Initialize();
            exitMess = false;
            exitYesNo = false;
            elapsedNoLiveAccount = 0;
            // gs.gamer stays null until a signed-in player has pressed Start, so presence is only
            // set once someone is bound.
            if (gs.gamer != null)
            {
                gs.gamer.Presence.PresenceMode = GamerPresenceMode.AtTitleScreen;
            }
        }


        protected override void LoadContent()
        {
            spriteBatch = new SpriteBatch(GraphicsDevice);
            // These three textures are drawn centred in Draw; the menu's other textures come from
            // GameStart.
            tex_erde = Game.Content.Load<Texture2D>("Textures/Planets/MostlyHarmless_M_Start");
            tex_back_opa = Game.Content.Load<Texture2D>("Textures/Background/Strategy_black_opacity");
            tex_Dortenix = Game.Content.Load<Texture2D>("Textures/textart");
        }


        protected override void UnloadContent()
        {
            //nothing here
        }


        /// <summary>
        /// The state guard means this screen reads no gamepad input while another state is active,
        /// even though the component keeps being updated.
        /// </summary>
        public override void Update(GameTime gameTime)
        {
            if (GameStatesManager.ActState == GameStatesManager.GameStates.Startscreen)
            {
                // IsStateChanged is raised by whichever screen switched to this one. Draw checks
                // the same flag and holds the same reset block, so whichever of the two sees it
                // first does the reset.
                if (GameStatesManager.IsStateChanged == true) //set initial game values
                {
                    this.Initialize();

                    drawStr = new UIHelper(gs.font, GraphicsDevice.Viewport.Width, GraphicsDevice.Viewport.Height);

                    // BACKGROUND
                    scroll = new Scrolling(new List<Texture2D>() {
                gs.backgrd1, gs.backgrd1, gs.backgrd1, gs.backgrd1, gs.backgrd1, gs.backgrd1, gs.backgrd1, gs.backgrd1}); //this is the texture array for the background scrolling

                    scrollForward = new Scrolling(new List<Texture2D>(){
                gs.tex_std_tile1, gs.tex_std_tile7, gs.tex_special_tile1, gs.tex_std_tile4, gs.tex_special_tile2, gs.tex_std_tile7, gs.tex_std_tile1, gs.tex_std_tile9});


                    // Stops whatever song the previous screen left playing before the title song
                    // is looped.
                    MediaPlayer.Stop();

                    MediaPlayer.IsRepeating = true;
                    MediaPlayer.Play(gs.StartSound);

                    focus = menuFocus.Campaign;

                    // Clearing the flag makes the reset run once per entry instead of every frame.
                    GameStatesManager.IsStateChanged = false;
                }



                // Initialize set this to 0, so the A checks below ignore presses for the first 0.2
                // s after entering. An A still held from the previous screen therefore cannot pick
                // an entry at once.
                elapsedTime += (float)gameTime.ElapsedGameTime.TotalSeconds;

                //assignment of the input player id in gameStart, needed for storage selection on the xbox
                if (gs.assignedPlayer == false)
                {

                    // PlayerIndex is an enum, so this loop walks pads One through Four in order.
                    for (PlayerIndex i = PlayerIndex.One; i <= PlayerIndex.Four; i++)
                    {

                        GamePadState Gp = GamePad.GetState(i); //input of all gamepads

                        if (Gp.Buttons.Start == ButtonState.Pressed)
                        {
                            gs.controllingPlayer = i; //all gamepads are available for selecting userprofile
                            // SignedInGamers is indexed by pad and yields null when nobody is
                            // signed in on that pad.
                            gs.gamer = Gamer.SignedInGamers[gs.controllingPlayer]; //whoever presses the start button is determined as the player
                            if (gs.gamer != null)
                            {
                                gs.sBank.PlayCue("submit");
                                gs.assignedPlayer = true;//set the flag so no other gamapads are able to switch profile
                                gs.priv = gs.gamer.Privileges; //set privileges (Xbox live permission or not)
                                // The break leaves the loop, so if two signed-in pads press Start
                                // in the same frame, the lower-numbered pad wins.
                                break;
                            }
                            else if (!Guide.IsVisible) //Forces user to sign in on the Xbox
                            {
                                // The Guide.IsVisible check keeps a held Start from reopening the
                                // one-pane sign-in dialog every frame. The loop then goes on to
                                // check the other pads.
                                Guide.ShowSignIn(1, false);
                            }
                        }


                    }
                }

                //assignment of the storage
                if (gs.assignedPlayer == true && gs.GameLoadRequested == false)
                {
                    // Runs on every Update until GameStart's GameLoadRequested is true; nothing in
                    // this class sets that flag.
                    gs.ChooseStorage();
                }

                //Menu START

                if (gs.assignedPlayer == true && exitMess == false)
                {
                    // From here on only the bound pad is read; other pads no longer affect the
                    // menu.
                    GamePadState Gp1 = GamePad.GetState(gs.controllingPlayer);
                    // These A branches form one else-if chain, so at most one entry fires per
                    // frame. Only the Exit branch resets elapsedTime.
                    if (Gp1.Buttons.A == ButtonState.Pressed && focus == menuFocus.Campaign && elapsedTime > 0.2f)
                    {
                        // Once ActState changes, the guard at the top of Update and Draw stops
                        // this screen from the next frame on. The rest of this frame's input
                        // handling still runs.
                        GameStatesManager.ActState = GameStatesManager.GameStates.ChooseMap; //changes state
                        // GameMode is only set for Campaign and Multiplayer; the other entries
                        // leave the previous value in place.
                        gs.GameMode = ActionPart.GameType.SinglePlayerCampaign; //sets game type
                        GameStatesManager.IsStateChanged = true;
                        if (gs.FX == true)
                        {
                            gs.sBank.PlayCue("submit");
                        }
                    }

                    else if (Gp1.Buttons.A == ButtonState.Pressed && focus == menuFocus.Options && elapsedTime > 0.2f)
                    {
                        GameStatesManager.ActState = GameStatesManager.GameStates.Options;
                        GameStatesManager.IsStateChanged = true;
                        if (gs.FX == true)
                        {
                            gs.sBank.PlayCue("submit");
                        }
                    }

                    else if (Gp1.Buttons.A == ButtonState.Pressed && focus == menuFocus.Credits && elapsedTime > 0.2f)
                    {
                        GameStatesManager.ActState = GameStatesManager.GameStates.Credits;
                        GameStatesManager.IsStateChanged = true;
                        if (gs.FX == true)
                        {
                            gs.sBank.PlayCue("submit");
                        }
                    }

                    else if (Gp1.Buttons.A == ButtonState.Pressed && focus == menuFocus.Multiplayer && elapsedTime > 0.2f)
                    {
                        // With a bound gamer, a trial copy that may buy opens the Marketplace, a
                        // full copy with online sessions goes to OnlineMenu, and no online
                        // privilege starts the error box. A trial copy that may not buy but may go
                        // online matches no branch, so nothing happens.
                        if (gs.gamer != null) //checks if there is an xbox Live account
                        {
                            //needed for gold promotion and or other xbox live services
                            //if the player has no gold membership, it should ask whether he wants to buy it now.
                            if (Guide.IsTrialMode && gs.priv.AllowPurchaseContent == true)
                            {
                                Guide.ShowMarketplace(gs.controllingPlayer);
                            }

                            else if (Guide.IsTrialMode == false && gs.priv.AllowOnlineSessions == true)
                            {
                                if (gs.FX == true)
                                {
                                    gs.sBank.PlayCue("submit");
                                }
                                gs.GameMode = ActionPart.GameType.MultiPlayer; //Online-Multiplayer
                                GameStatesManager.ActState = GameStatesManager.GameStates.OnlineMenu;
                                GameStatesManager.IsStateChanged = true;
                            }
                            else if (gs.priv.AllowOnlineSessions == false)
                            {
                                // Adding one frame's time makes the value greater than 0, which is
                                // what Draw uses to show the error box; Draw then keeps counting
                                // it up.
                                elapsedNoLiveAccount += (float)gameTime.ElapsedGameTime.TotalSeconds;
                            }
                        }
                        else
                        {
                            // Reached when no gamer is bound at the moment Multiplayer is chosen.
                            Guide.ShowSignIn(1, false);
                        }


                    }
                    else if (Gp1.Buttons.A == ButtonState.Pressed && focus == menuFocus.HowTo && elapsedTime > 0.2f)
                    {
                        if (gs.FX == true)
                        {
                            gs.sBank.PlayCue("submit");
                        }
                        GameStatesManager.ActState = GameStatesManager.GameStates.Tutorial;
                        GameStatesManager.IsStateChanged = true;
                    }

                    else if (Gp1.Buttons.A == ButtonState.Pressed && focus == menuFocus.Exit && elapsedTime > 0.2f)
                    {
                        if (gs.FX == true)
                        {
                            gs.sBank.PlayCue("submit");
                        }
                        exitMess = true; //as far as I know, Exit() immediately closes the game. Therefore I use a derivative of the Pause Message. The player has to approve, though.
                        // Resetting the timer means the same A press cannot also confirm the
                        // dialog, because its A handler waits for more than 0.2 s.
                        elapsedTime = 0;
                    }


                    // Back opens the same dialog but neither resets elapsedTime nor plays a sound.
                    if (GamePad.GetState(gs.controllingPlayer).Buttons.Back == ButtonState.Pressed)
                    {
                        exitMess = true;
                    }

                    //DPad and thumbstick input
                    if (GamePad.GetState(gs.controllingPlayer).DPad.Down == ButtonState.Pressed || GamePad.GetState(gs.controllingPlayer).ThumbSticks.Left.Y < 0)
                    {
                        // Holding down moves one step each time the timer passes 0.2 s; at 60 fps
                        // that is about every 13 frames, roughly four or five steps per second.
                        if (elapsedTime > 0.2f)
                        {
                            elapsedTime = 0;
                            if (gs.FX == true)
                            {
                                gs.sBank.PlayCue("cursor");
                            }
                            // Down cycles Campaign, Multiplayer, Options, HowTo, Credits, Exit and
                            // wraps back to Campaign, matching the top-to-bottom order drawn at y
                            // 520 to 670.
                            if (focus == menuFocus.Campaign)
                            {
                                focus = menuFocus.Multiplayer;
                            }
                            else if (focus == menuFocus.Multiplayer)
                            {
                                focus = menuFocus.Options;
                            }
                            else if (focus == menuFocus.Options)
                            {
                                focus = menuFocus.HowTo;
                            }
                            else if (focus == menuFocus.HowTo)
                            {
                                focus = menuFocus.Credits;
                            }
                            else if (focus == menuFocus.Credits)
                            {
                                focus = menuFocus.Exit;
                            }
                            else if (focus == menuFocus.Exit)
                            {
                                focus = menuFocus.Campaign;
                            }
                        }

                    }

                    // Up walks the same cycle in reverse. If down already moved the cursor this
                    // frame, it reset elapsedTime, so up cannot also fire in the same frame.
                    if (GamePad.GetState(gs.controllingPlayer).DPad.Up == ButtonState.Pressed || GamePad.GetState(gs.controllingPlayer).ThumbSticks.Left.Y > 0)
                    {
                        if (elapsedTime > 0.2f)
                        {
                            if (gs.FX == true)
                            {
                                gs.sBank.PlayCue("cursor");
                            }
                            elapsedTime = 0;
                            if (focus == menuFocus.Campaign)
                            {
                                focus = menuFocus.Exit;
                            }
                            else if (focus == menuFocus.Credits)
                            {
                                focus = menuFocus.HowTo;
                            }
                            else if (focus == menuFocus.Multiplayer)
                            {
                                focus = menuFocus.Campaign;
                            }
                            else if (focus == menuFocus.Options)
                            {
                                focus = menuFocus.Multiplayer;
                            }
                            else if (focus == menuFocus.HowTo)
                            {
                                focus = menuFocus.Options;
                            }
                            else if (focus == menuFocus.Exit)
                            {
                                focus = menuFocus.Credits;
                            }
                        }
                    }
                }

                //Menu EXIT message instead of in instant Exit(), because Exit() is only availabe in start screen
                else if (exitMess == true)
                {

                    // With only two choices, up and down both just toggle exitYesNo, still
                    // throttled by the 0.2 s timer.
                    if (GamePad.GetState(gs.controllingPlayer).DPad.Up == ButtonState.Pressed || GamePad.GetState(gs.controllingPlayer).ThumbSticks.Left.Y > 0)
                    {
                        if (elapsedTime > 0.2f)
                        {
                            if (exitYesNo == true)
                            {
                                exitYesNo = false;
                            }
                            else
                            {
                                exitYesNo = true;
                            }
                            elapsedTime = 0;

                        }
                    }

                    else if (GamePad.GetState(gs.controllingPlayer).DPad.Down == ButtonState.Pressed || GamePad.GetState(gs.controllingPlayer).ThumbSticks.Left.Y < 0)
                    {
                        if (elapsedTime > 0.2f)
                        {
                            if (exitYesNo == true)
                            {
                                exitYesNo = false;
                            }
                            else
                            {
                                exitYesNo = true;
                            }
                            elapsedTime = 0;

                        }
                    }

                    // YES closes the game through GameStart; NO closes the dialog with the menu
                    // focus still on Exit. The timer reset stops a held A from reopening the
                    // dialog right away.
                    if (GamePad.GetState(gs.controllingPlayer).Buttons.A == ButtonState.Pressed && elapsedTime > 0.2f)
                    {
                        if (exitYesNo == true)
                        {
                            gs.Exit();
                        }
                        else
                        {
                            exitMess = false;
                        }
                        elapsedTime = 0;
                    }

                }
                // Both layers advance even while the dialog is open, because these calls sit
                // outside the menu and dialog branches.
                scroll.Update(gameTime, 1f, 0f);
                scrollForward.Update(gameTime, 0.5f, 0f);
                base.Update(gameTime);
            }
        }


        /// <summary>
        /// Uses the same state guard as Update and draws nothing in other states.
        /// </summary>
        public override void Draw(GameTime gameTime)
        {
            if (GameStatesManager.ActState == GameStatesManager.GameStates.Startscreen)
            {
                // Mirrors the reset in Update, except it does not stop the media player first.
                // Only runs if Draw sees the raised flag before Update clears it.
                if (GameStatesManager.IsStateChanged == true)
                {
                    this.Initialize();

                    drawStr = new UIHelper(gs.font, GraphicsDevice.Viewport.Width, GraphicsDevice.Viewport.Height);

                    // BACKGROUND
                    scroll = new Scrolling(new List<Texture2D>() {
                gs.backgrd1, gs.backgrd1, gs.backgrd1, gs.backgrd1, gs.backgrd1, gs.backgrd1, gs.backgrd1, gs.backgrd1}); //this is the texture array for the background scrolling

                    scrollForward = new Scrolling(new List<Texture2D>(){
                gs.tex_std_tile1, gs.tex_std_tile7, gs.tex_std_tile4, gs.tex_special_tile1, gs.tex_special_tile2, gs.tex_std_tile7, gs.tex_std_tile1, gs.tex_std_tile9});



                    MediaPlayer.IsRepeating = true;
                    MediaPlayer.Play(gs.StartSound);
                    focus = menuFocus.Campaign;

                    GameStatesManager.IsStateChanged = false;
                }

                // Clears to black before the background layers are drawn over it.
                GraphicsDevice.Clear(Color.Black);


                spriteBatch.Begin();



                //Draw Background Scroll for Start Screen

                scroll.Draw(gameTime, spriteBatch);
                scrollForward.Draw(gameTime, spriteBatch);

                // Centred on the fixed point (640, 360), the middle of a 1280x720 viewport. For
                // example, a 400x300 texture is drawn at (440, 210), and integer division drops
                // half a pixel for odd sizes.
                spriteBatch.Draw(tex_erde, new Vector2(640 - Convert.ToInt16(tex_erde.Width) / 2, 360 - Convert.ToInt16(tex_erde.Height) / 2), Color.White);
                // Centred on the actual viewport, with Width / 2 minus half the texture size.
                spriteBatch.Draw(tex_Dortenix, new Vector2(GraphicsDevice.Viewport.Width / 2 - Convert.ToInt16(tex_Dortenix.Width) / 2, GraphicsDevice.Viewport.Height / 2 - Convert.ToInt16(tex_Dortenix.Height) / 2), Color.White);


                // The menu appears only after a player is bound; before that the blinking prompt
                // is drawn instead.
                if (gs.assignedPlayer == true)
                {
                    //menu is drawn

                    drawStr.CenterTextOnX("Start Campaign", 520);
                    // The focused entry is drawn in CornflowerBlue at scale 1.5 and the rest in
                    // White at 1, each scaled about drawStr.originText.
                    if (focus == menuFocus.Campaign)
                    {
                        spriteBatch.DrawString(gs.font, drawStr.text, drawStr.posText, Color.CornflowerBlue, 0, drawStr.originText, 1.5f, 0, 0f);
                    }
                    else
                    {
                        spriteBatch.DrawString(gs.font, drawStr.text, drawStr.posText, Color.White, 0, drawStr.originText, 1f, 0, 0f);
                    }

                    drawStr.CenterTextOnX("Online Multiplayer", 550);
                    if (focus == menuFocus.Multiplayer)
                    {
                        spriteBatch.DrawString(gs.font, drawStr.text, drawStr.posText, Color.CornflowerBlue, 0, drawStr.originText, 1.5f, 0, 0f);
                    }
                    else
                    {
                        spriteBatch.DrawString(gs.font, drawStr.text, drawStr.posText, Color.White, 0, drawStr.originText, 1f, 0, 0f);
                    }

                    drawStr.CenterTextOnX("Options", 580);
                    if (focus == menuFocus.Options)
                    {
                        spriteBatch.DrawString(gs.font, drawStr.text, drawStr.posText, Color.CornflowerBlue, 0, drawStr.originText, 1.5f, 0, 0f);
                    }
                    else
                    {
                        spriteBatch.DrawString(gs.font, drawStr.text, drawStr.posText, Color.White, 0, drawStr.originText, 1f, 0, 0f);
                    }

                    drawStr.CenterTextOnX("How To Play", 610);
                    if (focus == menuFocus.HowTo)
                    {
                        spriteBatch.DrawString(gs.font, drawStr.text, drawStr.posText, Color.CornflowerBlue, 0, drawStr.originText, 1.5f, 0, 0f);
                    }
                    else
                    {
                        spriteBatch.DrawString(gs.font, drawStr.text, drawStr.posText, Color.White, 0, drawStr.originText, 1f, 0, 0f);
                    }

                    drawStr.CenterTextOnX("Credits", 640);
                    if (focus == menuFocus.Credits)
                    {
                        spriteBatch.DrawString(gs.font, drawStr.text, drawStr.posText, Color.CornflowerBlue, 0, drawStr.originText, 1.5f, 0, 0f);
                    }
                    else
                    {
                        spriteBatch.DrawString(gs.font, drawStr.text, drawStr.posText, Color.White, 0, drawStr.originText, 1f, 0, 0f);
                    }

                    drawStr.CenterTextOnX("Exit", 670);
                    if (focus == menuFocus.Exit)
                    {
                        spriteBatch.DrawString(gs.font, drawStr.text, drawStr.posText, Color.CornflowerBlue, 0, drawStr.originText, 1.5f, 0, 0f);
                    }
                    else
                    {
                        spriteBatch.DrawString(gs.font, drawStr.text, drawStr.posText, Color.White, 0, drawStr.originText, 1f, 0, 0f);
                    }

                }
                else
                {
                    // elapsedStart counts 0 to 1.2 s. The prompt is hidden below 0.4 s and shown
                    // from 0.4 to 1.2 s, so it is visible for about 0.8 s of each cycle before the
                    // counter wraps.
                    elapsedStart += (float)gameTime.ElapsedGameTime.TotalSeconds;

                    if (elapsedStart > 1.2f)
                    {
                        elapsedStart = 0;
                    }
                    else if (elapsedStart > 0.4f)
                    {
                        drawStr.CenterTextOnX("PRESS START", 630);
                        spriteBatch.DrawString(gs.font, drawStr.text, drawStr.posText, Color.White, 0, drawStr.originText, 2f, 0, 0f);
                    }
                }

                // error message: no live account online possible
                if (elapsedNoLiveAccount > 0f)
                {
                    // The box is centred using gs.strategy_bl's size, and the border starts 2 px
                    // above and left of the box.
                    Vector2 posStrategy = new Vector2(GraphicsDevice.Viewport.Width / 2 - (Convert.ToInt16(gs.strategy_bl.Width) / 2), GraphicsDevice.Viewport.Height / 2 - (Convert.ToInt16(gs.strategy_bl.Height) / 2));
                    spriteBatch.Draw(gs.strategy_bl, posStrategy, Color.White);
                    drawStr.DrawBorderForRectangle(spriteBatch, new Vector2(GraphicsDevice.Viewport.Width / 2 - (Convert.ToInt16(gs.strategy_bl.Width) / 2) - 2, GraphicsDevice.Viewport.Height / 2 - (Convert.ToInt16(gs.strategy_bl.Height) / 2) - 2), Convert.ToInt16(gs.strategy_bl.Width) - 1, Convert.ToInt16(gs.strategy_bl.Height), gs.tex_green_hor, gs.tex_green_vert);

                    drawStr.CenterTextOnX("You need a XBOX live Gold", 345);
                    spriteBatch.DrawString(gs.font, drawStr.text, drawStr.posText, Color.White, 0, drawStr.originText, 1f, 0, 0f);
                    drawStr.CenterTextOnX("membership to play online", 365);
                    spriteBatch.DrawString(gs.font, drawStr.text, drawStr.posText, Color.White, 0, drawStr.originText, 1f, 0, 0f);

                    // Counting happens here in Draw, plus in Update while A stays held on
                    // Multiplayer. Once the total passes 2 s it returns to 0 and the box
                    // disappears.
                    elapsedNoLiveAccount += (float)gameTime.ElapsedGameTime.TotalSeconds;

                    if (elapsedNoLiveAccount > 2)
                    {
                        elapsedNoLiveAccount = 0;
                    }
                }

                //Pause-similar exit message for XBOX controller usage: "Are you sure?" YES/NO
                if (exitMess == true)
                {
                    // Uses the same centred box and border as the online error message.
                    Vector2 posStrategy = new Vector2(GraphicsDevice.Viewport.Width / 2 - (Convert.ToInt16(gs.strategy_bl.Width) / 2), GraphicsDevice.Viewport.Height / 2 - (Convert.ToInt16(gs.strategy_bl.Height) / 2));
                    spriteBatch.Draw(gs.strategy_bl, posStrategy, Color.White);
                    drawStr.DrawBorderForRectangle(spriteBatch, new Vector2(GraphicsDevice.Viewport.Width / 2 - (Convert.ToInt16(gs.strategy_bl.Width) / 2) - 2, GraphicsDevice.Viewport.Height / 2 - (Convert.ToInt16(gs.strategy_bl.Height) / 2) - 2), Convert.ToInt16(gs.strategy_bl.Width) - 1, Convert.ToInt16(gs.strategy_bl.Height), gs.tex_green_hor, gs.tex_green_vert);

                    drawStr.CenterTextOnX("Are you sure?", 320);
                    spriteBatch.DrawString(gs.font, drawStr.text, drawStr.posText, Color.White, 0, drawStr.originText, 1f, 0, 0f);
                    // YES sits at y 360 and NO at y 400, and exitYesNo decides which one is
                    // highlighted. Because drawStr holds one label at a time, NO is only centred
                    // after YES has been drawn.
                    drawStr.CenterTextOnX("YES", 360);
                    if (exitYesNo == false)
                    {
                        spriteBatch.DrawString(gs.font, drawStr.text, drawStr.posText, Color.White, 0, drawStr.originText, 1f, 0, 0f);
                        drawStr.CenterTextOnX("NO", 400);
                        spriteBatch.DrawString(gs.font, drawStr.text, drawStr.posText, Color.CornflowerBlue, 0, drawStr.originText, 1.5f, 0, 0f);
                    }
                    else
                    {
                        spriteBatch.DrawString(gs.font, drawStr.text, drawStr.posText, Color.CornflowerBlue, 0, drawStr.originText, 1.5f, 0, 0f);
                        drawStr.CenterTextOnX("NO", 400);
                        spriteBatch.DrawString(gs.font, drawStr.text, drawStr.posText, Color.White, 0, drawStr.originText, 1f, 0, 0f);
                    }
                }
                // Ends the single batch that holds the background, title art, menu and any overlay
                // boxes.
                spriteBatch.End();
                base.Draw(gameTime);
            }
        }
    }
}
