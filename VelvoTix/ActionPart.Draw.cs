/*
 * Each frame in the action state, this draws the game world, then any overlays on top: the
 * round-start banners, the pause menu, the end-of-round payout screen, conquest messages and the
 * minimap. Everything goes through one SpriteBatch Begin/End pair in Deferred mode, so the order
 * of calls here is the layer order. The helpers DrawCompConqMessage, StartActionRound and
 * Pausemenue all draw into spriteBatch, so they must only run between that Begin and End. IsPaused
 * is called from Draw, reads gamepad input and changes pause, paus and elapsedPause; it can also
 * switch the game to the start screen. Several timers and flags are shared between frames:
 * elapsedEndRound, elapsedGetCash4Planets, getCash4Planets, getMoney, elapsedConquered,
 * scaleWellDone, blnGo and scaleGo. Some of them are advanced here and some are only read.
 */
#region using
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using RenbeRen;
using System.Xml.Serialization;
 
#endregion
namespace VelvoTix
{
    public partial class ActionPart : Microsoft.Xna.Framework.DrawableGameComponent
    {
        /// <summary>
        /// Draws nothing unless GameStatesManager.ActState is ActionPart. Pause input handling via
        /// IsPaused also runs only inside this branch.
        /// </summary>
        public override void Draw(GameTime gameTime)
        {
            

            if (GameStatesManager.ActState == GameStatesManager.GameStates.ActionPart)
            {
                // The clear runs before Begin, so each frame starts from black before the
                // background is drawn over it.
                GraphicsDevice.Clear(Color.Black);
                // In Deferred mode sprites are drawn in the order they are submitted, and the
                // layerDepth arguments passed below have no effect. Each later call in this method
                // therefore appears on top of the earlier ones.
                spriteBatch.Begin(SpriteSortMode.Deferred, BlendState.AlphaBlend);
               
               
                // The background goes first so that every later draw covers it.
                scrollForward.Draw(gameTime, spriteBatch); //Hintergrund

                

                // Barriers come right after the background, so weapon traces, sprites and the HUD
                // are drawn over them.
                DrawBarrier(spriteBatch);

                // A weapon is drawn only while its trace list holds at least one entry; an empty
                // trace draws nothing.
                if (objConqWeaponP1.GetTrace().Count > 0)
                {
                    objConqWeaponP1.Draw(spriteBatch, gameTime);
                    
                		
                }

                // The game mode decides which other weapons exist. Campaign draws the two NPC
                // weapons and multiplayer draws player 2's. Any other mode draws only player 1's
                // weapon.
                if (gs.GameMode == ActionPart.GameType.SinglePlayerCampaign)
                {
                    if (objConqWeaponNPC1.GetTrace().Count > 0)
                    {
                        objConqWeaponNPC1.Draw(spriteBatch, gameTime);
                        
                    }
                    if (objConqWeaponNPC2.GetTrace().Count > 0)
                    {
                        objConqWeaponNPC2.Draw(spriteBatch, gameTime);
                        
                    }
                }
                else if (gs.GameMode == ActionPart.GameType.MultiPlayer)
                {
                    if (objConqWeaponP2.GetTrace().Count > 0)
                    {
                        objConqWeaponP2.Draw(spriteBatch, gameTime);
                        
                    }
                }

                // All world sprites are drawn after the weapon traces, so they overlap them.
                foreach (Sprite objSprite in objects.GetObjects())
                {
                    objSprite.Draw(spriteBatch, gameTime);
                    
                }

                // The thruster sprite shows while the player is alive, and also while
                // elapsedRespawn is positive.
                if (player.alive == true || player.elapsedRespawn>0)
                {
                    antriebPos = new Vector2(player.drawPos.X, player.drawPos.Y);
                    // The flame position starts from a MoveSprite seeded with the player's
                    // direction and draw position. It is turned with RotateMe(true, 180f,
                    // rotation), then moved 40 units from drawPos along the resulting direction,
                    // with the map passed into Move.
                    MoveSprite antriebMove = new MoveSprite(player.direction, antriebPos);
                    antriebMove.RotateMe(true, 180f, player.rotation);
                    antriebPos = antriebMove.Move(40f, player.drawPos, antriebMove.getDirection(), true, map);


                    // The origin is the texture centre, so rotating by player.rotation pivots
                    // around the middle of the flame. The halves use integer division: a 65x33
                    // texture gives origin (32, 16).
                    antriebsOr.X = tex_antrieb.Width / 2;
                    antriebsOr.Y = tex_antrieb.Height / 2;


                    // The source rectangle skips the top 2 rows and drops 4 pixels from the width
                    // and the height. For a 64x32 texture that is (0, 2, 60, 28).
                    spriteBatch.Draw(tex_antrieb, antriebPos,
                    new Rectangle(0, 2,
                    tex_antrieb.Width-4, tex_antrieb.Height-4),
                    Color.White, player.rotation,
                    antriebsOr, 1f, SpriteEffects.None, 1f);

                }

                // The HUD is drawn after all world objects so it is never covered by them.
                DrawHud(spriteBatch, player);


                // Until blnGo is latched, StartActionRound runs each frame and draws the ready and
                // GO banners.
                if (blnGo == false)
                {
                    StartActionRound();
                }




                // IsPaused is evaluated first, so its input handling runs every frame even when
                // time.Seconds is 0. The menu is drawn only when it returns true and time.Seconds
                // is positive.
                if (IsPaused() && time.Seconds > 0)
                {
                    Pausemenue();
                }

                    // elapsedEndRound picks the end-of-round overlay. Above 0 and below 7 the
                    // ROUND FINISHED banner shows. From 7 upward, and only when round is not 5,
                    // the payout screen shows. The 30 assigned at the end of the payout keeps the
                    // value in the second range.
                    if (elapsedEndRound > 0f && elapsedEndRound < 7f)
                    {

                        // The position is centred using gs.strategy_bl's size, but
                        // strategy_bl_opacity is what gets drawn there. With a 1280x720 viewport
                        // and a 400x200 panel the corner lands at (440, 260).
                        Vector2 startPoint =new Vector2( GraphicsDevice.Viewport.Width / 2- gs.strategy_bl.Width / 2,GraphicsDevice.Viewport.Height / 2 - gs.strategy_bl.Height /2);
                            spriteBatch.Draw(strategy_bl_opacity, startPoint, Color.White);

                        // The border starts 2 pixels up and left of the panel corner, so it frames
                        // the panel edge.
                        drText.DrawBorderForRectangle(spriteBatch, new Vector2(GraphicsDevice.Viewport.Width / 2 - gs.strategy_bl.Width / 2-2, GraphicsDevice.Viewport.Height / 2 - gs.strategy_bl.Height /2-2), gs.strategy_bl.Width-1,gs.strategy_bl.Height, gs.tex_green_hor, gs.tex_green_vert);



                        // CenterTextComplete fills drText.text, posText and originText, which the
                        // DrawString below reads. It must be called first.
                        drText.CenterTextComplete("ROUND FINISHED");

                        spriteBatch.DrawString(gs.font, drText.text, drText.posText, Color.White,
                        0, drText.originText, 1.5f, SpriteEffects.None, 0);
                    }
                    else if (elapsedEndRound >= 7f && round != 5)
                    {
                        // The large panel is centred on screen and then pushed 35 pixels down.
                        Vector2 startPoint = new Vector2(GraphicsDevice.Viewport.Width / 2 - strategy_blXL.Width / 2, GraphicsDevice.Viewport.Height / 2 - strategy_blXL.Height / 2 + 35);
                        spriteBatch.Draw(strategy_blXL, startPoint, Color.White);
                        // Every planet in the world is shown at one tenth scale, at the position
                        // PayOffWrap maps it to.
                        foreach (Sprite s in objects.GetObjects())
                        {
                            if (s.typ == Sprite.GameObjectType.Planet)
                            {
                                spriteBatch.Draw(s.texture, PayOffWrap(s.position),
                                                null, Color.White, 0, new Vector2(0, 0), .1f, SpriteEffects.None, 1);
                        
                            }
                        }

                        // This per-planet payout timer is advanced only here, while the payout
                        // screen is drawn.
                        elapsedGetCash4Planets += (float)gameTime.ElapsedGameTime.TotalSeconds;


                        // For the first 1.5 seconds of each step, this shows conquered planet
                        // number getCash4Planets and its value. The count checks keep the index
                        // from being used on an empty list, or once it equals the count.
                        if (elapsedGetCash4Planets > 0f && elapsedGetCash4Planets <= 1.5f &&
                            player.ConqPlanets.Count > 0 && player.ConqPlanets.Count != getCash4Planets)
                        {
                            // The planet's size picks the player-coloured texture. A size outside
                            // S to XXL leaves the texture null.
                            Texture2D tex_Planetm = null;
                            if (player.ConqPlanets[getCash4Planets].planetSiz == Sprite.planetSize.S)
                            {
                                tex_Planetm = tex_miniMapP1_S;
                            }
                            else if (player.ConqPlanets[getCash4Planets].planetSiz == Sprite.planetSize.M)
                            {
                                tex_Planetm = tex_miniMapP1_M;
                            }
                            else if (player.ConqPlanets[getCash4Planets].planetSiz == Sprite.planetSize.L)
                            {
                                tex_Planetm = tex_miniMapP1_L;
                            }
                            else if (player.ConqPlanets[getCash4Planets].planetSiz == Sprite.planetSize.XL)
                            {
                                tex_Planetm = tex_miniMapP1_XL;
                            }
                            else if (player.ConqPlanets[getCash4Planets].planetSiz == Sprite.planetSize.XXL)
                            {
                                tex_Planetm = tex_miniMapP1_XXL;
                            }
                            spriteBatch.Draw(tex_Planetm, PayOffWrap(player.ConqPlanets[getCash4Planets].position),
                                                null, Color.White, 0, new Vector2(0, 0), .1f, SpriteEffects.None, 1);
                    
                    

                            // The planet's value is written at the same mapped position as its
                            // icon, at scale 1.
                            spriteBatch.DrawString(gs.font, player.ConqPlanets[getCash4Planets].value.ToString(), PayOffWrap(player.ConqPlanets[getCash4Planets].position), Color.White,
                                0, new Vector2(0, 0), 1f, SpriteEffects.None, 0);
                            // This branch runs on every frame of the 1.5 second window. getMoney
                            // makes sure each planet's value is added to fund and the sound plays
                            // only once.
                            if (getMoney == false)
                            {
                                if (gs.FX)
                                {
                                    gs.sBank.PlayCue("submit");
                                }
                                player.fund = player.fund + player.ConqPlanets[getCash4Planets].value;
                                getMoney = true;
                            }
                        }

                        

                        // After 1.5 seconds the timer resets and the next planet is selected with
                        // getMoney re-armed, or the payout ends. With three planets the index goes
                        // 0, 1, 2; at 2, Count-1 equals 2, so the else runs after about 4.5
                        // seconds. With no planets nothing is shown, and the else runs after the
                        // first 1.5 seconds.
                        if (elapsedGetCash4Planets > 1.5f)
                        {

                            elapsedGetCash4Planets = 0f;
                            if (player.ConqPlanets.Count-1 > getCash4Planets)
                            {
                                getCash4Planets++;
                                getMoney = false;
                            }
                            else
                            {
                                // When the payout ends, x is cleared, iamReady is raised and
                                // elapsedEndRound is set to 30.
                                x = 0;
                                iamReady = true;
                                elapsedEndRound = 30f;
                            }
                            
                        }
                    }
                

                    //wenn ein planet erobert wird
                    if (elapsedConquered > 0f)
                    {
                        // While elapsedConquered is positive, WELL DONE is drawn 100 pixels above
                        // the vertical centre at scale scaleWellDone.
                        drText.CenterTextOnX("WELL DONE",GraphicsDevice.Viewport.Height / 2 - 100);


                        spriteBatch.DrawString(gs.font, drText.text, drText.posText, Color.White,
                        0, drText.originText, scaleWellDone, SpriteEffects.None, 0);


                        // The timer and scale both grow here in Draw. The scale grows by 0.1 per
                        // frame, so at 60 frames per second it reaches about 7 before the reset
                        // after one second puts the timer back to 0 and the scale back to 1.
                        elapsedConquered = elapsedConquered + (float)gameTime.ElapsedGameTime.TotalSeconds;
                        scaleWellDone = scaleWellDone + .1f;
                        if (elapsedConquered > 1f)
                        {
                            elapsedConquered = 0f;
                            scaleWellDone =1f;
                        }
                    }





                    // In campaign mode a competitor that is conquering gets a message. When both
                    // are conquering, compet1 takes the lower slot and compet2 the upper one. A
                    // lone conqueror always takes the lower slot.
                    if (gs.GameMode == ActionPart.GameType.SinglePlayerCampaign)
                    {
                        if (compet1.planetConquering && compet2.planetConquering)
                        {

                            DrawCompConqMessage(compet1, true);
                            DrawCompConqMessage(compet2, false);
                        }
                        else if (compet1.planetConquering)
                        {
                            DrawCompConqMessage(compet1, true);
                        }
                        else if (compet2.planetConquering)
                        {
                            DrawCompConqMessage(compet2, true);
                        }


                    }

                    
                    //minimap
                   
                            foreach (Sprite s in gs.MiniMapPlanetPos)
                            {
                                // The base minimap planets are drawn at 0.05 scale at their stored
                                // positions, with no wrap mapping applied.
                                spriteBatch.Draw(s.texture, s.position, null, Color.White, 0, new Vector2(0, 0), .05f, SpriteEffects.None, 1);
                            }

                        

                    // In campaign mode, owned planets are drawn over the base minimap at 0.05
                    // scale through MiniMapPosWrap. The player's planets use the P1 textures and
                    // both competitors' planets use the NPC textures.
                    if (gs.GameMode == ActionPart.GameType.SinglePlayerCampaign)
                    {
                        foreach (Sprite s in player.ConqPlanets)//von spieler
                        {
                            // The size decides the icon, and a size outside S to XXL leaves it
                            // null.
                            Texture2D tex_Planetm=null;
                            if (s.planetSiz == Sprite.planetSize.S)
                            {
                                tex_Planetm = tex_miniMapP1_S;
                            }
                            else if (s.planetSiz == Sprite.planetSize.M)
                            {
                                tex_Planetm = tex_miniMapP1_M;
                            }
                            else if (s.planetSiz == Sprite.planetSize.L)
                            {
                                tex_Planetm = tex_miniMapP1_L;
                            }
                            else if (s.planetSiz == Sprite.planetSize.XL)
                            {
                                tex_Planetm = tex_miniMapP1_XL;
                            }
                            else if (s.planetSiz == Sprite.planetSize.XXL)
                            {
                                tex_Planetm = tex_miniMapP1_XXL;
                            }


                            spriteBatch.Draw(tex_Planetm, MiniMapPosWrap(s.position),
                                            null, Color.White, 0, new Vector2(0, 0), .05f, SpriteEffects.None, 1);
                        
                        }

                        foreach (Sprite c in compet1.ConqPlanets)//von NPC
                        {
                            Texture2D tex_Planetm2 = null;
                            if (c.planetSiz == Sprite.planetSize.S)
                            {
                                tex_Planetm2 = tex_miniMapNPC_S;
                            }
                            else if (c.planetSiz == Sprite.planetSize.M)
                            {
                                tex_Planetm2 = tex_miniMapNPC_M;
                            }
                            else if (c.planetSiz == Sprite.planetSize.L)
                            {
                                tex_Planetm2 = tex_miniMapNPC_L;
                            }
                            else if (c.planetSiz == Sprite.planetSize.XL)
                            {
                                tex_Planetm2 = tex_miniMapNPC_XL;
                            }
                            else if (c.planetSiz == Sprite.planetSize.XXL)
                            {
                                tex_Planetm2 = tex_miniMapNPC_XXL;
                            }
                               
                            spriteBatch.Draw(tex_Planetm2, MiniMapPosWrap(c.position),
                                            null, Color.White, 0, new Vector2(0, 0), .05f, SpriteEffects.None, 1);
                        
                            
                        }

                        foreach (Sprite c in compet2.ConqPlanets)//von NPC2
                        {
                            Texture2D tex_Planetm3 = null;
                            if (c.planetSiz == Sprite.planetSize.S)
                            {
                                tex_Planetm3 = tex_miniMapNPC_S;
                            }
                            else if (c.planetSiz == Sprite.planetSize.M)
                            {
                                tex_Planetm3 = tex_miniMapNPC_M;
                            }
                            else if (c.planetSiz == Sprite.planetSize.L)
                            {
                                tex_Planetm3 = tex_miniMapNPC_L;
                            }
                            else if (c.planetSiz == Sprite.planetSize.XL)
                            {
                                tex_Planetm3 = tex_miniMapNPC_XL;
                            }
                            else if (c.planetSiz == Sprite.planetSize.XXL)
                            {
                                tex_Planetm3 = tex_miniMapNPC_XXL;
                            }
                            spriteBatch.Draw(tex_Planetm3, MiniMapPosWrap(c.position),
                                            null, Color.White, 0, new Vector2(0, 0), .05f, SpriteEffects.None, 1);
                        }

                        // The orbit markers are drawn last: tex_orbit_p at mapPosition, and
                        // tex_orbit_e at both opponent positions.
                        spriteBatch.Draw(tex_orbit_p, mapPosition, Color.White);
                        spriteBatch.Draw(tex_orbit_e, mapPositionOpponent, Color.White);
                        
                        spriteBatch.Draw(tex_orbit_e, mapPositionOpponent2, Color.White);
                    }
                    else if (gs.GameMode == ActionPart.GameType.MultiPlayer)
                    {
                        // In multiplayer the colours depend on the session role. On the host,
                        // player's planets use the P1 textures and player2's use the NPC textures.
                        // On any other machine the two are swapped.
                        foreach (Sprite s in player.ConqPlanets)//von spieler
                        {
                            Texture2D tex_Planetm = null;
                            if (s.planetSiz == Sprite.planetSize.S)
                            {
                                if (gs.netGame.session.IsHost)
                                {
                                    tex_Planetm = tex_miniMapP1_S;
                                }
                                else
                                {
                                    tex_Planetm = tex_miniMapNPC_S;
                                }
                            }
                            else if (s.planetSiz == Sprite.planetSize.M)
                            {
                                if (gs.netGame.session.IsHost)
                                {
                                    tex_Planetm = tex_miniMapP1_M;
                                }
                                else
                                {
                                    tex_Planetm = tex_miniMapNPC_M;
                                }
                            }
                            else if (s.planetSiz == Sprite.planetSize.L)
                            {
                                if (gs.netGame.session.IsHost)
                                {
                                    tex_Planetm = tex_miniMapP1_L;
                                }
                                else
                                {
                                    tex_Planetm = tex_miniMapNPC_L;
                                }
                            }
                            else if (s.planetSiz == Sprite.planetSize.XL)
                            {
                                if (gs.netGame.session.IsHost)
                                {
                                    tex_Planetm = tex_miniMapP1_XL;
                                }
                                else
                                {
                                    tex_Planetm = tex_miniMapNPC_XL;
                                }
                            }
                            else if (s.planetSiz == Sprite.planetSize.XXL)
                            {
                                if (gs.netGame.session.IsHost)
                                {
                                    tex_Planetm = tex_miniMapP1_XXL;
                                }
                                else
                                {
                                    tex_Planetm = tex_miniMapNPC_XXL;
                                }
                            }

                            
                            spriteBatch.Draw(tex_Planetm, MiniMapPosWrap(s.position),
                                            null, Color.White, 0, new Vector2(0, 0), .05f, SpriteEffects.None, 1);
                        
                        }

                        // This is the mirror of the loop above: P1 textures are used when this
                        // machine is not the host.
                        foreach (Sprite c in player2.ConqPlanets)
                        {
                            Texture2D tex_Planetm2 = null;
                            if (c.planetSiz == Sprite.planetSize.S)
                            {
                                if (!gs.netGame.session.IsHost)
                                {
                                    tex_Planetm2 = tex_miniMapP1_S;
                                }
                                else
                                {
                                    tex_Planetm2 = tex_miniMapNPC_S;
                                }
                            }
                            else if (c.planetSiz == Sprite.planetSize.M)
                            {
                                if (!gs.netGame.session.IsHost)
                                {
                                    tex_Planetm2 = tex_miniMapP1_M;
                                }
                                else
                                {
                                    tex_Planetm2 = tex_miniMapNPC_M;
                                }
                            }
                            else if (c.planetSiz == Sprite.planetSize.L)
                            {
                                if (!gs.netGame.session.IsHost)
                                {
                                    tex_Planetm2 = tex_miniMapP1_L;
                                }
                                else
                                {
                                    tex_Planetm2 = tex_miniMapNPC_L;
                                }
                            }
                            else if (c.planetSiz == Sprite.planetSize.XL)
                            {
                                if (!gs.netGame.session.IsHost)
                                {
                                    tex_Planetm2 = tex_miniMapP1_XL;
                                }
                                else
                                {
                                    tex_Planetm2 = tex_miniMapNPC_XL;
                                }
                            }
                            else if (c.planetSiz == Sprite.planetSize.XXL)
                            {
                                if (!gs.netGame.session.IsHost)
                                {
                                    tex_Planetm2 = tex_miniMapP1_XXL;
                                }
                                else
                                {
                                    tex_Planetm2 = tex_miniMapNPC_XXL;
                                }
                            }
                            
                            spriteBatch.Draw(tex_Planetm2, MiniMapPosWrap(c.position),
                                            null, Color.White, 0, new Vector2(0, 0), .05f, SpriteEffects.None, 1);
                        

                        }

                        // The orbit markers follow the same rule. On the host mapPosition gets
                        // tex_orbit_p; otherwise mapPosition gets tex_orbit_e and the opponent
                        // position gets tex_orbit_p.
                        if (gs.netGame.session.IsHost)
                        {
                            spriteBatch.Draw(tex_orbit_p, mapPosition, Color.White);
                            spriteBatch.Draw(tex_orbit_e, mapPositionOpponent, Color.White);
                        }
                        else
                        {
                            spriteBatch.Draw(tex_orbit_e, mapPosition, Color.White);
                            spriteBatch.Draw(tex_orbit_p, mapPositionOpponent, Color.White);
                        }
                    }

                    // The minimap frame sits at x 65 and 235 pixels above the bottom. It is sized
                    // to one fifth of gs.tex_map, plus 2 pixels of width and 10 of height.
                    drText.DrawBorderForRectangle(spriteBatch, new Vector2(65, GraphicsDevice.Viewport.Height - 235), gs.tex_map.Width / 5 + 2,gs.tex_map.Height / 5 + 10, gs.tex_green_hor, gs.tex_green_vert); 

                // End submits everything queued since Begin. Any draw after this line would need
                // its own Begin.
                spriteBatch.End();            	
                base.Draw(gameTime);
                

            }
        }
        /// <summary>
        /// Draws one enemy-conquest warning plus the hunted planet. firstMessages chooses the lower
        /// slot (100 above the bottom) or the upper one (200 above). It reads comp.huntedTarget,
        /// which must be set whenever planetConquering is true.
        /// </summary>
        private void DrawCompConqMessage(Competitors comp, bool firstMessages)
        {
            int sizeMulti=0;
            int ypos;

            if(firstMessages)
            {
                ypos = GraphicsDevice.Viewport.Height - 100;
            }
            else
            {
                ypos = GraphicsDevice.Viewport.Height - 200;
            }

            // The warning text is centred horizontally at the slot's y.
            drText.CenterTextOnX("Enemy is trying to conquer a Planet!!!", ypos);


            spriteBatch.DrawString(gs.font, drText.text, drText.posText, Color.White,
            0, drText.originText, 1, SpriteEffects.None, 0);

            // Bigger planets are raised further above the text. S and M lift by 50, L by 100, XL
            // by 150 and XXL by 200, and any other size by 0. On a 720 pixel screen in the lower
            // slot, an XL planet is drawn at y 470.
            if (comp.huntedTarget.planetSiz == Sprite.planetSize.S)
            {
                sizeMulti = 50;
            }
            else if (comp.huntedTarget.planetSiz == Sprite.planetSize.M)
            {
                sizeMulti = 50;
            }
            else if (comp.huntedTarget.planetSiz == Sprite.planetSize.L)
            {
                sizeMulti = 100;
            }
            else if (comp.huntedTarget.planetSiz == Sprite.planetSize.XL)
            {
                sizeMulti = 150;
            }
            else if (comp.huntedTarget.planetSiz == Sprite.planetSize.XXL)
            {
                sizeMulti = 200;
            }

            // The planet image goes DestroyFinish pixels in from the right edge, at one fifth
            // scale.
            spriteBatch.Draw(comp.huntedTarget.texture, new Vector2(GraphicsDevice.Viewport.Width - DestroyFinish, ypos - sizeMulti),
                null, Color.White, 0, new Vector2(0, 0), .2f, SpriteEffects.None, 1);
        }
        /// <summary>
        /// Draws the two round-start banners, driven by the ready and go counters. Nothing is drawn
        /// while pause is set. Once blnGo is latched, Draw stops calling this method.
        /// </summary>
        private void StartActionRound()
        {
            	
            	
            // The round banner shows while ready is at least 30 and blnReady is false. Round 5 is
            // worded as the last round.
            if (ready >= 30 && blnReady == false && pause == false)
            {
                if (round==5)
                {
                    drText.CenterTextComplete("LAST ROUND READY?");
                }
                else
                {
                    drText.CenterTextComplete("ROUND " + round.ToString() + " READY?");
                }
                


                // The banner is drawn at three times the font size.
                spriteBatch.DrawString(gs.font, drText.text, drText.posText, Color.White,
                0, drText.originText, 3, SpriteEffects.None, 0);

                // Once ready passes 100, blnReady latches and the round banner no longer shows.
                if (ready > 100)
                {
                    blnReady = true;
                }
            }
            // GO shows while go is at least 130 and blnGo is false.
            if (go >= 130 && blnGo == false && pause == false)
            {
                drText.CenterTextComplete("GO");

                spriteBatch.DrawString(gs.font, drText.text, drText.posText, Color.White,
                 0, drText.originText, scaleGo, SpriteEffects.None, 0);
                    // The GO text grows by 0.3 scale per frame drawn.
                    scaleGo += 0.3f;
                // Once go passes 150, blnGo latches and ends the countdown. scaleGo is set back to
                // 4, the size the text starts at next time.
                if (go > 150)
                {
                    blnGo = true;
                    
                    scaleGo = 4;
                }
                
            }
            
        }
            
        /// <summary>
        /// Draws the pause panel, the PAUSED title at four times the font size, and the two entries
        /// at y 400 and 420. The entry matching paus is drawn in CornflowerBlue. drText holds a
        /// single text at a time, so each CenterTextOnX must come right before its own DrawString.
        /// </summary>
        private void Pausemenue()
        {
           

            Vector2 startPoint = new Vector2(GraphicsDevice.Viewport.Width / 2 - gs.strategy_bl.Width / 2 , GraphicsDevice.Viewport.Height / 2 - gs.strategy_bl.Height / 2 );
            spriteBatch.Draw(gs.strategy_bl, startPoint, Color.White);

            drText.CenterTextComplete("PAUSED");


            spriteBatch.DrawString(gs.font, drText.text, drText.posText, Color.White,
            0, drText.originText, 4, SpriteEffects.None, 0);

            drText.CenterTextOnX("Back To Menu", 400);

            // Back To Menu is highlighted when the selection is exit.
            if (paus == PauseMenue.exit)
            {

                spriteBatch.DrawString(gs.font, drText.text, drText.posText, Color.CornflowerBlue,
                0, drText.originText, .8f, SpriteEffects.None, 0);
            }
            else
            {
                spriteBatch.DrawString(gs.font, drText.text, drText.posText, Color.White,
                0, drText.originText, .8f, SpriteEffects.None, 0);
            }

            // Continue Game is laid out 20 pixels below Back To Menu.
            drText.CenterTextOnX("Continue Game", 420);
            if (paus == PauseMenue.contiGame)
            {

                spriteBatch.DrawString(gs.font, drText.text, drText.posText, Color.CornflowerBlue,
                0, drText.originText, .8f, SpriteEffects.None, 0);
            }
            else
            {
                spriteBatch.DrawString(gs.font, drText.text, drText.posText, Color.White,
                0, drText.originText, .8f, SpriteEffects.None, 0);
            }

            // The border is offset 2 pixels up and left of the panel, the same way as the
            // round-finished frame.
            drText.DrawBorderForRectangle(spriteBatch, new Vector2(GraphicsDevice.Viewport.Width / 2 - gs.strategy_bl.Width / 2 - 2, GraphicsDevice.Viewport.Height / 2 - gs.strategy_bl.Height / 2 - 2)
                        , gs.strategy_bl.Width - 1, gs.strategy_bl.Height, gs.tex_green_hor, gs.tex_green_vert);


        }
        
        /// <summary>
        /// contiGame is the first member and so the zero value of the enum.
        /// </summary>
        enum PauseMenue
        {
            contiGame,
            exit
        }

        /// <summary>
        /// Handles pause input only in campaign mode; in any other mode it returns pause unchanged.
        /// elapsedPause is compared against 0.2 seconds for each action and reset to 0 after one,
        /// so a button held down does not repeat every frame. elapsedPause has to be advanced per
        /// frame for these gates to open.
        /// </summary>
        private bool IsPaused()
        {
            if (gs.GameMode == ActionPart.GameType.SinglePlayerCampaign)
            {
                bool fx=false;
                GamePadState input = GamePad.GetState(gs.controllingPlayer);
                  // A disconnected pad forces pause on and pauses the music when sound is enabled.
                  if (!input.IsConnected)
                  {
                      pause = true;
                      if (gs.SoundOnOff)
                      {
                          MediaPlayer.Pause();
                      }
                  }
                  else
                  {
                      GamePadState gamePadState = GamePad.GetState(gs.controllingPlayer);

                      // Start toggles pause. Unpausing also resets the highlighted entry to
                      // Continue Game, so the menu opens on it next time.
                      if (gamePadState.Buttons.Start == ButtonState.Pressed && elapsedPause > .2f)
                      {
                          if (pause == false)
                          {
                              pause = true;
                              if (gs.SoundOnOff)
                              {
                                  MediaPlayer.Pause();
                              }
                          }
                          else if (pause == true)
                          {
                              pause = false;
                              paus = PauseMenue.contiGame;
                              if (gs.SoundOnOff)
                              {
                                  MediaPlayer.Resume();
                              }
                          }

                          elapsedPause = 0.0f;
                      }
                  }

                  // While paused, the stick or D-pad moves the selection and A activates it.
                  if (pause == true)
                  {
                      // fx is cleared each frame, so the sound below plays only on frames where
                      // the selection actually moved.
                      fx = false;

                      // The menu has only two entries, so up and down both switch to the other
                      // one.
                      if (paus == PauseMenue.contiGame && elapsedPause > .2f)
                      {
                          if (GamePad.GetState(gs.controllingPlayer).DPad.Down == ButtonState.Pressed ||
                              GamePad.GetState(gs.controllingPlayer).ThumbSticks.Left.Y < 0)
                          {
                              if (elapsedPause > .2f)
                              {
                              fx = true;
                              paus = PauseMenue.exit;
                              elapsedPause = 0f;
                              }

                          }
                          else if (GamePad.GetState(gs.controllingPlayer).DPad.Up == ButtonState.Pressed ||
                              GamePad.GetState(gs.controllingPlayer).ThumbSticks.Left.Y > 0)
                          {
                              if (elapsedPause > .2f)
                              {
                              fx = true;
                              paus = PauseMenue.exit;
                              elapsedPause = 0f;
                              }
                          }
                          else if (GamePad.GetState(gs.controllingPlayer).Buttons.A == ButtonState.Pressed && elapsedPause > .2f)
                          {
                              pause = false;
                              MediaPlayer.Resume();
                              elapsedPause = 0f;
                          }
                      }

                      // This block runs after the one above. When that block has just moved the
                      // selection to exit, elapsedPause is already 0, which fails this check, so
                      // the same frame cannot move it straight back.
                      if (paus == PauseMenue.exit && elapsedPause > .2f)
                      {
                          if (GamePad.GetState(gs.controllingPlayer).DPad.Down == ButtonState.Pressed ||
                              GamePad.GetState(gs.controllingPlayer).ThumbSticks.Left.Y < 0)
                          {
                              if (elapsedPause > .2f)
                              {
                              fx = true;
                              paus = PauseMenue.contiGame;
                              elapsedPause = 0f;

                              }
                          }
                          else if (GamePad.GetState(gs.controllingPlayer).DPad.Up == ButtonState.Pressed ||
                              GamePad.GetState(gs.controllingPlayer).ThumbSticks.Left.Y > 0)
                          {
                              if (elapsedPause > .2f)
                              {
                              fx = true;
                              paus = PauseMenue.contiGame;
                              elapsedPause = 0f;
                              }
                          }
                          else if (GamePad.GetState(gs.controllingPlayer).Buttons.A == ButtonState.Pressed && elapsedPause > .2f)
                          {
                              // A on Back To Menu stops the music, switches the state to
                              // Startscreen, resets gs.round to 1 and flags the state change.
                              MediaPlayer.Stop();
                              GameStatesManager.ActState = GameStatesManager.GameStates.Startscreen;
                              gs.round = 1;
                              GameStatesManager.IsStateChanged = true;
                          }
                      }

                      // The selection sound needs both the FX setting and a selection change in
                      // this frame.
                      if (gs.FX)
                      {
                          if (fx)
                          {
                              gs.sBank.PlayCue("submit");
                          }
                      }
                  }
            }


            return pause;

        }
    }
   
}
