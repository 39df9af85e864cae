/*
 * Shows a frames-per-second figure on screen as a game component. Draw both counts the frames and
 * renders the latest rate, so the figure tracks draw calls rather than update calls. LoadContent
 * must run before the first Draw because it creates the SpriteBatch, and the text uses the font
 * held by the GameStart passed in.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace VelvoTix
{
    public class FPSCounter : DrawableGameComponent
    {
        private float elapsed;
        private float frameRate;
        private float frames;
        private SpriteBatch sprite;

        public GameStart gs;

        public FPSCounter(GameStart game)
            : base(game)
        {
            gs = game;
        }

        public override void Initialize()
        {
            base.Initialize();
        }

        protected override void LoadContent()
        {
            sprite = new SpriteBatch(Game.GraphicsDevice);
            base.LoadContent();
        }

        protected override void UnloadContent()
        {
            base.UnloadContent();
        }

        public override void Draw(GameTime gameTime)
        {
            elapsed += (float)gameTime.ElapsedGameTime.TotalSeconds;
            if (elapsed > 1.0f)
            {
                // Subtracting one second instead of zeroing keeps the overshoot, e.g. elapsed 1.03
                // becomes 0.03, so the next window starts where this one ended.
                elapsed--;
                // The frame that closes a window is counted too, so 60 draws in a second show
                // 60.00.
                frameRate = frames + 1;
                frames = 0;
            }
            else
                frames++;

            sprite.Begin();
            sprite.DrawString(gs.font, frameRate.ToString("0.00"), new Vector2(30f, 200f), Color.White);
            sprite.End();

            base.Draw(gameTime);
        }

        public override void Update(GameTime gameTime)
        {
            base.Update(gameTime);
        }
    }
}
