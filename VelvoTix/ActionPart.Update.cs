/*
 * Runs one frame of the action phase of a round and, at its end, hands off to the strategy phase
 * or the summary. Update first re-initialises the scene on a state change, then branches on
 * elapsedEndRound. While it is zero the round runs: the timer counts down, objects are generated,
 * collided, animated, rewarded and dropped or respawned, conquest traces are evaluated, ship
 * textures are chosen and the player moves. Once the timer hits zero, conquered planets are
 * rebuilt from ownership IDs and the end-of-round wait decides the next state. CheckConquests,
 * CheckKIConquests and CheckConquestStatus share the ConqPlanets lists, and each planet's
 * GameObjectsID marks its owner. In multiplayer, every frame also writes, pumps and reads network
 * data.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using Microsoft.Xna.Framework.Storage;
using Microsoft.Xna.Framework.Net;
using RenbeRen;
using System.Xml.Serialization;


namespace VelvoTix
{
    /// <summary>
    /// eigentliches Spiel--> Action Part (Alles rund um das Spiel handeln
    /// </summary>
    public partial class ActionPart : Microsoft.Xna.Framework.DrawableGameComponent
    {
        /// <summary>
        /// Does nothing unless the action part is the active state. On the first frame after a
        /// state switch the scene is rebuilt before any game logic runs, so all later steps work on
        /// fresh objects.
        /// </summary>
        public override void Update(GameTime gameTime)
        {
            if (GameStatesManager.ActState == GameStatesManager.GameStates.ActionPart)
            {
                // IsStateChanged is raised by whichever state hands over to the action part, and
                // also at the bottom of this method when leaving it. Clearing it below ensures
                // Initialize and the default setup run only once per entry.
                if (GameStatesManager.IsStateChanged)
                {
                    Initialize();
                    SetActionPartObjectsDefault();

                    if (gs.SoundOnOff)
                    {
                        // The music is stopped before the action track starts, so the previous
                        // state's track does not keep playing.
                        MediaPlayer.Stop();
                        MediaPlayer.Play(ActionSound);
                    }

                    GameStatesManager.IsStateChanged = false;
                }

                gs.checkProfile();

                if (gs.vibration)
                {
                    // The rumble effect is advanced by the frame's elapsed seconds, so its timing
                    // does not depend on the frame rate.
                    rumble.Update((float)gameTime.ElapsedGameTime.TotalSeconds, gs.controllingPlayer);
                }

                // These two timers advance on every frame in this state, including paused frames
                // and the end-of-round wait.
                elapsedCONQFX += (float)gameTime.ElapsedGameTime.TotalSeconds;
                elapsedThruster += (float)gameTime.ElapsedGameTime.TotalSeconds;

                // A zero elapsedEndRound means the round is still being played. Any positive value
                // means the round is over, and the branches further below then count the wait
                // before the next state.
                if (elapsedEndRound == 0)
                {
                    if (Guide.IsVisible == true && gs.GameMode == ActionPart.GameType.SinglePlayerCampaign)
                    {// wenn das Pausenmenü auf ist wird simuliert das das input von Pc genommen wird
                        // In the campaign, opening the guide overlay forces pause, so the round
                        // timer and movement stop while the overlay covers the screen.
                        pause = true;
                    }

                    elapsedPause += (float)gameTime.ElapsedGameTime.TotalSeconds;

                    // The round timer is a TimeSpan. Reaching zero or below runs the end-of-round
                    // work once, because elapsedEndRound becomes positive further down.
                    if (time.TotalSeconds <= 0)
                    {//runden ende
                        // blnGo set to true stops the ready and go counters from growing (see the
                        // end of the running block).
                        blnGo = true; // zb go algo zu prüfen ob ready vorher da war go wird danach angezeigt (reihenfolge)
                        //player soll nicht animiert gelöscht werden
                        if (player.destroyAmin)
                        {
                            // 165 is at least 160, so the PlayerIsNotAlive call right after
                            // respawns the ship at once instead of waiting for an explosion
                            // animation.
                            player.destroyCounter = 165;
                            player.destroyAmin = false;
                            PlayerIsNotAlive();
                        }

                        gs.playe = player;

                        if (gs.GameMode == ActionPart.GameType.MultiPlayer)
                        {
                            // The second player is forced through the same immediate respawn as
                            // the local ship, whatever state it is in.
                            player2.destroyCounter = 165;
                            player2.destroyAmin = false;
                            Player2IsNotAlive();
                            gs.playe2 = player2;
                        }

                        if (gs.GameMode == ActionPart.GameType.SinglePlayerCampaign)
                        {
                            // In the campaign both competitors are reset and written back to gs,
                            // so the next phase starts from their reset state.
                            compet1.resetCompet();
                            gs.comp1 = compet1;
                            compet2.resetCompet();
                            gs.comp2 = compet2;
                        }

                        if (gs.SoundOnOff)
                        {
                            MediaPlayer.Stop();
                            MediaPlayer.IsRepeating = false;
                            MediaPlayer.Play(roundEndSound);
                        }

                        // Adding the frame time makes elapsedEndRound positive, so later frames
                        // take the end-of-round branches. If ElapsedGameTime were zero this frame,
                        // the value would stay zero and this block would run again.
                        elapsedEndRound += (float)gameTime.ElapsedGameTime.TotalSeconds;// zeit für conquestausgabe+pause vor
                        //neuer runde beginnt

                        foreach (Sprite spr in objects.GetObjects())
                        {
                            if (spr.typ == Sprite.GameObjectType.Player || spr.typ == Sprite.GameObjectType.Competitor)
                            {
                                spr.ConqPlanets.Clear();
                                foreach (Sprite planet in objects.GetObjects())
                                {
                                    if (planet.typ == Sprite.GameObjectType.Planet && spr.GameObjectsID == planet.GameObjectsID)
                                    {
                                        spr.ConqPlanets.Add(planet);
                                    }
                                }
                            }
                        }
                    }

                    // All movement, collision and conquest logic below runs only while the game is
                    // not paused. The frame that ends the round still passes through here once.
                    if (IsPaused() == false)
                    {
                        // The round timer only counts down while unpaused, so a pause does not use
                        // up round time.
                        time -= gameTime.ElapsedGameTime;
                        elapsedPlayerMapPosition += (float)gameTime.ElapsedGameTime.TotalSeconds;

                        // The minimap markers are recomputed at most every 0.2 s rather than every
                        // frame. The opponent markers are chosen per mode: two competitors in the
                        // campaign, the second player online.
                        if (elapsedPlayerMapPosition > 0.2f)
                        {
                            mapPosition = MiniMapPosWrap(player.position);

                            if (gs.GameMode == ActionPart.GameType.SinglePlayerCampaign)
                            {
                                mapPositionOpponent2 = MiniMapPosWrap(compet2.position);
                                mapPositionOpponent = MiniMapPosWrap(compet1.position);
                            }

                            else if (gs.GameMode == ActionPart.GameType.MultiPlayer)
                            {
                                mapPositionOpponent = MiniMapPosWrap(player2.position);
                            }

                            elapsedPlayerMapPosition = 0.0f;
                        }

                        // The ship position from before this frame's movement is kept. The
                        // scroller and UseConqLaser later compare it with the position after
                        // MovePlayer.
                        RocketPosBef = player.position;

                        MoveSprite m_sprite = new MoveSprite(player.direction, player.position);

                        // Shooting is allowed while alive, and also while a respawn timer is
                        // running (elapsedRespawn above zero).
                        if (player.alive == true || player.elapsedRespawn > 0)
                        {
                            Shoot(gameTime);
                        }

                        // New objects are generated and the aura and collision passes run before
                        // the per-sprite update below, so deaths from this frame's collisions are
                        // animated and collected in the same frame.
                        GenerateGameObjects(gameTime);
                        ki.AuraCheck(ref objects);
                        colDetect.CheckCollision(ref objects);

                        if (gs.GameMode == ActionPart.GameType.MultiPlayer)
                        {//routine für multiplayer //wenn das andere schiff auf einem selbst schießt und "getötet" wird
                            //muss eine "killed" nachricht senden ohne selbst zu sterben
                            if (gotMe == true && player.alive == true)
                            {
                                player.alive = false;
                                player.destroyAmin = true;
                                gotMe = false;
                            }
                            //wenn das selbst getötete schiff nicht sofort wieder lebendig wird durch false nachricht der anderen seite
                                //wird nach kurzer zeit automatisch wieder lebendig
                            if (player2.alive == false && player2.KillerID != player.GameObjectsID)
                            {
                                player2.alive = true;
                                player2.destroyAmin = false;
                            }

                            //überprüfung ob planet mit satelit welches das andere schiff "getötet" hat sich noch auf unserer view befindet
                                //wenn ja wird der satelit ebenfalls gelöscht
                            elapsedLastKilledSatPlanet += (float)gameTime.ElapsedGameTime.TotalSeconds;

                            if (killedSatPlanetSync != Vector2.Zero)
                            {
                                // A kill position equal to the satellite planet this side just
                                // cleared, received within 0.5 s, is treated as the echo of our
                                // own kill: it is discarded so a second satellite is not removed.
                                if (lastKilledSatPlanet == killedSatPlanetSync && elapsedLastKilledSatPlanet < 0.5f)
                                {
                                    killedSatPlanetSync = Vector2.Zero;
                                }
                                else
                                {
                                    foreach (Sprite spr in objects.GetObjects())
                                    {
                                        // Only the first live defence satellite orbiting the
                                        // planet at the received position is destroyed.
                                        // satOnlineKill marks it so that, once dropped, it is not
                                        // reported back to the other side.
                                        if (spr.typ == Sprite.GameObjectType.DefenseSatellite && spr.alive == true && spr.planet.position == killedSatPlanetSync)
                                        {
                                            // A planet with no satellites left on its counter ends
                                            // the search without killing anything, so the counter
                                            // cannot go below zero here.
                                            if (spr.planet.countSatelllite <= 0) { break; }

                                            spr.planet.countSatelllite--;
                                            spr.alive = false;
                                            spr.destroyAmin = true;
                                            spr.destroyCounter += 2;
                                            spr.satOnlineKill = true;
                                            killedSatPlanetSync = Vector2.Zero;
                                            break;
                                        }
                                    }
                                    // The kill position is cleared whether or not a matching
                                    // satellite was found. A planet outside the local object set
                                    // simply loses the message.
                                    killedSatPlanetSync = Vector2.Zero; // Planet ist außerhalb vom window->wird resettet
                                }    
                            }
                        }

                        /* Objekte die zerstört wurden löschen*/
                        List<Sprite> objectsToDrop = new List<Sprite>();

                        // Each sprite is updated and animated, then checked for death. Sprites to
                        // remove are collected in objectsToDrop and dropped after this loop, so
                        // the enumeration over GetObjects is not changed while it runs.
                        foreach (Sprite spr in objects.GetObjects())
                        {
                            spr.Update(gameTime);

                            if (spr.typ == Sprite.GameObjectType.Asteroid)
                            {
                                AsteroidsAlternateAnimation(spr);
                            }

                            if (spr.destroyAmin == true)
                            {
                                // The explosion runs while destroyCounter is below 160 and
                                // advances by 2 per frame. Starting from 4, that is about 78
                                // frames before destroyAmin is cleared.
                                if (spr.destroyCounter >= 160)
                                {
                                    spr.destroyAmin = false;
                                }
                                else
                                {
                                    if (spr.IsDrawable)
                                    {
                                        // The frame number is zero-padded to four digits by
                                        // picking the prefix: counter 8 loads explode0008, 42
                                        // loads explode0042, 150 loads explode0150. Sprites that
                                        // are not drawable skip the texture load but still advance
                                        // the counter.
                                        if (spr.destroyCounter < 10)
                                        {
                                            // The explosion cue fires once, on the frame where the
                                            // counter passes 8. Because the counter steps by 2
                                            // from an even start value, the sound is heard only
                                            // for counters that start even.
                                            if (spr.destroyCounter == 8 && gs.FX && spr.IsDrawable == true)
                                            {
                                                gs.sBank_explode.PlayCue("explosion");
                                            }

                                            spr.tex_destroyed = Game.Content.Load<Texture2D>("Textures/Partikel/Explosion/explode000" + spr.destroyCounter);
                                        }

                                        else if (spr.destroyCounter < 100)
                                        {
                                            spr.tex_destroyed = Game.Content.Load<Texture2D>("Textures/Partikel/Explosion/explode00" + spr.destroyCounter);
                                        }

                                        else if (spr.destroyCounter < 1000)
                                        {
                                            spr.tex_destroyed = Game.Content.Load<Texture2D>("Textures/Partikel/Explosion/explode0" + spr.destroyCounter);
                                        }

                                    }
                                    spr.destroyCounter += 2;
                                }
                            }

                            // A sprite is settled only when it is dead, its explosion has finished
                            // and no respawn timer has started. Starting that timer below keeps a
                            // recycled sprite from being settled twice.
                            if (spr.alive == false && spr.destroyAmin == false && spr.elapsedRespawn == 0)
                            {
                                /* checkt, ob jemand einen Gegner (Satellit oder auch player) platt gemacht hat->und fund up
                                 *  +exp) erhöht)*/
                                if (spr.KillerID == player.GameObjectsID)
                                {
                                    // The dead sprite's value goes to the fund of whoever killed
                                    // it, matched by KillerID against the player and, in the
                                    // campaign, against both competitors.
                                    player.fund += spr.value;
                                }

                                if (gs.GameMode == ActionPart.GameType.SinglePlayerCampaign)
                                {
                                    if (spr.KillerID == compet1.GameObjectsID)
                                    {
                                        compet1.fund += spr.value;
                                    }

                                    if (spr.KillerID == compet2.GameObjectsID)
                                    {
                                        compet2.fund += spr.value;
                                    }
                                }

                                // Aliens and pirates are never removed: they are put back at their
                                // start point with a fresh counter. Every other type is removed
                                // from the object list, and the player additionally starts its
                                // respawn timer.
                                if (spr.typ != Sprite.GameObjectType.Alien && spr.typ != Sprite.GameObjectType.Pirate)
                                {
                                    if (spr.typ == Sprite.GameObjectType.Player)
                                    {
                                        // A dropped player is no longer visited by this loop, but
                                        // the positive elapsedRespawn still lets Shoot and
                                        // MovePlayer run for it.
                                        spr.elapsedRespawn += (float)gameTime.ElapsedGameTime.TotalSeconds;
                                    }
                                    objectsToDrop.Add(spr);
                                }
                                else
                                {
                                    spr.position = spr.startpoint;
                                    spr.elapsedRespawn += (float)gameTime.ElapsedGameTime.TotalSeconds;
                                    spr.destroyCounter = 4;
                                }
                            }
                        }

                        if (gs.GameMode == ActionPart.GameType.MultiPlayer)
                        {
                            // For up to 0.5 s after the second player dies, gotYa is raised every
                            // frame. The timer only resets once that ship is alive again, so each
                            // death raises gotYa for one short window.
                            if (player2.alive == false && elapsedGotYa < 0.5f)
                            {
                                elapsedGotYa += (float)gameTime.ElapsedGameTime.TotalSeconds;
                                gotYa = true;
                            }

                            else if (player2.alive == true)
                            {
                                elapsedGotYa = 0;
                            }
                        }

                        // Dropping happens only after the update loop, so every object was updated
                        // exactly once this frame before any removal.
                        foreach (Sprite spr in objectsToDrop)
                        {
                            //Sonderloge für Satellit, möchte item aus liste löschen und somit auch das respawnspiel verhindern
                            objects.DropObject(spr);

                            if (spr.typ == Sprite.GameObjectType.DefenseSatellite)
                            {
                                // i is the index in gs.NewGameObjects of the first entry whose
                                // planet position matches the dead satellite. It is valid only if
                                // iIsSet ends up true.
                                int i = 0; // Index für wegzulöschenden Satelliten
                                bool iIsSet = false;

                                foreach (Sprite satVM in gs.NewGameObjects)
                                {// gs ist von viewModel klasse, zählt aufzubauenden satelitten im viewmodel zur bestimmung
                                    //des indexs für die satelitenposition im Array
                                    if (satVM.planet.position == spr.planet.position)
                                    {
                                        iIsSet = true;
                                        break;
                                    }
                                    i++;
                                }

                                // If no entry matches, neither the planet counter nor the list is
                                // touched.
                                if (iIsSet == true)
                                {
                                    foreach (Sprite planet in objects.GetObjects())
                                    {// sie verringert die zähler der satelliten der planeten->wird im strategypart ausgelesen
                                        if (planet.typ == Sprite.GameObjectType.Planet && spr.planet.position == planet.position)
                                        {
                                            // Only the first planet at that position has its
                                            // satellite counter reduced, and the search stops
                                            // there.
                                            planet.countSatelllite--;

                                            if (gs.GameMode == ActionPart.GameType.MultiPlayer)
                                            {
                                                /* für sync des satelitten, planeten mit satelliten welche vom anderen spieler gedropt wird im own view auch*/
                                                lastKilledSatPlanet = planet.position;

                                                // The planet position is reported to the other side
                                                // only for satellites destroyed locally. Satellites
                                                // removed because of a received message
                                                // (satOnlineKill) are not sent back, which avoids an
                                                // endless echo.
                                                if (spr.satOnlineKill == false)
                                                {   //-->schiff welches dabei war zb.lazer
                                                    killedSatPlanet = planet.position;
                                                }

                                                // Resetting the timer opens the 0.5 s window in
                                                // which an echo of this same planet is ignored.
                                                elapsedLastKilledSatPlanet = 0;

                                            }
                                            break;
                                        }
                                    }
                                    // The entry is removed by index, so the respawn list no longer
                                    // contains this satellite.
                                    gs.NewGameObjects.RemoveAt(i);// item --> satellit wird aus liste gelöscht
                                    
                                }
                            }
                        }

                        // A hit is consumed in one frame: it removes the shield and the flag is
                        // cleared, so the next hit finds no shield.
                        if (player.getHit == true)
                        {
                            player.shield = false;
                            player.getHit = false;
                        }

                        //wenn Spieler nur noch Leuchtender Asteroidenhaufen und kein triebwerk mehr hat
                        if (gs.vibration)
                        {
                            // makeRumble limits the death rumble to once per death.
                            // PlayerIsNotAlive clears it again on respawn.
                            if (player.alive == false && player.destroyAmin == true && makeRumble == false)
                            {
                                rumble.Rumble_Killed(gs.controllingPlayer);
                                makeRumble = true;
                            }
                        }

                        // This runs on every frame after the ship dies. PlayerIsNotAlive itself
                        // waits until destroyCounter has reached 160.
                        if (player.alive == false && player.destroyAmin == false)
                        {
                            PlayerIsNotAlive();
                        }

                        if (gs.GameMode == ActionPart.GameType.MultiPlayer)
                        {
                            if (player2.getHit == true)
                            {
                                player2.shield = false;
                                player2.getHit = false;
                            }

                            if (player2.alive == false && player2.destroyAmin == false)
                            {
                                Player2IsNotAlive();
                            }
                        }

                        else if (gs.GameMode == ActionPart.GameType.SinglePlayerCampaign)
                        {
                            // A competitor whose explosion has finished gets a new start position
                            // chosen and is respawned and placed there. The respawn inside
                            // CompetitorIsNotAlive is still gated on its destroy counter.
                            if (compet1.alive == false && compet1.destroyAmin == false)
                            {
                                SetNewStartPos();
                                CompetitorIsNotAlive(compet1, objConqWeaponNPC1);
                                SetStartPosition(gs.startPointCompetitor1, compet1);
                            }

                            if (compet2.alive == false && compet2.destroyAmin == false)
                            {
                                SetNewStartPos();
                                CompetitorIsNotAlive(compet2, objConqWeaponNPC2);
                                SetStartPosition(gs.startPointCompetitor2, compet2);
                            }
                        }

                        // Drawability is decided relative to the player using half the viewport
                        // size, which centres the visible window on the ship. The other conquest
                        // weapons are checked per mode because they live in separate collections.
                        IsDrawableInsp.CheckIfDrawable(player, this.GraphicsDevice.Viewport.Width / 2, this.GraphicsDevice.Viewport.Height / 2, ref objects);

                        if (gs.GameMode == ActionPart.GameType.SinglePlayerCampaign)
                        {
                            IsDrawableInsp.CheckIfDrawableOtherConqWeapons(player, this.GraphicsDevice.Viewport.Width / 2, this.GraphicsDevice.Viewport.Height / 2, ref objConqWeaponNPC1);
                            IsDrawableInsp.CheckIfDrawableOtherConqWeapons(player, this.GraphicsDevice.Viewport.Width / 2, this.GraphicsDevice.Viewport.Height / 2, ref objConqWeaponNPC2);
                        }

                        else if (gs.GameMode == ActionPart.GameType.MultiPlayer)
                        {
                            IsDrawableInsp.CheckIfDrawableOtherConqWeapons(player, this.GraphicsDevice.Viewport.Width / 2, this.GraphicsDevice.Viewport.Height / 2, ref objConqWeaponP2);
                        }

                        /* für Conquest */
                        ConqWeaponReleased();
                        // The status bar fill values are recomputed every frame from the current
                        // ConqPlanets lists.
                        CheckConquestStatus();



                        // A trace is only updated and tested for conquests once it holds more than
                        // 40 points. The competitors below need more than 50.
                        if (objConqWeaponP1.GetTrace().Count > 40)
                        {
                            objConqWeaponP1.Update(gameTime);
                            CheckConquests();
                        }

                        #region Logik für pink-gelben Conqtest strich um zelle

                        // A completed circle stays flagged for about 2 s: elapsed accumulates
                        // while the flag is set, and once it passes 2.0 the flag and timer are
                        // reset together.
                        if (elapsed > 2.0f && objConqWeaponP1.IsCircleComplete == true)
                        {
                            objConqWeaponP1.IsCircleComplete = false;
                            elapsed = 0.0f;
                        }

                        if (objConqWeaponP1.IsCircleComplete == true && elapsed < 2.0f)
                        {
                            elapsed += (float)gameTime.ElapsedGameTime.TotalSeconds;
                        }

                        #endregion                  

                        #region Logik für NPC

                        if (gs.GameMode == ActionPart.GameType.SinglePlayerCampaign)
                        {                       
                            // The competitors' conquest weapons follow the same rules as the
                            // player's, with a higher trace threshold and their own 2 s timers.
                            if (objConqWeaponNPC1.GetTrace().Count > 50)
                            {
                                objConqWeaponNPC1.Update(gameTime);
                                CheckKIConquests(compet1, objConqWeaponNPC1);
                            }

                            if (objConqWeaponNPC2.GetTrace().Count > 50)
                            {
                                objConqWeaponNPC2.Update(gameTime);
                                CheckKIConquests(compet2, objConqWeaponNPC2);
                            }

                            if (elapsedNPC1 > 2.0f && objConqWeaponNPC1.IsCircleComplete == true)
                            {
                                objConqWeaponNPC1.IsCircleComplete = false;
                                elapsedNPC1 = 0.0f;
                            }

                            if (objConqWeaponNPC1.IsCircleComplete == true && elapsedNPC1 < 2.0f)
                            {
                                elapsedNPC1 += (float)gameTime.ElapsedGameTime.TotalSeconds;
                            }

                            if (elapsedNPC2 > 2.0f && objConqWeaponNPC2.IsCircleComplete == true)
                            {
                                objConqWeaponNPC2.IsCircleComplete = false;
                                elapsedNPC2 = 0.0f;
                            }

                            if (objConqWeaponNPC2.IsCircleComplete == true && elapsedNPC2 < 2.0f)
                            {
                                elapsedNPC2 += (float)gameTime.ElapsedGameTime.TotalSeconds;
                            }
                        }
                        #endregion

                        elapsedRotate += (float)gameTime.ElapsedGameTime.TotalSeconds;

                        // Rotate runs at most every 0.05 s, so rotation speed is tied to time
                        // rather than to the frame rate.
                        if (elapsedRotate > 0.05f)
                        {
                            Rotate();
                            elapsedRotate = 0.0f;
                        }

                        #region Singleplayer
                        // The ship texture and its animation values are set again every frame, so
                        // a change of the shield flag shows up in the next frame.
                        if (gs.GameMode == ActionPart.GameType.SinglePlayerCampaign)
                        {
                            if (player.shield == true)
                            {
                                player.texture = gs.tex_rocket_w_shield;
                                player.SetAnimationValues(gs.tex_rocket_w_shield.Height, gs.tex_rocket_w_shield.Width, gs.tex_rocket_w_shield, 0.0f, true);
                            }
                            else
                            {
                                player.texture = gs.tex_rocket;
                                player.SetAnimationValues(gs.tex_rocket.Height, gs.tex_rocket.Width, gs.tex_rocket, 0.0f, true);
                            }
                        #endregion

                            #region Multiplayer
                        }

                        else if (gs.GameMode == ActionPart.GameType.MultiPlayer)
                        {
                            if (player.shield == true)
                            {
                                // The host always draws its own ship with tex_rocket and the
                                // client with tex_rocket2, so each side sees its own ship in its
                                // own colour.
                                if (gs.netGame.session.IsHost)
                                {
                                    player.texture = gs.tex_rocket_w_shield;
                                    player.SetAnimationValues(gs.tex_rocket_w_shield.Height, gs.tex_rocket_w_shield.Width, gs.tex_rocket_w_shield, 0.0f, true);
                                }
                                else
                                {
                                    player.texture = gs.tex_rocket2_w_shield;
                                    player.SetAnimationValues(gs.tex_rocket2_w_shield.Height, gs.tex_rocket2_w_shield.Width, gs.tex_rocket2_w_shield, 0.0f, true);
                                }
                            }

                            else
                            {
                                if (gs.netGame.session.IsHost)
                                {
                                    player.texture = gs.tex_rocket;
                                    player.SetAnimationValues(gs.tex_rocket.Height, gs.tex_rocket.Width, gs.tex_rocket, 0.0f, true);
                                }
                                else
                                {
                                    player.texture = gs.tex_rocket2;
                                    player.SetAnimationValues(gs.tex_rocket2.Height, gs.tex_rocket2.Width, gs.tex_rocket2, 0.0f, true);
                                }
                            }

                            if (player2.shield == true)
                            {
                                // The opponent gets the opposite texture from the local ship, so
                                // both machines show the same ship in the same colour.
                                if (gs.netGame.session.IsHost)
                                {
                                    player2.texture = gs.tex_rocket2_w_shield;
                                    player2.SetAnimationValues(gs.tex_rocket2_w_shield.Height, gs.tex_rocket2_w_shield.Width, gs.tex_rocket2_w_shield, 0.0f, true);
                                }
                                else
                                {
                                    player2.texture = gs.tex_rocket_w_shield;
                                    player2.SetAnimationValues(gs.tex_rocket_w_shield.Height, gs.tex_rocket_w_shield.Width, gs.tex_rocket_w_shield, 0.0f, true);
                                }
                            }

                            else
                            {
                                if (gs.netGame.session.IsHost)
                                {
                                    player2.texture = gs.tex_rocket2;
                                    player2.SetAnimationValues(gs.tex_rocket2.Height, gs.tex_rocket2.Width, gs.tex_rocket2, 0.0f, true);
                                }
                                else
                                {
                                    player2.texture = gs.tex_rocket;
                                    player2.SetAnimationValues(gs.tex_rocket.Height, gs.tex_rocket.Width, gs.tex_rocket, 0.0f, true);
                                }
                            }
                        }
                        #endregion

                        if (player.alive == true || player.elapsedRespawn > 0)
                        {
                            // Movement, like shooting, is allowed while alive or while the respawn
                            // timer is running.
                            MovePlayer();
                        }
                        if (gs.GameMode == ActionPart.GameType.SinglePlayerCampaign)
                        {
                            GenerateAsteroids(gameTime);
                        }
                        // UseConqLaser receives the position from before this frame's move, so it
                        // can work with both ends of the frame's movement.
                        UseConqLaser(RocketPosBef);

                        // The scroller gets the position change as previous minus current. Moving
                        // from X 500 to 503 passes -3, so the background shifts opposite to the
                        // ship.
                        scrollForward.Update(gameTime, RocketPosBef.X - player.position.X, RocketPosBef.Y - player.position.Y);

                        if (blnGo == false)
                        {
                            // Until blnGo is set, the ready and go counters grow once per frame.
                            // PlayerIsNotAlive sets them back to zero on respawn.
                            ready++;
                            go++;
                        }
                    }

                    // base.Update runs only on frames where the round is in progress, not during
                    // the end-of-round wait.
                    base.Update(gameTime);

                }

                else if (elapsedEndRound > 7 && round == 5)
                {
                    // After the fifth round's end wait passes 7 s, the completion rates are copied
                    // to gs and the game moves to the summary state.
                    gs.completeRateP1 = this.completeRateP1;
                    gs.completeRateCPU = this.completeRateCPU; // gamesetting für viewmodel
                    GameStatesManager.ActState = GameStatesManager.GameStates.Summary;
                    GameStatesManager.IsStateChanged = true;
                }

                else
                {
                    // In the campaign the end-of-round wait lasts 30 s. In multiplayer this value
                    // only grows, and the round only advances once both sides are ready.
                    elapsedEndRound += (float)gameTime.ElapsedGameTime.TotalSeconds;

                    if (gs.GameMode == ActionPart.GameType.SinglePlayerCampaign)
                    {
                        if (elapsedEndRound > 30)
                        {
                            // The round number is raised before switching to the strategy part, so
                            // that state reads the new value from gs.round.
                            round++;
                            gs.round = round;
                            SetMiniMapToDefault();
                            GameStatesManager.ActState = GameStatesManager.GameStates.StrategyPart;
                            GameStatesManager.IsStateChanged = true;
                            // Resetting to zero makes the next entry into the action part start a
                            // running round again.
                            elapsedEndRound = 0.0f;
                        }
                    }

                }

                //online game
                if (gs.GameMode == ActionPart.GameType.MultiPlayer)
                {

                    // With fewer than two gamers left, the session is disposed and nulled, which
                    // sends the game back to the start screen right below.
                    if (gs.netGame.session.AllGamers.Count < 2)
                    {
                        gs.netGame.session.Dispose();
                        gs.netGame.session = null;
                    }


                    if (gs.netGame.session != null)
                    {
                        // Outgoing data is written first, the network is pumped, then incoming
                        // data is read, so a frame's own state is sent before the opponent's is
                        // applied.
                        WriteNetworkData();

                        gs.netGame.UpdateNetwork();

                        ReadNetworkData();
                    }
                    else
                    {
                        // Online counters are reset and newGame is set, so the start screen sets
                        // up a fresh game.
                        gs.elapsedOnline = 0f;
                        gs.wrongPackets = 0;
                        GameStatesManager.ActState = GameStatesManager.GameStates.Startscreen;
                        GameStatesManager.IsStateChanged = true;
                        gs.newGame = true;
                    }


                    // Both sides must report ready before the round advances and the game moves to
                    // the strategy part.
                    if (iamReady == true && opponentReady == true)
                    {
                        round++;
                        gs.round = round;
                        SetMiniMapToDefault();
                        GameStatesManager.ActState = GameStatesManager.GameStates.StrategyPart;
                        GameStatesManager.IsStateChanged = true;
                    }
                }

            }
        }
        /// <summary>
        /// Turns the summed mapRate of each side's conquered planets into status bar fill values.
        /// In the campaign both competitors count as one CPU side; online the second player does. A
        /// side with no planets stays at 0.
        /// </summary>
        private void CheckConquestStatus()
        {


            completeRateP1 = 0;
            int value = 0;

            if (player.ConqPlanets.Count > 0)
            {
                foreach (Sprite planet in player.ConqPlanets)
                {
                    value += planet.mapRate;
                }

                // Width / 100 is integer division. With a bar 400 wide and a summed mapRate of 50:
                // 400 / 100 = 4, 4 * 50 = 200, and 200 / 5 = 40.
                completeRateP1 = (gs.tex_statusbar.Width / 100) * value;
                completeRateP1 = completeRateP1 / 5;
            }

            if (gs.GameMode == ActionPart.GameType.SinglePlayerCampaign)
            {
                completeRateCPU = 0;

                // The CPU rate adds up the planets of both competitors, so it reaches the same
                // scale as the player's rate only when their combined share is counted.
                if (compet1.ConqPlanets.Count > 0 || compet2.ConqPlanets.Count > 0)
                {
                    value = 0;

                    foreach (Sprite planet in compet1.ConqPlanets)
                    {
                        value += planet.mapRate;
                    }

                    foreach (Sprite planet in compet2.ConqPlanets)
                    {
                        value += planet.mapRate;
                    }

                    completeRateCPU = (gs.tex_statusbar.Width / 100) * value;
                    completeRateCPU = completeRateCPU / 5;
                }
            }

            else if (gs.GameMode == ActionPart.GameType.MultiPlayer)
            {
                completeRateCPU = 0;

                if (player2.ConqPlanets.Count > 0)
                {
                    value = 0;

                    foreach (Sprite planet in player2.ConqPlanets)
                    {
                        value += planet.mapRate;
                    }

                    completeRateCPU = (gs.tex_statusbar.Width / 100) * value;
                    completeRateCPU = completeRateCPU / 5;
                }

            }
        }
        /// <summary>
        /// Records the planets a competitor captured with a completed circle. Each planet in the
        /// competitor's ObjectsToDecide is tested against the trace and the start and end nodes of
        /// its conquest weapon. A new capture takes the competitor's texture and owner type and is
        /// taken away from the player.
        /// </summary>
        private void CheckKIConquests(Competitors comp, ConquererWeapon conqWeap)
        {
            if (conqWeap.IsCircleComplete)
            {
                foreach (Sprite planet in comp.ObjectsToDecide)
                {
                    if (planet.typ == Sprite.GameObjectType.Planet)
                    {
                        if (planet.CheckIfConquered(conqWeap.trace, conqWeap.StartNode, conqWeap.EndNode, true))
                        {
                            bool isAlreadyThere = false;

                            // Duplicates are detected by position, not by reference, and the loop
                            // keeps scanning after a match.
                            foreach (Sprite pl in compet1.ConqPlanets)
                            {
                                if (planet.position == pl.position)
                                {
                                    isAlreadyThere = true;
                                }
                            }


                            if (isAlreadyThere == false)
                            {
                                planet.texConq = comp.texConq;
                                planet.ownerType = Sprite.GameObjectType.Competitor;
                                planet.GameObjectsID = compet1.GameObjectsID;
                                if (comp.huntedTarget != null)
                                {
                                    comp.huntedTarget.GameObjectsID = compet1.GameObjectsID;
                                }
                                // für Gesamt-Statistik
                                if (planet.planetSiz == Sprite.planetSize.S)
                                {
                                    // The fund reward depends on planet size: S 100, M 200, L
                                    // DestroyFinish, XL 400, XXL 500. Any other size adds nothing.
                                    compet1.fund += 100;
                                }

                                else if (planet.planetSiz == Sprite.planetSize.M)
                                {
                                    compet1.fund += 200;
                                }

                                else if (planet.planetSiz == Sprite.planetSize.L)
                                {
                                    compet1.fund += DestroyFinish;
                                }

                                else if (planet.planetSiz == Sprite.planetSize.XL)
                                {
                                    compet1.fund += 400;
                                }

                                else if (planet.planetSiz == Sprite.planetSize.XXL)
                                {
                                    compet1.fund += 500;
                                }

                                compet1.ConqPlanets.Add(planet);
                                int i = 0;
                                bool iIsSet = false;

                                // The planet is removed from the player's list at the index of the
                                // first entry with the same position. If the player does not own
                                // it, the list is left unchanged.
                                foreach (Sprite pl in player.ConqPlanets)
                                {
                                    if (pl.position == planet.position)
                                    {
                                        iIsSet = true;
                                        break;
                                    }
                                    i++;
                                }

                                if (iIsSet == true)
                                {
                                    player.ConqPlanets.RemoveAt(i);
                                }
                            }
                        }
                    }
                }


            }

        }
        /// <summary>
        /// Resolves the local player's completed conquest circle. Only the Player sprite whose ID
        /// matches the weapon is considered, and each planet it must decide on is tested against
        /// the trace. New captures are added, rewarded, recoloured, stamped with the player's ID
        /// and removed from the opponents' lists.
        /// </summary>
        private void CheckConquests()
        {
            if (objConqWeaponP1.IsCircleComplete)
            {
                foreach (Sprite spr in objects.GetObjects())
                {
                    if (spr.typ == Sprite.GameObjectType.Player && objConqWeaponP1.GameObjectsID == spr.GameObjectsID)
                    {
                        foreach (Sprite planet in spr.ObjectsToDecide)
                        {
                            if (planet.typ == Sprite.GameObjectType.Planet)
                            {
                                if (planet.CheckIfConquered(objConqWeaponP1.trace, objConqWeaponP1.StartNode, objConqWeaponP1.EndNode, true))
                                {
                                    bool isAlreadyThere = false;

                                    if (gs.GameMode == ActionPart.GameType.MultiPlayer)
                                    {
                                        // Online, MPConqPlanet is set for every planet that passes
                                        // the check, even one the player already owns. If several
                                        // pass in one frame, only the last one remains.
                                        MPConqPlanet = planet.position;
                                    }

                                    foreach (Sprite pl in spr.ConqPlanets)
                                    {
                                        if (planet.position == pl.position)
                                        {
                                            isAlreadyThere = true;
                                        }
                                    }


                                    if (isAlreadyThere == false)
                                    {
                                        spr.ConqPlanets.Add(planet);


                                        if (gs.FX)
                                        {
                                            // The capture sound plays only for planets that were
                                            // not already owned.
                                            gs.sBank.PlayCue("charge4");
                                        }

                                        // für Gesamt_Statistik
                                        if (planet.planetSiz == Sprite.planetSize.S)
                                        {
                                            spr.fund += 100;
                                        }

                                        else if (planet.planetSiz == Sprite.planetSize.M)
                                        {
                                            spr.fund += 200;
                                        }

                                        else if (planet.planetSiz == Sprite.planetSize.L)
                                        {
                                            spr.fund += DestroyFinish;
                                        }

                                        else if (planet.planetSiz == Sprite.planetSize.XL)
                                        {
                                            spr.fund += 400;
                                        }

                                        else if (planet.planetSiz == Sprite.planetSize.XXL)
                                        {
                                            spr.fund += 500;
                                        }

                                        planet.texConq = spr.texConq;
                                        planet.ownerType = Sprite.GameObjectType.Player;
                                        // Each new capture adds 0.1 to elapsedConquered.
                                        elapsedConquered += 0.1f;
                                        // Stamping the owner's ID on the planet is what the
                                        // end-of-round rebuild of ConqPlanets relies on.
                                        planet.GameObjectsID = spr.GameObjectsID;

                                        if (gs.GameMode == ActionPart.GameType.SinglePlayerCampaign)
                                        {
                                            // In the campaign the planet is taken from whichever
                                            // competitor held it. Each list loses only its first
                                            // entry at that position.
                                            int i = 0;
                                            bool iIsSet = false;
                                            foreach (Sprite pl in compet1.ConqPlanets)
                                            {
                                                if (pl.position == planet.position)
                                                {
                                                    iIsSet = true;
                                                    break;
                                                }
                                                i++;
                                            }

                                            if (iIsSet == true)
                                            {
                                                compet1.ConqPlanets.RemoveAt(i);
                                            }

                                            i = 0;
                                            iIsSet = false;
                                            foreach (Sprite pl in compet2.ConqPlanets)
                                            {
                                                if (pl.position == planet.position)
                                                {
                                                    iIsSet = true;
                                                    break;
                                                }
                                                i++;
                                            }

                                            if (iIsSet == true)
                                            {
                                                compet2.ConqPlanets.RemoveAt(i);
                                            }

                                        }

                                        else if (gs.GameMode == ActionPart.GameType.MultiPlayer)
                                        {
                                            // Online, the captured planet leaves the second
                                            // player's list in the same way.
                                            int i = 0;
                                            bool iIsSet = false;
                                            foreach (Sprite pl in player2.ConqPlanets)
                                            {
                                                if (pl.position == planet.position)
                                                {
                                                    iIsSet = true;
                                                    break;
                                                }
                                                i++;
                                            }

                                            if (iIsSet == true)
                                            {
                                                player2.ConqPlanets.RemoveAt(i);
                                            }
                                        }
                                    }
                                }
                            }
                        }

                    }
                }
            }
        }
        /// <summary>
        /// Respawns the local ship once its explosion counter has reached 160, and does nothing
        /// before that. It restores the facing, rotation, start position and defaults, resets the
        /// scroll, rumble and ready/go display, clears the conquest trace and puts the ship back
        /// into the object list.
        /// </summary>
        private void PlayerIsNotAlive()
        {
            if (player.destroyCounter >= 160)
            {
                player.destroyCounter = 4;
                // Direction (0, -1) points up on screen, matching a rotation of 0.
                player.direction = new Vector2(0, -1);
                player.hoveDir = new Vector2(0, -1);
                player.rotation = 0f;
                SetStartPosition(gs.startPointPlayer, player);
                player.SetDefaultValues();
                // Setting the previous position to the new start position keeps the scroll delta
                // at zero on the respawn frame instead of jumping the background.
                RocketPosBef = player.position;
                scrollForward.SetDefault();

                if (gs.vibration)
                {
                    makeRumble = false;
                }

                ready = 0; //blendet oben buchstaben ready aus
                go = 0; //blendet buchstaben go aus
                // With blnGo and blnReady cleared, the ready and go counters start growing again
                // in Update.
                blnGo = false; //für zeit drankleben allgemeine widerholbarkeit
                blnReady = false; //gilt für spielkonflikt beim zurücksetzen

                // Clearing the trace means a half-drawn conquest loop does not survive death.
                objConqWeaponP1.ClearTrace();
                objects.AddObject(player);
            }
        }
        /// <summary>
        /// Respawns the second player after its explosion counter reaches 160: the ship gets
        /// default values, its trace is cleared and it is put back into the object list. It is not
        /// moved or rotated here.
        /// </summary>
        private void Player2IsNotAlive()
        {
            if (player2.destroyCounter >= 160)
            {
                player2.destroyCounter = 4;
                player2.SetDefaultValues();
                objConqWeaponP2.ClearTrace();
                objects.AddObject(player2);
            }
        }
        /// <summary>
        /// Respawns a competitor after its explosion counter reaches 160. The competitor is reset,
        /// marked alive, its conquest trace cleared and put back into the object list. Update sets
        /// the start position right after this call.
        /// </summary>
        private void CompetitorIsNotAlive(Competitors compet, ConquererWeapon weap)
        {
            if (compet.destroyCounter >= 160)
            {
                compet.destroyCounter = 4;
                compet.resetCompet();
                compet.alive = true;
                weap.ClearTrace();
                objects.AddObject(compet);
            }
        }
        /// <summary>
        /// Loads the asteroid animation frame named by alternateAnimCounter, zero-padded to four
        /// digits (7 loads m_0007, 23 loads m_0023). Counters of 100 or more keep the current
        /// texture, and asteroids that are not drawable skip the load.
        /// </summary>
        private void AsteroidsAlternateAnimation(Sprite spr)
        {
            if (spr.IsDrawable)
            {
                if (spr.alternateAnimCounter < 10)
                {
                    spr.texture = Game.Content.Load<Texture2D>("Textures/Enemys/Meteor/m_000" + spr.alternateAnimCounter);
                }

                else if (spr.alternateAnimCounter < 100)
                {
                    spr.texture = Game.Content.Load<Texture2D>("Textures/Enemys/Meteor/m_00" + spr.alternateAnimCounter);

                }
            }


        }
        /// <summary>
        /// Draws the map border when the player is within half a screen of a map edge. Each axis
        /// gets its distance to the nearest edge, which places the edge on screen relative to the
        /// ship's draw position. It then draws the horizontal line, the vertical line, or an
        /// L-shaped corner from 4-pixel texture tiles.
        /// </summary>
        public void DrawBarrier(SpriteBatch sb)
        {
            // 720 is the default distance on both axes, meaning no edge is near. Only values below
            // it trigger drawing.
            const int BLOCKWIDTH = 720; //720 um richtig zu zeichnen
            const int BLOCKHEIGHT = 720;
            float border_width = BLOCKWIDTH;
            float border_height = BLOCKHEIGHT;

            bool isDownDraw = false;
            bool isRightBarrier = false;

            Vector2 vec = new Vector2();

            #region Börder für Spieler gesetzt
            // Near the left edge, border_width is the distance to it, and the edge's screen X is
            // the ship's draw X minus that distance. With xl 0, ship X 100 and draw X 640, the
            // edge is drawn at screen X 540, and the barrier runs to the right from there.
            if (player.position.X < map.xl + this.GraphicsDevice.Viewport.Width / 2)
            {
                border_width = player.position.X - map.xl;
                vec.X = player.drawPos.X - border_width;
                isRightBarrier = true;
            }

            else if (player.position.X > map.xr - this.GraphicsDevice.Viewport.Width / 2)
            {
                border_width = map.xr - player.position.X;
                vec.X = player.drawPos.X + border_width;
                isRightBarrier = false;
            }

            // The same is done vertically: near the top the edge lies above the ship and the line
            // runs downward from it, while near the bottom it lies below and runs upward.
            if (player.position.Y < map.yo + this.GraphicsDevice.Viewport.Height / 2)
            {
                border_height = player.position.Y - map.yo;
                vec.Y = player.drawPos.Y - border_height;
                isDownDraw = true;
            }

            else if (player.position.Y > map.yu - this.GraphicsDevice.Viewport.Height / 2)
            {
                border_height = map.yu - player.position.Y;
                vec.Y = border_height + player.drawPos.Y;
                isDownDraw = false;
            }
            #endregion

            // Nothing is drawn unless at least one axis is closer to an edge than 720.
            if (border_width < BLOCKWIDTH || border_height < BLOCKHEIGHT)
            {
                // Near a corner, a corner piece is drawn at the edge crossing and both lines start
                // there and run only into the playable side, forming an L instead of full crossing
                // lines.
                if (border_width < BLOCKWIDTH && border_height < BLOCKHEIGHT)
                {
                    sb.Draw(tex_orbit, vec, Color.White);
                    if (isDownDraw == true)
                    {
                        for (int i = (int)vec.Y; i < this.GraphicsDevice.Viewport.Height; i += 4)
                        {
                            sb.Draw(tex_orbit_vert, new Vector2(vec.X, i), Color.White);
                        }
                    }
                    else
                    {
                        for (int i = (int)vec.Y; i > 0; i -= 4)
                        {
                            sb.Draw(tex_orbit_vert, new Vector2(vec.X, i), Color.White);
                        }
                    }
                    if (isRightBarrier == true)
                    {
                        for (int i = (int)vec.X; i < this.GraphicsDevice.Viewport.Width; i += 4)
                        {
                            sb.Draw(tex_orbit, new Vector2(i, vec.Y), Color.White);
                        }
                    }
                    else
                    {
                        for (int i = (int)vec.X; i > 0; i -= 4)
                        {
                            sb.Draw(tex_orbit, new Vector2(i, vec.Y), Color.White);
                        }
                    }
                }

                else if (border_width == BLOCKWIDTH && border_height < BLOCKHEIGHT)
                {
                    // Only a top or bottom edge is near, so a horizontal line is tiled across the
                    // full viewport width at the edge's screen Y.
                    for (int i = 0; i < this.GraphicsDevice.Viewport.Width; i += 4)
                    {
                        sb.Draw(tex_orbit, new Vector2(i, vec.Y), Color.White);
                    }
                }

                else if (border_width < BLOCKWIDTH && border_height == BLOCKHEIGHT)
                {
                    // Only a left or right edge is near, so a vertical line is tiled down the full
                    // viewport height at the edge's screen X.
                    for (int i = 0; i < this.GraphicsDevice.Viewport.Height; i += 4)
                    {
                        sb.Draw(tex_orbit_vert, new Vector2(vec.X, i), Color.White);
                    }
                }
            }
        }
    }
}
