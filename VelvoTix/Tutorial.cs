/*
 * Shows a twelve-page tutorial as full-screen images while the global game state is Tutorial, and
 * does nothing in any other state. The first Update or Draw after a switch into that state creates
 * a new UIHelper, resets to page 1 through Initialize and clears the change flag. Button A turns
 * to the next page and wraps from the last page back to the first. Button B sets the state back to
 * the start screen and raises the change flag. Presses count only after 0.2 seconds have passed
 * since entering the state or since the last page turn.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace VelvoTix
{
    class Tutorial : DrawableGameComponent
    {

        SpriteBatch spriteBatch;
        private enum Pages
        {
            Page1, Page2, Page3, Page4, Page5, Page6, Page7, Page8, Page9, Page10, Page11, Page12
        };
        /// <summary>
        /// Current page, kept in step with tex_chosen, the texture that Draw shows for it.
        /// </summary>
        private Pages page;
        /// <summary>
        /// The owning game, read for the font, the button textures, the gamer and the controlling
        /// player.
        /// </summary>
        public GameStart gs;
        private UIHelper drawStr;
        private Texture2D tex_pag1, tex_pag2, tex_pag3, tex_pag4, tex_pag5, tex_pag6, tex_pag7, tex_pag8, tex_pag9, tex_pag10, tex_pag11, tex_pag12;
        private Texture2D tex_chosen;
        /// <summary>
        /// Seconds since Initialize or the last page turn; it is compared with 0.2 to debounce both
        /// buttons.
        /// </summary>
        private float elapsedTime;
        
        public Tutorial(GameStart game) : base(game)
        {
            this.gs = game;
        }

        /// <summary>
        /// Runs again from Update or Draw on each entry into the Tutorial state. Each run resets
        /// the page and the debounce timer, so a button still held from the previous screen is
        /// ignored for 0.2 seconds.
        /// </summary>
        public override void Initialize()
        {

            page = Pages.Page1;

            
            elapsedTime = 0.0f;

            base.Initialize();
            // Set after base.Initialize, which loads the pages on the first call; the page shown
            // goes back to page 1 with the page number, whichever of Update and Draw enters.
            tex_chosen = tex_pag1;

            // don't forget to reset the presence mode of the gamer
            if (gs.gamer != null)
            {
                // Skipped when gs.gamer is null.
                gs.gamer.Presence.PresenceMode = GamerPresenceMode.TutorialMode;
            }  
        }

        protected override void LoadContent()
        {
            // The twelve page textures come from the content pipeline under Textures/Tutorial and
            // are kept for the component's lifetime.
            spriteBatch = new SpriteBatch(Game.GraphicsDevice);
            tex_pag1 = Game.Content.Load<Texture2D>("Textures/Tutorial/Page1");
            tex_pag2 = Game.Content.Load<Texture2D>("Textures/Tutorial/Page2");
            tex_pag3 = Game.Content.Load<Texture2D>("Textures/Tutorial/Page3");
            tex_pag4 = Game.Content.Load<Texture2D>("Textures/Tutorial/Page4");
            tex_pag5 = Game.Content.Load<Texture2D>("Textures/Tutorial/Page5");
            tex_pag6 = Game.Content.Load<Texture2D>("Textures/Tutorial/Page6");
            tex_pag7 = Game.Content.Load<Texture2D>("Textures/Tutorial/Page7");
            tex_pag8 = Game.Content.Load<Texture2D>("Textures/Tutorial/Page8");
            tex_pag9 = Game.Content.Load<Texture2D>("Textures/Tutorial/Page9");
            tex_pag10 = Game.Content.Load<Texture2D>("Textures/Tutorial/Page10");
            tex_pag11 = Game.Content.Load<Texture2D>("Textures/Tutorial/Page11");
            tex_pag12 = Game.Content.Load<Texture2D>("Textures/Tutorial/Page12");
        }

        protected override void UnloadContent()
        {
        }

        public override void Update(GameTime gameTime)
        {
            // Update and Draw both return at once outside the Tutorial state, so this component
            // stays idle while other screens run.
            if (GameStatesManager.ActState != GameStatesManager.GameStates.Tutorial)
                return;

            // Time is added before the reset below, which sets it back to zero on entry into the
            // state.
            elapsedTime += (float)gameTime.ElapsedGameTime.TotalSeconds;

            // Whichever of Update and Draw runs first after the switch does the reset and clears
            // the flag, so the reset happens once per entry.
            if (GameStatesManager.IsStateChanged)
            {
                tex_chosen = tex_pag1;
                drawStr = new UIHelper(gs.font, GraphicsDevice.Viewport.Width, GraphicsDevice.Viewport.Height);
                this.Initialize();
                GameStatesManager.IsStateChanged = false;
            }

            gs.checkProfile();

            GamePadState gamepadstate = GamePad.GetState(gs.controllingPlayer);
            GamePadButtons buttons = gamepadstate.Buttons;

            // Press A: go to next page or go back to page 1 if it was the last page

            

            if (buttons.A == ButtonState.Pressed && elapsedTime > 0.2f)
            {
                
                // Each branch moves the page and its texture together, and Page12 returns to
                // Page1, so A cycles through all twelve pages.
                if (page == Pages.Page1)
                {
                    page = Pages.Page2;
                    tex_chosen = tex_pag2;
                }
                else if (page == Pages.Page2)
                {
                    page = Pages.Page3;
                    tex_chosen = tex_pag3;
                }
                else if (page == Pages.Page3)
                {
                    page = Pages.Page4;
                    tex_chosen = tex_pag4;
                }
                else if (page == Pages.Page4)
                {
                    page = Pages.Page5;
                    tex_chosen = tex_pag5;
                }
                else if (page == Pages.Page5)
                {
                    page = Pages.Page6;
                    tex_chosen = tex_pag6;
                }
                else if (page == Pages.Page6)
                {
                    page = Pages.Page7;
                    tex_chosen = tex_pag7;
                }
                else if (page == Pages.Page7)
                {
                    page = Pages.Page8;
                    tex_chosen = tex_pag8;
                }
                else if (page == Pages.Page8)
                {
                    page = Pages.Page9;
                    tex_chosen = tex_pag9;
                }
                else if (page == Pages.Page9)
                {
                    page = Pages.Page10;
                    tex_chosen = tex_pag10;
                }
                else if (page == Pages.Page10)
                {
                    page = Pages.Page11;
                    tex_chosen = tex_pag11;
                }
                else if (page == Pages.Page11)
                {
                    page = Pages.Page12;
                    tex_chosen = tex_pag12;
                }
                else if (page == Pages.Page12)
                {
                    page = Pages.Page1;
                    tex_chosen = tex_pag1;
                }
                // Resetting here means that holding A turns a page about every 0.2 seconds rather
                // than every frame.
                elapsedTime = 0.0f;
            }
            

            // Press B: go back to start screen
            if (GamePad.GetState(gs.controllingPlayer).Buttons.B == ButtonState.Pressed && elapsedTime > 0.2f)
            {
                // B uses the same timer but does not reset it. Once the state is no longer
                // Tutorial, this component's next Update and Draw return at once.
                GameStatesManager.ActState = GameStatesManager.GameStates.Startscreen;
                GameStatesManager.IsStateChanged = true;
            }

            base.Update(gameTime);
            
        }

        /// <summary>
        /// Clears the whole screen to black and draws the chosen page at (60, 20) at scale 0.9.
        /// Below it go the A "Next" and B "Back" hints at half scale. All positions are fixed
        /// pixels, not derived from the viewport.
        /// </summary>
        public override void Draw(GameTime gameTime)
        {
            if (GameStatesManager.ActState != GameStatesManager.GameStates.Tutorial)
                return;

            if (GameStatesManager.IsStateChanged)
            {
                // Fallback for a Draw before any Update in the new state.
                drawStr = new UIHelper(gs.font, GraphicsDevice.Viewport.Width, GraphicsDevice.Viewport.Height);
                // This branch does not set tex_chosen itself and relies on Initialize to set it
                // back to page 1.
                this.Initialize();
                GameStatesManager.IsStateChanged = false;
            }

            GraphicsDevice.Clear(Color.Black);
            spriteBatch.Begin(SpriteSortMode.Deferred, BlendState.AlphaBlend);

            spriteBatch.Draw(tex_chosen, new Vector2(60, 20), null, Color.White, 0f, new Vector2(0, 0), 0.9f, SpriteEffects.None, 0f);

            spriteBatch.Draw(gs.tex_buttonB, new Vector2(265, 650), null, Color.White, 0f, new Vector2(0, 0), 0.5f, SpriteEffects.None, 0);
            spriteBatch.DrawString(gs.font, "Back", new Vector2(310, 665), Color.White);

            spriteBatch.Draw(gs.tex_buttonA, new Vector2(65, 650), null, Color.White, 0f, new Vector2(0, 0), 0.5f, SpriteEffects.None, 0);
            spriteBatch.DrawString(gs.font, "Next", new Vector2(110, 665), Color.White);
            spriteBatch.End();

            base.Draw(gameTime);
        }
    }
}
