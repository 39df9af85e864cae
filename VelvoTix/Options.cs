/*
 * Runs the options screen as an XNA drawable component that acts only while the shared
 * GameStatesManager state is Options. On the first Update or Draw after the screen is entered, it
 * rebuilds two scrolling background layers and a text layout helper, then resets its own state
 * through Initialize. Update reads the controlling player's gamepad. The pad moves a highlighted
 * row through four settings and flips the chosen setting in fields of the GameStart object. B
 * either leaves at once or saves through GameStart.DoSaveOptions and leaves about one second
 * later. Draw paints the scrolling layers, top and bottom banners, button hints and the four
 * setting rows, with the selected row highlighted.
 */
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
    /// Both overrides begin by checking the global state, so the component does nothing while
    /// another screen is active.
    /// </summary>
    class Options : DrawableGameComponent
    {
        SpriteBatch spriteBatch;
        /// <summary>
        /// Game object holding the settings, textures, sound bank, font and controlling player this
        /// screen reads; settings flipped here are written straight into its fields.
        /// </summary>
        public GameStart gs;
        /// <summary>
        /// Layout helper whose CenterTextOnX call stores text, position and origin that the
        /// following DrawString reads, so each row must be laid out immediately before it is drawn;
        /// rebuilt on every entry with the viewport size of that moment.
        /// </summary>
        private UIHelper drawStr;
        /// <summary>
        /// Menu rows. Up and down cycle only through Control, Sound, FX and Vibration, and A has no
        /// action for Stats, so Stats is never reached on this screen.
        /// </summary>
        public enum OptionsMenu
        {
            Control = 0,   	
	        Sound,  
	        FX,	
	        Vibration,			
	        Stats
            
        };

        /// <summary>
        /// Highlighted row, reset to Control each time the screen is entered.
        /// </summary>
        private OptionsMenu opt;

        /// <summary>
        /// Seconds since the last accepted A press or cursor move; A, up and down share this one
        /// timer, so an accepted press of any of them blocks all three for 0.2 seconds.
        /// </summary>
        private float elapsedTime;
        /// <summary>
        /// Set by any A press, even one that flips a setting back to its old value; it decides
        /// whether leaving with B saves.
        /// </summary>
        private bool makeChanges;
        /// <summary>
        /// Zero means no save is pending; once B saves it turns positive and counts seconds until
        /// the screen leaves after one second.
        /// </summary>
        private float elapsedSave;

        /// <summary>
        /// Back background layer, eight copies of the same texture.
        /// </summary>
        private Scrolling scroll;
        /// <summary>
        /// Front background layer, eight tiles drawn from three textures in a fixed order.
        /// </summary>
        private Scrolling scrollForward;

        /***************************************************************************************************************/
        public Options(GameStart game)
            : base(game)
        {
            // Kept as GameStart so its game-specific fields can be used without casting Game.
            gs = game;
        }
        // ******************************************************************************
        public override void Initialize()
        {
            // Initialize is called again on each entry to this screen, from Update or Draw, so
            // these resets give every visit a fresh cursor, debounce timer and save state.
            elapsedTime = 0;
            elapsedSave = 0;
            opt = OptionsMenu.Control;
            makeChanges = false;
            // The presence update is skipped when no gamer profile is signed in.
            if (gs.gamer != null)
            {
                gs.gamer.Presence.PresenceMode = GamerPresenceMode.AtMenu;
            }
            base.Initialize();
        }
        // ******************************************************************************
        protected override void LoadContent()
        {
            // One sprite batch, created here, is reused by every Draw of this screen.
            spriteBatch = new SpriteBatch(base.Game.GraphicsDevice);
        }
        // ******************************************************************************
        protected override void UnloadContent()
        {
        }
        // ******************************************************************************
        public override void Update(GameTime gameTime)
        {
            if (GameStatesManager.ActState == GameStatesManager.GameStates.Options)
            {
                elapsedTime += (float)gameTime.ElapsedGameTime.TotalSeconds;
                // Entry setup: whichever of Update or Draw runs first after the switch to this
                // state does it and clears the flag, so the other one skips it.
                if (GameStatesManager.IsStateChanged)
                {
                    // Initialize the parallax scrolling background
                    scroll = new Scrolling(new List<Texture2D>
                    {
                        gs.backgrd1, gs.backgrd1, gs.backgrd1, gs.backgrd1,
                        gs.backgrd1, gs.backgrd1, gs.backgrd1, gs.backgrd1
                    });
                    scrollForward = new Scrolling(new List<Texture2D>
                    {
                        gs.tex_std_tile2, gs.tex_std_tile3, gs.tex_std_tile5,
                        gs.tex_std_tile2, gs.tex_std_tile2, gs.tex_std_tile5,
                        gs.tex_std_tile3, gs.tex_std_tile2                        
                    });
                    drawStr = new UIHelper(gs.font, this.GraphicsDevice.Viewport.Width, this.GraphicsDevice.Viewport.Height);
                    Initialize();
                    GameStatesManager.IsStateChanged = false;
                }                
                gs.checkProfile();
                // Pending save exit: the timer started by the B handler below keeps counting here
                // each frame and returns to the start screen once it passes one second, about 60
                // frames later at 60 frames per second.
                if (elapsedSave > 0)
                {
                    elapsedSave += (float)gameTime.ElapsedGameTime.TotalSeconds;
                    if (elapsedSave > 1)
                    {
                        elapsedSave = 0;
                        // Setting IsStateChanged as well lets the start screen run its own entry
                        // setup.
                        GameStatesManager.ActState = GameStatesManager.GameStates.Startscreen;
                        GameStatesManager.IsStateChanged = true;
                    }
                }                
                GamePadState padState1 = GamePad.GetState(gs.controllingPlayer);
                // A flips the highlighted setting, at most once per 0.2 seconds while held.
                if (padState1.Buttons.A == ButtonState.Pressed && elapsedTime > 0.2f)
                {
                    elapsedTime = 0;
                    // The cue is checked before any toggle, so switching FX off still plays it and
                    // switching FX on does not.
                    if (gs.FX)
                    {
                        gs.sBank.PlayCue("submit");
                    }
                    makeChanges = true;
                    if (opt == OptionsMenu.Control)
                    {
                        if (gs.controlSchemeRotate == GameStart.ControlSchemeRotation.vertical)
                        {
                            gs.controlSchemeRotate = GameStart.ControlSchemeRotation.horizontal;
                        }
                        else
                        {
                            gs.controlSchemeRotate = GameStart.ControlSchemeRotation.vertical;
                        }                        
                    }
                    else if (opt == OptionsMenu.Sound)
                    {
                        if (gs.SoundOnOff)
                        {
                            gs.SoundOnOff = false;
                        }
                        else
                        {
                            gs.SoundOnOff = true;
                        }
                    }
                    else if (opt == OptionsMenu.FX)
                    {
                        if (gs.FX)
                        {
                            gs.FX = false;
                        }
                        else
                        {
                            gs.FX = true;
                        }
                    }
                    else if (opt == OptionsMenu.Vibration)
                    {
                        if (gs.vibration)
                        {
                            gs.vibration = false;
                        }
                        else
                        {
                            gs.vibration = true;
                        }
                    }
                }                
                GamePadState padState3 = GamePad.GetState(gs.controllingPlayer);
                // Down moves the cursor Control, Sound, FX, Vibration and back to Control; any
                // downward tilt of the left stick counts the same as the D-pad.
                if (padState3.DPad.Down == ButtonState.Pressed
                    || GamePad.GetState(gs.controllingPlayer).ThumbSticks.Left.Y < 0)
                {
                    // To avoid that the control move several lines by accident, whe the player holds the d-pad
                    if (elapsedTime > 0.2f)
                    {
                        elapsedTime = 0;
                        
                        // An else-if chain so exactly one move happens per accepted press;
                        // separate ifs would carry the cursor through several rows in one frame.
                        if (opt == OptionsMenu.Vibration)
                        {
                            opt = OptionsMenu.Control;
                        }                        
                        else if (opt == OptionsMenu.Sound)
                        {
                            opt = OptionsMenu.FX;
                        }                        
                        else if (opt == OptionsMenu.FX)
                        {
                            opt = OptionsMenu.Vibration;
                        }                        
                        else if (opt == OptionsMenu.Control)
                        {
                            opt = OptionsMenu.Sound;
                        }                        
                        if (gs.FX)
                        {
                            gs.sBank.PlayCue("cursor");                                                        
                        }
                    }
                }  // End if
                GamePadState padState2 = GamePad.GetState(gs.controllingPlayer);
                // Up walks the same cycle backwards: Control to Vibration, Vibration to FX, FX to
                // Sound, Sound to Control.
                if (padState2.DPad.Up == ButtonState.Pressed
                    || GamePad.GetState(gs.controllingPlayer).ThumbSticks.Left.Y > 0)
                {
                    // To avoid that the control move several lines by accident, whe the player holds the d-pad
                    if (elapsedTime > 0.2f)
                    {
                        elapsedTime = 0;                        
                        if (opt == OptionsMenu.Vibration)
                        {
                            opt = OptionsMenu.FX;
                        }                        
                        else if (opt == OptionsMenu.Control)
                        {
                            opt = OptionsMenu.Vibration;
                        }                        
                        else if (opt == OptionsMenu.Sound)
                        {
                            opt = OptionsMenu.Control;
                        }                        
                        else if (opt == OptionsMenu.FX)
                        {
                            opt = OptionsMenu.Sound;
                        }                        
                        if (gs.FX)
                        {
                            gs.sBank.PlayCue("cursor");                            
                        }
                    }
                }  // End if
                // Check if player press B to go back to start menu
                if (GamePad.GetState(gs.controllingPlayer).Buttons.B == ButtonState.Pressed)
                {
                    // A save only happens when a change was made and the storage device is
                    // connected; in every other case elapsedSave stays zero and B leaves without
                    // saving.
                    if (makeChanges)
                    {
                        if (gs.device.IsConnected)
                        {
                            GameStart.DoSaveOptions(gs.device, gs.SoundOnOff, gs.controlSchemeRotate, gs.FX, gs.vibration);
                            // Adding this frame's time makes elapsedSave positive, which both
                            // skips the immediate exit below and starts the one-second wait
                            // handled earlier in Update.
                            elapsedSave += (float)gameTime.ElapsedGameTime.TotalSeconds;
                        }
                    }
                    // Zero here means no save has started, so the screen leaves at once.
                    if (elapsedSave == 0)
                    {
                        GameStatesManager.ActState = GameStatesManager.GameStates.Startscreen;
                        GameStatesManager.IsStateChanged = true;
                    }
                }                
                // Move the background behind the player
                scroll.Update(gameTime, 1, 0);
                // Both layers advance every frame the screen is active; the front layer is given 2
                // where the back layer is given 1.
                scrollForward.Update(gameTime, 2, 0);
                base.Update(gameTime);
            }
        }
        // ******************************************************************************
        public override void Draw(GameTime gameTime)
        {
            if (GameStatesManager.ActState == GameStatesManager.GameStates.Options)
            {
                // Same entry setup as in Update, for the case where Draw runs first after the
                // state switch.
                if (GameStatesManager.IsStateChanged)
                {
                    // Initialize the parallax scrolling background
                    scroll = new Scrolling(new List<Texture2D>
                    {
                        gs.backgrd1, gs.backgrd1, gs.backgrd1, gs.backgrd1,
                        gs.backgrd1, gs.backgrd1, gs.backgrd1, gs.backgrd1
                    });                    
                    scrollForward = new Scrolling(new List<Texture2D>
                    {
                        gs.tex_std_tile2, gs.tex_std_tile3, gs.tex_std_tile5,
                        gs.tex_std_tile2, gs.tex_std_tile2, gs.tex_std_tile5,
                        gs.tex_std_tile3, gs.tex_std_tile2                        
                    });                    
                    drawStr = new UIHelper(gs.font, this.GraphicsDevice.Viewport.Width, this.GraphicsDevice.Viewport.Height);
                    Initialize();
                    GameStatesManager.IsStateChanged = false;
                }
                GraphicsDevice.Clear(Color.Black);
                // Deferred sorting draws in call order, so the background layers go first and the
                // banners and text land on top of them.
                spriteBatch.Begin(SpriteSortMode.Deferred, BlendState.AlphaBlend);
                scroll.Draw(gameTime, spriteBatch);
                scrollForward.Draw(gameTime, spriteBatch);
                // Top banner: copies of the strip every sixth of the width; for a 1280-pixel width
                // the step is 213, drawing at 0, 213, up to 1278, seven copies in all.
                for (int i = 0; i <= GraphicsDevice.Viewport.Width; i += GraphicsDevice.Viewport.Width / 6)
                {
                    spriteBatch.Draw(gs.strategy_bl, new Vector2(i, 0), Color.White);
                }
                // Title centred at a seventh of the screen height, y 102 for a 720-pixel height,
                // drawn at three times the font size.
                drawStr.CenterTextOnX("Options", GraphicsDevice.Viewport.Height / 7);
                spriteBatch.DrawString(gs.font, drawStr.text, drawStr.posText,
                    Color.White, 0, drawStr.originText, 3, SpriteEffects.None, 0);
                for (int i = 0; i <= GraphicsDevice.Viewport.Width; i += GraphicsDevice.Viewport.Width / 6)
                {
                    // Bottom banner placed so the strip's lower edge meets the bottom of the
                    // screen.
                    spriteBatch.Draw(gs.strategy_bl, new Vector2(i, GraphicsDevice.Viewport.Height - gs.strategy_bl.Height), Color.White);
                }
                // Button hints sit inside the bottom banner: icons at half size 20 pixels below
                // its top edge, labels 35 pixels below it.
                spriteBatch.Draw(gs.tex_buttonA, new Vector2(50, GraphicsDevice.Viewport.Height - gs.strategy_bl.Height + 20), 
                    null, Color.White, 0, new Vector2(0, 0), 0.5f, SpriteEffects.None, 0);
                spriteBatch.DrawString(gs.font, "Change", new Vector2(100, GraphicsDevice.Viewport.Height - gs.strategy_bl.Height + 35),
                    Color.White);
                spriteBatch.Draw(gs.tex_buttonB, new Vector2(250, GraphicsDevice.Viewport.Height - gs.strategy_bl.Height + 20),
                    null, Color.White, 0, new Vector2(0, 0), 0.5f, SpriteEffects.None, 0);
                spriteBatch.DrawString(gs.font, "Back", new Vector2(300, GraphicsDevice.Viewport.Height - gs.strategy_bl.Height + 35),
                    Color.White);
                // Each setting row follows one pattern: lay out the text for its current value at
                // a fixed y (300, 350, 400 or 450), then draw it in cornflower blue at 1.5 scale
                // when selected, or in white at normal size otherwise.
                if (gs.controlSchemeRotate == GameStart.ControlSchemeRotation.vertical)
                {
                    drawStr.CenterTextOnX("Rotation Control : up / down", 300);
                }
                else
                {
                    drawStr.CenterTextOnX("Rotation Control : left / right", 300);
                }
                if (opt == OptionsMenu.Control)
                {
                    spriteBatch.DrawString(gs.font, drawStr.text, drawStr.posText,
                    Color.CornflowerBlue, 0, drawStr.originText, 1.5f, SpriteEffects.None, 0);
                }
                else
                {
                    spriteBatch.DrawString(gs.font, drawStr.text, drawStr.posText,
                    Color.White, 0, drawStr.originText, 1, SpriteEffects.None, 0);
                }
                if (gs.SoundOnOff)
                {
                    drawStr.CenterTextOnX("Sound : On", 350);
                }
                else
                {
                    drawStr.CenterTextOnX("Sound : Off", 350);
                }
                if (opt == OptionsMenu.Sound)
                {
                    spriteBatch.DrawString(gs.font, drawStr.text, drawStr.posText,
                    Color.CornflowerBlue, 0, drawStr.originText, 1.5f, SpriteEffects.None, 0);
                }
                else
                {
                    spriteBatch.DrawString(gs.font, drawStr.text, drawStr.posText,
                    Color.White, 0, drawStr.originText, 1, SpriteEffects.None, 0);
                }
                if (gs.FX)
                {
                    drawStr.CenterTextOnX("FX : On", 400);
                }
                else
                {
                    drawStr.CenterTextOnX("FX : Off", 400);
                }
                if (opt == OptionsMenu.FX)
                {
                    spriteBatch.DrawString(gs.font, drawStr.text, drawStr.posText,
                    Color.CornflowerBlue, 0, drawStr.originText, 1.5f, SpriteEffects.None, 0);
                }
                else
                {
                    spriteBatch.DrawString(gs.font, drawStr.text, drawStr.posText,
                    Color.White, 0, drawStr.originText, 1, SpriteEffects.None, 0);
                }
                if (gs.vibration)
                {
                    drawStr.CenterTextOnX("Vibration : On", 450);
                }
                else
                {
                    drawStr.CenterTextOnX("Vibration : Off", 450);
                }
                if (opt == OptionsMenu.Vibration)
                {
                    spriteBatch.DrawString(gs.font, drawStr.text, drawStr.posText,
                    Color.CornflowerBlue, 0, drawStr.originText, 1.5f, SpriteEffects.None, 0);
                }
                else
                {
                    spriteBatch.DrawString(gs.font, drawStr.text, drawStr.posText,
                    Color.White, 0, drawStr.originText, 1, SpriteEffects.None, 0);
                }
                spriteBatch.End();
                base.Draw(gameTime);
            }
        }
        // *****************************************************************************
    }  // End class
}
