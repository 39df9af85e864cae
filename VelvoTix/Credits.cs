/*
 * Shows a credits screen that acts only while the shared game state is Credits. On the first
 * Update or Draw after entering that state, whichever runs first, it builds two scrolling layers
 * and a text-centering helper, calls Initialize and clears the shared state-changed flag so the
 * other call skips the setup. Update then advances both layers and switches back to the start
 * screen when B is pressed. Draw paints the layers, a back prompt and four centered credit blocks.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Storage;
using Microsoft.Xna.Framework.Net;
using System.Xml.Serialization;

namespace VelvoTix
{
    class Credits: DrawableGameComponent
    {
        SpriteBatch spriteBatch;

        /// <summary>
        /// Shared game object that supplies the font, textures, gamer profile and controlling
        /// player.
        /// </summary>
        public GameStart gs;

        /// <summary>
        /// Centering helper; each CenterTextOnX call stores the text, position and origin that the
        /// next DrawString reads.
        /// </summary>
        UIHelper drawStr;
		/// <summary>
		/// Seconds spent on this screen, reset by each Initialize call, including the one in the
		/// entry setup.
		/// </summary>
		float		elapsedTime;

		/// <summary>
		/// Background layer, and below it a foreground layer of tiles. Both stay null until the
		/// entry setup first runs.
		/// </summary>
		Scrolling	scroll;
		Scrolling	scrollForward;

		public Credits(GameStart game)
            : base (game)
        {
			this.gs = game;
        }

        public override void Initialize()
        {
			elapsedTime = 0.0f;

			// The presence mode is set only when a signed-in gamer exists.
			if (gs.gamer != null)
            {
                gs.gamer.Presence.PresenceMode = GamerPresenceMode.WatchingCredits;
            }
            
            base.Initialize();
        }

        protected override void LoadContent()
        {
            spriteBatch = new SpriteBatch(GraphicsDevice);
        }

        protected override void UnloadContent()
        {
            
        }

        public override void Update(GameTime gameTime)
        {
			if (GameStatesManager.ActState == GameStatesManager.GameStates.Credits)
			{
				elapsedTime += (float)gameTime.ElapsedGameTime.TotalSeconds;

				// This block matches the one in Draw; keeping them the same lets either call
				// handle entry to the state.
				if (GameStatesManager.IsStateChanged)
				{
					scroll			= new Scrolling(new List<Texture2D>() { gs.backgrd1, gs.backgrd1, gs.backgrd1, gs.backgrd1, gs.backgrd1, gs.backgrd1, gs.backgrd1, gs.backgrd1 });
					scrollForward	= new Scrolling(new List<Texture2D>() { gs.tex_std_tile2, gs.tex_std_tile3, gs.tex_std_tile5, gs.tex_std_tile2, gs.tex_std_tile2, gs.tex_std_tile5, gs.tex_std_tile3, gs.tex_std_tile2 });

					drawStr = new UIHelper(gs.font, GraphicsDevice.Viewport.Width, GraphicsDevice.Viewport.Height);
					// Calling Initialize here zeroes elapsedTime and sets the presence mode again
					// on each entry to the screen.
					Initialize();
					GameStatesManager.IsStateChanged = false;
				}

                gs.checkProfile();

				if (GamePad.GetState(gs.controllingPlayer).Buttons.B == ButtonState.Pressed)
				{
					// Setting the flag as well as the state lets the start screen run its own
					// entry setup.
					GameStatesManager.ActState = GameStatesManager.GameStates.Startscreen;
					GameStatesManager.IsStateChanged = true;
				}

				// The foreground gets twice the first argument of the background (2.0 against
				// 1.0); both get 0 as the second.
				scroll.Update(gameTime, 1.0f, .0f);
				scrollForward.Update(gameTime, 2.0f, .0f);

				base.Update(gameTime);
			}
        }

        public override void Draw(GameTime gameTime)
        {
			if (GameStatesManager.ActState == GameStatesManager.GameStates.Credits)
			{
				if (GameStatesManager.IsStateChanged)
				{
					scroll			= new Scrolling(new List<Texture2D>() { gs.backgrd1, gs.backgrd1, gs.backgrd1, gs.backgrd1, gs.backgrd1, gs.backgrd1, gs.backgrd1, gs.backgrd1 });
					scrollForward	= new Scrolling(new List<Texture2D>() { gs.tex_std_tile2, gs.tex_std_tile3, gs.tex_std_tile5, gs.tex_std_tile2, gs.tex_std_tile2, gs.tex_std_tile5, gs.tex_std_tile3, gs.tex_std_tile2 });

					drawStr = new UIHelper(gs.font, GraphicsDevice.Viewport.Width, GraphicsDevice.Viewport.Height);
					Initialize();
					GameStatesManager.IsStateChanged = false;
				}

				// The screen is cleared each frame because the layers are drawn over it.
				GraphicsDevice.Clear(Color.Black);

				spriteBatch.Begin(SpriteSortMode.Deferred, BlendState.AlphaBlend);

				// The background is drawn first so the foreground tiles appear on top of it in
				// deferred mode.
				scroll.Draw(gameTime, spriteBatch);
				scrollForward.Draw(gameTime, spriteBatch);

                // The B button icon is drawn at half scale; the label "Back" sits 50 pixels to its
                // right and 15 pixels lower.
                spriteBatch.Draw(gs.tex_buttonB, new Vector2(65.0f, 600.0f), null, Color.White, 0.0f, new Vector2(0.0f, 0.0f), 0.5f, SpriteEffects.None, 0.0f);
                spriteBatch.DrawString(gs.font, "Back", new Vector2(115.0f, 615.0f), Color.White);

				// Each block is a blue heading at y, then white lines at y+30 and y+60. Blocks
				// start 160 pixels apart: 100, 260, 420, 580.
				drawStr.CenterTextOnX("Programming & Concept", 100);
				// CenterTextOnX must run before each DrawString, because the draw reads the text
				// and position stored by the latest call.
				spriteBatch.DrawString(gs.font, drawStr.text, drawStr.posText, Color.CornflowerBlue, 0.0f, drawStr.originText, 1.0f, SpriteEffects.None, 0.0f);
				drawStr.CenterTextOnX("Alex Carter", 130);
				spriteBatch.DrawString(gs.font, drawStr.text, drawStr.posText, Color.White, 0.0f, drawStr.originText, 1.0f, SpriteEffects.None, 0.0f);
				drawStr.CenterTextOnX("http://www.studio.example", 160);
				spriteBatch.DrawString(gs.font, drawStr.text, drawStr.posText, Color.White, 0.0f, drawStr.originText, 1.0f, SpriteEffects.None, 0.0f);

				drawStr.CenterTextOnX("Graphics & Boxart", 260);
				spriteBatch.DrawString(gs.font, drawStr.text, drawStr.posText, Color.CornflowerBlue, 0.0f, drawStr.originText, 1.0f, SpriteEffects.None, 0.0f);
				drawStr.CenterTextOnX("Sam Miller ", 290);
				spriteBatch.DrawString(gs.font, drawStr.text, drawStr.posText, Color.White, 0.0f, drawStr.originText, 1.0f, SpriteEffects.None, 0.0f);
				drawStr.CenterTextOnX("http://www.artist.example", 320);
				spriteBatch.DrawString(gs.font, drawStr.text, drawStr.posText, Color.White, 0.0f, drawStr.originText, 1.0f, SpriteEffects.None, 0.0f);

				drawStr.CenterTextOnX("Planet Textures", 420);
				spriteBatch.DrawString(gs.font, drawStr.text, drawStr.posText, Color.CornflowerBlue, 0.0f, drawStr.originText, 1.0f, SpriteEffects.None, 0.0f);
				drawStr.CenterTextOnX("Spiral Graphics", 450);
				spriteBatch.DrawString(gs.font, drawStr.text, drawStr.posText, Color.White, 0.0f, drawStr.originText, 1.0f, SpriteEffects.None, 0.0f);
				drawStr.CenterTextOnX("http://www.spiralgraphics.biz", 480);
				spriteBatch.DrawString(gs.font, drawStr.text, drawStr.posText, Color.White, 0.0f, drawStr.originText, 1.0f, SpriteEffects.None, 0.0f);

				drawStr.CenterTextOnX("Sound", 580);
				spriteBatch.DrawString(gs.font, drawStr.text, drawStr.posText, Color.CornflowerBlue, 0.0f, drawStr.originText, 1.0f, SpriteEffects.None, 0.0f);
				drawStr.CenterTextOnX("Jordan Reed", 610);
				spriteBatch.DrawString(gs.font, drawStr.text, drawStr.posText, Color.White, 0.0f, drawStr.originText, 1.0f, SpriteEffects.None, 0.0f);
				drawStr.CenterTextOnX("http://audio.example", 640);
				spriteBatch.DrawString(gs.font, drawStr.text, drawStr.posText, Color.White, 0.0f, drawStr.originText, 1.0f, SpriteEffects.None, 0.0f);

				// End flushes the deferred batch, so every sprite and string queued in this frame
				// is drawn here.
				spriteBatch.End();
				base.Draw(gameTime);
			}
        }
    }
}
