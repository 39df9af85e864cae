/*
 * Draws the heads-up display for one frame of the action screen: the countdown label and remaining
 * seconds, two opposing progress strips inside a status bar frame, and the round number and cash.
 * The timer text turns red in the last five seconds. Progress segments are drawn only in the
 * single-player campaign and multiplayer modes, and in multiplayer the host and the client swap
 * which texture sits on which side. Every horizontal position comes from the viewport width and
 * the status bar texture width, and each element has its own fixed row.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Storage;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Net;
using RenbeRen;

namespace VelvoTix
{
    public partial class ActionPart : DrawableGameComponent
    {
        /// <summary>
        /// Selects the HUD layout in DrawHud; SplitScreen gets the status bar frame but no progress
        /// segments.
        /// </summary>
        public enum GameType
        {
            SinglePlayerCampaign,
            MultiPlayer,
            SplitScreen,
        };

        private void DrawHud(SpriteBatch spriteBatch, Player rock)
        {
            String str = "TIME";
            drText.CenterTextOnX(str, 60);
            // The label is drawn at scale 2 and the seconds below it at scale 1, both centred on X
            // through drText, and both turn red once TotalSeconds is 5 or less.
            if (time.TotalSeconds <= 5)
            {
                spriteBatch.DrawString(gs.font, drText.text, drText.posText, Color.Red, 0, drText.originText, 2, SpriteEffects.None, 0);
            }
            else
            {
                spriteBatch.DrawString(gs.font, drText.text, drText.posText, Color.White, 0, drText.originText, 2, SpriteEffects.None, 0);
            }
            // The int cast truncates, so 5.4 seconds already reads "5" but stays white, because
            // the colour test uses the untruncated TotalSeconds.
            str = "" + (int)time.TotalSeconds;
            drText.CenterTextOnX(str, 95);
            if (time.TotalSeconds <= 5)
            {
                spriteBatch.DrawString(gs.font, drText.text, drText.posText, Color.Red, 0, drText.originText, 1, SpriteEffects.None, 0);
            }
            else
            {
                spriteBatch.DrawString(gs.font, drText.text, drText.posText, Color.White, 0, drText.originText, 1, SpriteEffects.None, 0);
            }
            // Player segments start at the frame's left edge and step right, and CPU segments
            // start one segment width in from the right edge and step left, so the two strips grow
            // toward each other. With a 1280-wide viewport, a 400-wide bar and 20-wide segments,
            // completeRateP1 = 3 puts P1 pieces at x 440, 460 and 480, and completeRateCPU = 2
            // puts CPU pieces at x 820 and 800. The loops stop on equality, so each rate must be
            // zero or more.
            if (gs.GameMode == GameType.SinglePlayerCampaign)
            {
                int offsetX = 0;
                int segment;
                for (segment = 0; segment != completeRateP1; segment++)                
                {
                    spriteBatch.Draw(gs.tex_statusP1, new Vector2(GraphicsDevice.Viewport.Width/2 - gs.tex_statusbar.Width/2+offsetX, 115), Color.White);
                    offsetX += gs.tex_statusP1.Width;
                }
                offsetX = 0;
                for (segment = 0; segment != completeRateCPU; segment++)
                {
                    spriteBatch.Draw(gs.tex_statusCPU, new Vector2(GraphicsDevice.Viewport.Width / 2 + gs.tex_statusbar.Width / 2 - gs.tex_statusCPU.Width + offsetX, 115), Color.White);
                    offsetX -= gs.tex_statusCPU.Width;
                }
            }

            // Same layout as the campaign, but the textures depend on IsHost: the host draws
            // tex_statusP1 on the left and tex_statusCPU on the right, and a client draws the
            // reverse. The left strip steps by tex_statusP1's width whichever texture it draws.
            if (gs.GameMode == GameType.MultiPlayer)
            {
                int offsetX = 0;
                int segment;
                for (segment = 0; segment != completeRateP1; segment++)
                {
                    if (gs.netGame.session.IsHost)
                    {
                        spriteBatch.Draw(gs.tex_statusP1, new Vector2(GraphicsDevice.Viewport.Width / 2 - gs.tex_statusbar.Width / 2 + offsetX, 115), Color.White);
                    }
                    else
                    {
                        spriteBatch.Draw(gs.tex_statusCPU, new Vector2(GraphicsDevice.Viewport.Width / 2 - gs.tex_statusbar.Width / 2 + offsetX, 115), Color.White);
                    }
                    offsetX += gs.tex_statusP1.Width;

                }

                offsetX = 0;
                for (segment = 0; segment != completeRateCPU; segment++)
                {
                    if (gs.netGame.session.IsHost)
                    {
                        spriteBatch.Draw(gs.tex_statusCPU, new Vector2(GraphicsDevice.Viewport.Width / 2 + gs.tex_statusbar.Width / 2 - gs.tex_statusCPU.Width + offsetX, 115), Color.White);
                        offsetX -= gs.tex_statusCPU.Width;
                    }
                    else
                    {
                        spriteBatch.Draw(gs.tex_statusP1, new Vector2(GraphicsDevice.Viewport.Width / 2 + gs.tex_statusbar.Width / 2 - gs.tex_statusCPU.Width + offsetX, 115), Color.White);
                        offsetX -= gs.tex_statusCPU.Width;
                    }
                }
            }
            // The frame uses the segments' row at y 115 and is drawn after them.
            spriteBatch.Draw(gs.tex_statusbar, new Vector2(GraphicsDevice.Viewport.Width / 2 - gs.tex_statusbar.Width / 2, 115), Color.White);

            spriteBatch.DrawString(gs.font, "Round " + round.ToString(), new Vector2(64, 35), Color.White, 0, new Vector2(0, 0), 1, SpriteEffects.None, 0);

            spriteBatch.DrawString(gs.font, "Cash " + player.fund.ToString(), new Vector2(64, 60), Color.White, 0, new Vector2(0, 0), 1, SpriteEffects.None, 0);            
        }        
    }
}
