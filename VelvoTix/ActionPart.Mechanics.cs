/*
 * Turns gamepad input into ship motion, steering, shots and conquest-laser traces, and places
 * ships at their starts. It converts map coordinates to mini-map and strategy-screen coordinates
 * and spawns asteroids and enemy shots. It also keeps a two-player network session in step. Shoot,
 * UseConqLaser, ConqWeaponReleased and the conquest code set one-shot fields (createShoot,
 * createConqWeapon, clearConqWeapon, MPConqPlanet, gotYa, killedSatPlanet). WriteNetworkData sends
 * these fields and resets them. ReadNetworkData reads the same values back in the same order and
 * applies them to player2, so the two methods must always list their fields identically.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Net;
using Microsoft.Xna.Framework.Storage;
using RenbeRen;
using System.Xml.Serialization;

namespace VelvoTix
{
    public partial class ActionPart : Microsoft.Xna.Framework.DrawableGameComponent
    {
        /// <summary>
        /// Overwrites each mini-map sprite's position with its screen position, so the positions
        /// must still hold map coordinates when this runs.
        /// </summary>
        private void MakeMiniMap()
        {
            foreach (Sprite pla in gs.MiniMapPlanetPos)
            {
                pla.position = MiniMapPosWrap(pla.position);
            }
        }

        /// <summary>
        /// Maps a point to mini-map pixels. The point's share of xr (or yu), as a percent, is
        /// scaled by the map texture size over 500. For example, with texture width 250, xr 1000
        /// and X 500: 250/500 = 0.5, 500/1000*100 = 50, 0.5*50 = 25, plus 65 gives 90.
        /// </summary>
        private Vector2 MiniMapPosWrap(Vector2 vec)
        {
            double calPosX;
            double calPosY;

            // Only xr is used as the extent, so X = 0 lands on the fixed left offset added below.
            calPosX = (((double)gs.tex_map.Width / 500) * ((double)vec.X / (double)gs.ChosenMap.xr * 100));
            //so rücken wir die Darstellung der Galaxy in die Mitte des Gesamtbildes
            calPosX += 65;

            calPosY = (((double)gs.tex_map.Height / 500) * ((double)vec.Y / (double)gs.ChosenMap.yu * 100));
            // Y is measured from the viewport height, so the mini-map stays at the same distance
            // from the bottom edge at any resolution.
            calPosY = calPosY + base.GraphicsDevice.Viewport.Height - 236;

            return new Vector2((float)calPosX, (float)calPosY);
        }

     
        /// <summary>
        /// Maps a map point onto the strategy_blXL image centred on the screen. The 0.01 and 100
        /// cancel, so X becomes Width*X/xr. Example: xr 1000, image width 400, X 250 gives 100; on
        /// a 1280-wide viewport, 640 - 200 = 440 is added, so the result is 540.
        /// </summary>
        private Vector2 PayOffWrap(Vector2 vec)
        {
            double calPosX;
            double calPosY;

            calPosX = (0.01 * ((100 / (double)gs.ChosenMap.xr)) * (double)(strategy_blXL.Width)) * (double)vec.X;
            // Viewport.Width / 2 and Width / 2 are integer divisions, so odd sizes are truncated
            // before the subtraction.
            calPosX += (base.GraphicsDevice.Viewport.Width / 2 - strategy_blXL.Width / 2);


            calPosY = (0.01 * ((100 / (double)gs.ChosenMap.yu)) * (double)(strategy_blXL.Height)) * (double)vec.Y;
            calPosY = calPosY + base.GraphicsDevice.Viewport.Height / 2 - strategy_blXL.Height / 2;
            // After centring, the whole result is shifted 20 pixels down.
            calPosY = calPosY + 20;

            return new Vector2((float)calPosX, (float)calPosY);
        }

        /// <summary>
        /// Packet layout: int packet type, position, direction, shot flag, trace-add flag,
        /// trace-clear flag, conquered planet, rotation, gotYa, killedSatPlanet, ready flag.
        /// ReadNetworkData reads in exactly this order, so both methods must change together.
        /// </summary>
        private void WriteNetworkData()
        {
            //schreibt Daten als Byte-Form der spezifischen Multiplayer Session 
            //BinaryWriter mit PacketWriter verbunden in NetworkPart gefüllt mit Daten und kann gesendet werden...
            gs.netGame.packetWriter.Write((int)gs.packT);
            gs.netGame.packetWriter.Write(player.position);
            gs.netGame.packetWriter.Write(player.direction);
            // Each one-shot value is reset right after it is written, so an event goes out in one
            // packet only and is not repeated next frame.
            gs.netGame.packetWriter.Write(createShoot);
            createShoot = false;
            gs.netGame.packetWriter.Write(createConqWeapon);
            createConqWeapon = false;
            gs.netGame.packetWriter.Write(clearConqWeapon);
            clearConqWeapon = false;
            // Vector2.Zero means "no planet conquered this frame"; the reader skips the conquest
            // step when it sees it.
            gs.netGame.packetWriter.Write(MPConqPlanet);
            MPConqPlanet = Vector2.Zero;
            gs.netGame.packetWriter.Write(player.rotation);
            gs.netGame.packetWriter.Write(gotYa);
            gotYa = false;
            gs.netGame.packetWriter.Write(killedSatPlanet);
            killedSatPlanet = Vector2.Zero;
            // iamReady is not reset, so the ready state goes out again in every packet.
            gs.netGame.packetWriter.Write(iamReady);
            // ReliableInOrder keeps packets in sequence and resends lost ones, so the one-shot flags
            // arrive, in the order they were raised on the sending side.
            gs.netGame.session.LocalGamers[0].SendData(gs.netGame.packetWriter, SendDataOptions.ReliableInOrder);
        }

        /// <summary>
        /// Drains every queued packet for each local gamer and ignores packets the local machine
        /// sent. Packets whose leading int equals gs.packT are unpacked in the writer's order onto
        /// player2 and the sync fields. Other packets only raise gs.wrongPackets.
        /// </summary>
        private void ReadNetworkData()
        {
            //für jeden local player check für Daten, von player2 kommen positiondaten
            foreach (LocalNetworkGamer gamer in gs.netGame.session.LocalGamers)
            {
                // Looping until the queue is empty applies every pending packet in one frame.
                // Position and rotation end at the last packet's values, while shots and trace
                // events fire once per packet.
                while (gamer.IsDataAvailable)
                {
                    //Metadaten:
                    try
                    {
                        NetworkGamer sender;
                        // Loads the next packet into packetReader; all Read calls below consume it
                        // from the start.
                        gamer.ReceiveData(gs.netGame.packetReader, out sender);
                        //daten von sich nicht zurücklesen:
                        if (!sender.IsLocal)
                        {
                            // Only the rest of a packet whose type matches is read, so a foreign
                            // packet never shifts values into the wrong fields.
                            if (gs.netGame.packetReader.ReadInt32() == (int)gs.packT)
                            {
                                player2.position = gs.netGame.packetReader.ReadVector2();
                                player2.direction = gs.netGame.packetReader.ReadVector2();
                                // Each boolean replays a one-shot event raised on the other side:
                                // a shot spawned from player2, a trace point at player2's
                                // position, or a cleared trace.
                                if (gs.netGame.packetReader.ReadBoolean())
                                {
                                    CreateShoot(player2);
                                }
                                if (gs.netGame.packetReader.ReadBoolean())
                                {
                                    objConqWeaponP2.AddTrace(player2.position);
                                }
                                if (gs.netGame.packetReader.ReadBoolean())
                                {
                                    objConqWeaponP2.ClearTrace();
                                }
                                // A non-zero vector is the position of a planet the opponent has
                                // just conquered.
                                Vector2 cpMP = gs.netGame.packetReader.ReadVector2();
                                if (cpMP != Vector2.Zero)
                                {
                                    // If player2 already owns a planet at this position, the
                                    // packet is ignored, so a repeated report cannot add the same
                                    // planet to ConqPlanets twice.
                                    bool double_check = false;
                                    foreach (Sprite allConqPlanets in player2.ConqPlanets)
                                    {
                                        if (cpMP == allConqPlanets.position)
                                        {
                                            double_check = true;
                                        }
                                    }
                                    if (!double_check)
                                    {
                                        // The planet is found by exact Vector2 equality with the
                                        // received position, and only Planet-type objects are
                                        // compared.
                                        foreach (Sprite si in objects.GetObjects())
                                        {
                                            if (si.typ == Sprite.GameObjectType.Planet)
                                            {
                                                if (si.position == (cpMP))
                                                {
                                                    // Ownership is handed over by switching the planet's
                                                    // conquest texture, owner type and ID to player2's
                                                    // values.
                                                    si.texConq = player2.texConq;
                                                    si.ownerType = Sprite.GameObjectType.Player;
                                                    si.GameObjectsID = player2.GameObjectsID;
                                                    player2.ConqPlanets.Add(si);
                                                    // counter records the planet's index in the local
                                                    // player's list. It is removed with RemoveAt after
                                                    // the loop, because changing a List inside its own
                                                    // foreach makes the enumerator throw.
                                                    int counter = 0;
                                                    bool delTH = false;
                                                    foreach (Sprite allConqPlanets in player.ConqPlanets)
                                                    {
                                                        if (allConqPlanets.position == cpMP)
                                                        {
                                                            delTH = true;
                                                            break;
                                                        }
                                                        counter++;
                                                    }
                                                    if (delTH)
                                                    {
                                                        player.ConqPlanets.RemoveAt(counter);
                                                    }
                                                    // Stops at the first planet with this position.
                                                    break;
                                                }
                                            }
                                        }
                                    }
                                }
                                // These reads run whether or not a planet was reported, so the
                                // stream stays aligned with the writer's field order.
                                player2.rotation = gs.netGame.packetReader.ReadSingle();
                                // gotMe and killedSatPlanetSync are overwritten by every packet,
                                // so they hold the values from the last packet read.
                                gotMe = gs.netGame.packetReader.ReadBoolean();
                                killedSatPlanetSync = gs.netGame.packetReader.ReadVector2();
                                opponentReady = gs.netGame.packetReader.ReadBoolean();
                            }
                            else
                            {
                                // The counter lives in gs and is only reset on the jump. After the
                                // 10001st mismatch, the game switches to the start screen.
                                gs.wrongPackets++;
                                if (gs.wrongPackets > 10000)
                                {
                                    gs.wrongPackets = 0;
                                    GameStatesManager.ActState = GameStatesManager.GameStates.Startscreen;
                                    GameStatesManager.IsStateChanged = true;
                                }
                            }
                        }
                    }
                    catch (System.Exception e)
                    {
                        // The exception text is built and discarded; the while loop then goes on
                        // with the next queued packet.
                        e.ToString();
                    }
                }
            }
        }

        /// <summary>
        /// Gives competitor 1 a random side other than the player's, then gives competitor 2 the
        /// first side in the order unten, oben, links, rechts that neither of them holds.
        /// </summary>
        private void SetNewStartPos()
        {
            {
                int random;
                // i is never compared to anything reachable, so the loop ends only through a
                // break. Each draw picks an allowed side with probability 3/4 when the player
                // holds one of the four sides.
                for(int i = 0; i != -1; i++)
                {
                    random = GameStart.random.Next(4);
                    if(random == 0 && gs.startPointPlayer != GameStart.StartPunkt.unten)
                    {
                        gs.startPointCompetitor1 = GameStart.StartPunkt.unten;
                        break;
                    }
                    if (random == 1 && gs.startPointPlayer != GameStart.StartPunkt.oben)
                    {
                        gs.startPointCompetitor1 = GameStart.StartPunkt.oben;
                        break;
                    }
                    if (random == 2 && gs.startPointPlayer != GameStart.StartPunkt.links)
                    {
                        gs.startPointCompetitor1 = GameStart.StartPunkt.links;
                        break;
                    }
                    if (random == 3 && gs.startPointPlayer != GameStart.StartPunkt.rechts)
                    {
                        gs.startPointCompetitor1 = GameStart.StartPunkt.rechts;
                        break;
                    }
                }
            }

            // Example: player unten and competitor 1 oben. The first test fails on unten, the
            // second fails on oben, and competitor 2 gets links.
            if (gs.startPointCompetitor1 != GameStart.StartPunkt.unten && gs.startPointPlayer != GameStart.StartPunkt.unten)
            {
                gs.startPointCompetitor2 = GameStart.StartPunkt.unten;
                
            }
            else if(gs.startPointCompetitor1 != GameStart.StartPunkt.oben && gs.startPointPlayer != GameStart.StartPunkt.oben)
            {
                gs.startPointCompetitor2 = GameStart.StartPunkt.oben;
            }
            else if (gs.startPointCompetitor1 != GameStart.StartPunkt.links && gs.startPointPlayer != GameStart.StartPunkt.links)
            {
                gs.startPointCompetitor2 = GameStart.StartPunkt.links;
            }
            else if (gs.startPointCompetitor1 != GameStart.StartPunkt.rechts && gs.startPointPlayer != GameStart.StartPunkt.rechts)
            {
                gs.startPointCompetitor2 = GameStart.StartPunkt.rechts;
            }
        }

        /// <summary>
        /// Puts the sprite 20 units inside the chosen map edge, centred along that edge. For oben,
        /// links and rechts, it turns the sprite by 180, 90 or 270 through MoveSprite. For unten,
        /// it keeps the existing heading.
        /// </summary>
        private void SetStartPosition(GameStart.StartPunkt pos, Sprite spr)
        {
            Vector2 v;
            if (pos == GameStart.StartPunkt.unten)
            {
                v = new Vector2(gs.ChosenMap.xr / 2, gs.ChosenMap.yu - 20);
                spr.position = v;
                // MovePlayer drifts along hoveDir as a direction, so the first coasting step
                // follows the heading the sprite starts with.
                spr.hoveDir = spr.direction;
            }
            else if (pos == GameStart.StartPunkt.oben)
            {
                v = new Vector2(gs.ChosenMap.xr / 2, gs.ChosenMap.yo + 20);
                spr.position = v;
                MoveSprite m = new MoveSprite(spr.direction, v);
                // The starting rotation passed is 0, not spr.rotation, and the new direction is
                // read back from m after the turn.
                spr.rotation = m.RotateMe(true, 180, 0);
                spr.direction = m.getDirection();
                // hoveDir must follow the new direction, because MovePlayer coasts along hoveDir
                // when there is no thrust.
                spr.hoveDir = spr.direction;
            }
            else if (pos == GameStart.StartPunkt.links)
            {
                v = new Vector2(gs.ChosenMap.xl + 20, gs.ChosenMap.yu / 2);
                spr.position = v;
                MoveSprite m = new MoveSprite(spr.direction, v);
                spr.rotation = m.RotateMe(true, 90, 0);
                spr.direction = m.getDirection();
                spr.hoveDir = spr.direction;
            }
            else if (pos == GameStart.StartPunkt.rechts)
            {
                v = new Vector2(gs.ChosenMap.xr - 20, gs.ChosenMap.yu / 2);
                spr.position = v;
                MoveSprite m = new MoveSprite(spr.direction, v);
                spr.rotation = m.RotateMe(true, 270, 0);
                spr.direction = m.getDirection();
                spr.hoveDir = spr.direction;
            }
        }

        /// <summary>
        /// Moves the player each frame. The right trigger picks thrust from the current heading;
        /// with no trigger, the ship drifts along the last thrust direction. The movement delta is
        /// then handed to the player's conquest weapon.
        /// </summary>
        private void MovePlayer()
        {
            MoveSprite m = new MoveSprite(player.direction, player.position);
            // Kept so the position change this frame can be passed to ConfigureDrawTrace at the
            // end.
            Vector2 playerBefore = player.position;
            // Trigger bands: above 0 and below 0.3 moves at speed/3, 0.3 up to below 0.6 at
            // speed/2, and 0.6 to 1.0 at full speed. For example, 0.45 moves at speed/2.
            if (GamePad.GetState(gs.controllingPlayer).Triggers.Right > 0)
            {
                //Ist z.B. ein Planet Ziel, dann muss am Ziel die Geschwindigkeit immer weiter zurückgehen
                if (GamePad.GetState(gs.controllingPlayer).Triggers.Right > 0 && GamePad.GetState(gs.controllingPlayer).Triggers.Right < 0.3)
                    player.position = m.Move(player.speed / 3, player.position, player.direction, true, map);
                else
                        if (GamePad.GetState(gs.controllingPlayer).Triggers.Right >= 0.3 && GamePad.GetState(gs.controllingPlayer).Triggers.Right < 0.6)
                        player.position = m.Move(player.speed / 2, player.position, player.direction, true, map);
                else
                    if (GamePad.GetState(gs.controllingPlayer).Triggers.Right >= 0.6)
                        if (GamePad.GetState(gs.controllingPlayer).Triggers.Right <= 1.0)
                            player.position = m.Move(player.speed, player.position, player.direction, true, map);

                // Storing the thrust direction here is what makes later coasting continue along
                // the last heading used under thrust.
                player.hoveDir = player.direction;
                player.MakeAura();
                player.antriebCounter += 1;
                // The thruster frame counter runs 1 to 120, then jumps back to 30. After the first
                // run, frames 30 to 120 loop: 121 becomes 30.
                if (player.antriebCounter > 120)
                    player.antriebCounter = 30;

                // The frame number is zero-padded to four digits: 7 gives antrieb0007, 45 gives
                // antrieb0045, and 110 gives antrieb0110.
                if (player.antriebCounter < 10)
                    tex_antrieb = Game.Content.Load<Texture2D>("Textures/Partikel/Antrieb/antrieb000" + player.antriebCounter);
                else if (player.antriebCounter < 100)
                    tex_antrieb = Game.Content.Load<Texture2D>("Textures/Partikel/Antrieb/antrieb00" + player.antriebCounter);
                else if (player.antriebCounter >= 100)
                    tex_antrieb = Game.Content.Load<Texture2D>("Textures/Partikel/Antrieb/antrieb0" + player.antriebCounter);
            }
            else
            {
                elapsedThruster = 27;
                // Releasing the trigger restarts the thruster animation from frame 1 on the next
                // press and shows frame 0000 meanwhile.
                player.antriebCounter = 1;
                tex_antrieb = Game.Content.Load<Texture2D>("Textures/Partikel/Antrieb/antrieb0000");
                // Coasting uses a quarter of speed along hoveDir, not along the current heading,
                // so turning without thrust does not change the drift.
                player.position = m.Move(player.speed / 4, player.position, player.hoveDir, true, map);
                player.MakeAura();
            }
            objConqWeaponP1.ConfigureDrawTrace(player.position - playerBefore);
        }

        /// <summary>
        /// Spawns the shots for one trigger pull 60 units ahead of the ship along its heading,
        /// shaped by its weapon kind. It serves both the local player and player2, whose shots
        /// arrive through ReadNetworkData. An unknown weapon kind spawns nothing.
        /// </summary>
        private void CreateShoot(Player play)
        {
            Vector2 shootpos = new Vector2();
            MoveSprite m = new MoveSprite(play.direction, play.position);
            shootpos = m.Move(60, play.position, play.direction, true, map);


            if (play.weaponKind == Player.ArtOfWeapon.OneWay)
            {
                Weapon s = new Weapon(shootpos, play.direction, play.rotation, tex_oneShoot.Height, tex_oneShoot.Width, play.PowerUpRange, tex_oneShoot,
                                      Color.White, 18, map, play.GameObjectsID);
                objects.AddObject(s);
            }
            else if (play.weaponKind == Player.ArtOfWeapon.Double)
            {
                Weapon s1 = new Weapon(shootpos, play.direction, play.rotation, tex_oneShoot.Height, tex_oneShoot.Width, play.PowerUpRange, tex_oneShoot,
                                      Color.White, 18, map, play.GameObjectsID);
                objects.AddObject(s1);
            }
            else if (play.weaponKind == Player.ArtOfWeapon.ThreeWay)
            {
                Weapon s1, s2;
                float rot = 0;
                rot = play.rotation;
                Weapon s11 = new Weapon(shootpos, m.getDirection(), rot, tex_oneShoot.Height, tex_oneShoot.Width,
                            play.PowerUpRange, tex_oneShoot, Color.White, 18, map, play.GameObjectsID);
                objects.AddObject(s11);

                // After each RotateMe, m.getDirection() is read, as Rotate does, so each side shot
                // flies along its own turned heading, starting 30 units from the ship.
                rot = m.RotateMe(true, 45, play.rotation);
                shootpos = m.Move(30, play.position, m.getDirection(), true, map);
                s1 = new Weapon(shootpos, m.getDirection(), rot, tex_oneShoot.Height, tex_oneShoot.Width,
                                play.PowerUpRange, tex_oneShoot, Color.White, 18, map, play.GameObjectsID);
                objects.AddObject(s1);

                // Turns 90 back from the first side shot's rotation, which puts the third shot 45
                // past the centre on the other side.
                rot = m.RotateMe(false, 90, rot);
                shootpos = m.Move(30, play.position, m.getDirection(), true, map);
                s2 = new Weapon(shootpos, m.getDirection(), rot, tex_oneShoot.Height, tex_oneShoot.Width,
                                play.PowerUpRange, tex_oneShoot, Color.White, 18, map, play.GameObjectsID);
                objects.AddObject(s2);
            }
            else if (play.weaponKind == Player.ArtOfWeapon.Beam)
            {
                // Beam shots use the beam texture's size and image; the other fields match the
                // single shot.
                Weapon s1 = new Weapon(shootpos, play.direction, play.rotation, tex_beamShoot.Height, tex_beamShoot.Width, play.PowerUpRange, tex_beamShoot,
                                      Color.White, 18, map, play.GameObjectsID);
                objects.AddObject(s1);
            }
        }

        /// <summary>
        /// Fires only when more time than PowerUpFrequence has passed and A is held. The timer
        /// resets only on a shot, so holding A fires once per interval. At 60 frames per second
        /// with 0.25, the 16th frame (0.267 s) fires.
        /// </summary>
        private void Shoot(GameTime gt)
        {
            elapsedShoot += (float)gt.ElapsedGameTime.TotalSeconds;
            // Cleared at the start of every call, so the network flag is true only in frames that
            // actually fired.
            createShoot = false;
            //Schießempfindlichkeit von spezieller Waffe
            if (elapsedShoot > player.PowerUpFrequence)
            {
                if (GamePad.GetState(gs.controllingPlayer).Buttons.A == ButtonState.Pressed)
                {
                    createShoot = true;
                    if (gs.FX)
                    {
                        gs.sBank_laser.PlayCue("laser");
                    }
                    CreateShoot(player);

                    elapsedShoot = 0;
                }
            }
        }

        /// <summary>
        /// Adds up the player's movement since posBefore. Each time either axis passes ±25 while
        /// the left trigger is held, it adds a trace point and resets the sum. In the campaign,
        /// each competitor builds its own trace the same way while it is conquering.
        /// </summary>
        private void UseConqLaser(Vector2 posBefore)
        {
            player.backtrack += player.position - posBefore;
            // Example: moving 10 units in X per frame gives 10, 20, 30, so the third frame crosses
            // 25.
            if (player.backtrack.X > 25 || player.backtrack.X < -25 || player.backtrack.Y > 25 || player.backtrack.Y < -25)
            {
                if (GamePad.GetState(gs.controllingPlayer).Triggers.Left > 0)
                {
                    objConqWeaponP1.AddTrace(player.position, player.backtrack);
                    // The sound is limited by elapsedCONQFX staying above 1 before it can replay,
                    // and resetting it here.
                    if (gs.FX && elapsedCONQFX > 1)
                    {
                        gs.sBank.PlayCue("CONQ");
                        elapsedCONQFX = 0;
                    }
                    createConqWeapon = true;
                    player.backtrack = Vector2.Zero;
                }
            }

            if (gs.GameMode == ActionPart.GameType.SinglePlayerCampaign)
            {
                // Competitors measure against their own posBef and add no backtrack vector to the
                // point. Their trace is cleared as soon as they stop conquering.
                if (compet1.planetConquering)
                {
                    compet1.backtrack += compet1.position - compet1.posBef;
                    if (compet1.backtrack.X > 25 || compet1.backtrack.X < -25 || compet1.backtrack.Y > 25 || compet1.backtrack.Y < -25)
                    {
                        objConqWeaponNPC1.AddTrace(compet1.position);
                        compet1.backtrack = Vector2.Zero;
                    }
                }
                else if (!compet1.planetConquering)
                    objConqWeaponNPC1.ClearTrace();

                if (compet2.planetConquering)
                {
                    compet2.backtrack += compet2.position - compet2.posBef;
                    if (compet2.backtrack.X > 25 || compet2.backtrack.X < -25 || compet2.backtrack.Y > 25 || compet2.backtrack.Y < -25)
                    {
                        objConqWeaponNPC2.AddTrace(compet2.position);
                        compet2.backtrack = Vector2.Zero;
                    }
                }
                else if (!compet2.planetConquering)
                    objConqWeaponNPC2.ClearTrace();
            }
        }

        /// <summary>
        /// The trace is cleared only when the left trigger reads exactly 0 and points exist. The
        /// count check makes clearConqWeapon go out once per release, not in every idle frame.
        /// </summary>
        private void ConqWeaponReleased()
        {
            if (GamePad.GetState(gs.controllingPlayer).Triggers.Left == 0 && (objConqWeaponP1.GetTrace()) != null && objConqWeaponP1.GetTrace().Count > 0)
            {
                objConqWeaponP1.ClearTrace();
                clearConqWeapon = true;
            }
        }

        /// <summary>
        /// Turns the player with the left stick: the X axis in the horizontal scheme, otherwise the
        /// Y axis. The step is 3, 6, 9, 12 or 15 as the stick magnitude passes 0, 0.2, 0.4, 0.6 and
        /// 0.8. Positive values turn one way, negative the other, and exactly 0 does not turn.
        /// </summary>
        public void Rotate()
        {
            MoveSprite mo = new MoveSprite(player.direction, player.position);
            player.scale = 1; //ein Bug bei Updaten des Arrowscreen's

            if (gs.controlSchemeRotate == GameStart.ControlSchemeRotation.horizontal)
            {
                // Example: X = 0.5 fails the 0.8 and 0.6 tests and passes 0.4, so the player turns
                // by 9.
                if (GamePad.GetState(gs.controllingPlayer).ThumbSticks.Left.X > 0.8f)
                    player.rotation = mo.RotateMe(true, 15, player.rotation);
                else
                    if (GamePad.GetState(gs.controllingPlayer).ThumbSticks.Left.X > 0.6f)
                        player.rotation = mo.RotateMe(true, 12, player.rotation);
                    else
                        if (GamePad.GetState(gs.controllingPlayer).ThumbSticks.Left.X > 0.4f)
                            player.rotation = mo.RotateMe(true, 9, player.rotation);
                        else
                            if (GamePad.GetState(gs.controllingPlayer).ThumbSticks.Left.X > 0.2f)
                                player.rotation = mo.RotateMe(true, 6, player.rotation);
                            else
                                if (GamePad.GetState(gs.controllingPlayer).ThumbSticks.Left.X > 0f)
                                    player.rotation = mo.RotateMe(true, 3, player.rotation);
                                else
                                    if (GamePad.GetState(gs.controllingPlayer).ThumbSticks.Left.X < -0.8f)
                                        player.rotation = mo.RotateMe(false, 15, player.rotation);
                                    else
                                        if (GamePad.GetState(gs.controllingPlayer).ThumbSticks.Left.X < -0.6f)
                                            player.rotation = mo.RotateMe(false, 12, player.rotation);
                                        else
                                            if (GamePad.GetState(gs.controllingPlayer).ThumbSticks.Left.X < -0.4f)
                                                player.rotation = mo.RotateMe(false, 9, player.rotation);
                                            else
                                                if (GamePad.GetState(gs.controllingPlayer).ThumbSticks.Left.X < -0.2f)
                                                    player.rotation = mo.RotateMe(false, 6, player.rotation);
                                                else
                                                    if (GamePad.GetState(gs.controllingPlayer).ThumbSticks.Left.X < 0f)
                                                        player.rotation = mo.RotateMe(false, 3, player.rotation);
            }
            else //lowSens
            {
                if (GamePad.GetState(gs.controllingPlayer).ThumbSticks.Left.Y > 0.8f)
                    player.rotation = mo.RotateMe(true, 15, player.rotation);
                else
                    if (GamePad.GetState(gs.controllingPlayer).ThumbSticks.Left.Y > 0.6f)
                        player.rotation = mo.RotateMe(true, 12, player.rotation);
                    else
                        if (GamePad.GetState(gs.controllingPlayer).ThumbSticks.Left.Y > 0.4f)
                            player.rotation = mo.RotateMe(true, 9, player.rotation);
                        else
                            if (GamePad.GetState(gs.controllingPlayer).ThumbSticks.Left.Y > 0.2f)
                                player.rotation = mo.RotateMe(true, 6, player.rotation);
                            else
                                if (GamePad.GetState(gs.controllingPlayer).ThumbSticks.Left.Y > 0f)
                                    player.rotation = mo.RotateMe(true, 3, player.rotation);
                                else
                                    if (GamePad.GetState(gs.controllingPlayer).ThumbSticks.Left.Y < -0.8f)
                                        player.rotation = mo.RotateMe(false, 15, player.rotation);
                                    else
                                        if (GamePad.GetState(gs.controllingPlayer).ThumbSticks.Left.Y < -0.6f)
                                            player.rotation = mo.RotateMe(false, 12, player.rotation);
                                        else
                                            if (GamePad.GetState(gs.controllingPlayer).ThumbSticks.Left.Y < -0.4f)
                                                player.rotation = mo.RotateMe(false, 9, player.rotation);
                                            else
                                                if (GamePad.GetState(gs.controllingPlayer).ThumbSticks.Left.Y < -0.2f)
                                                    player.rotation = mo.RotateMe(false, 6, player.rotation);
                                                else
                                                    if (GamePad.GetState(gs.controllingPlayer).ThumbSticks.Left.Y < 0f)
                                                        player.rotation = mo.RotateMe(false, 3, player.rotation);

            }
            // Runs after the rotation so the heading matches the new rotation. With no stick
            // input, mo still returns the heading it was built with.
            player.direction = mo.getDirection();
        }

        /// <summary>
        /// Spawns one asteroid from a random map edge each time the timer passes the interval,
        /// which is 2 seconds on the map named Zeron and 1.5 seconds elsewhere. The timer resets
        /// only on a spawn.
        /// </summary>
        private void GenerateAsteroids(GameTime gameTime)
        {
            elapsedAster += (float)gameTime.ElapsedGameTime.TotalSeconds;
            float asterInterval = 0;
            if (gs.ChosenMap.name == "Zeron")
                asterInterval = 2f;
            else
                asterInterval = 1.5f;
            if (elapsedAster > asterInterval)
            {
                int r = GameStart.random.Next(4);

                switch (r)
                {
                    case 0:
                        // GameObjectCounter++ hands the current value to the new asteroid and then
                        // advances it, so each asteroid gets the next ID.
                        objects.AddObject(new Asteroids(tex_komet.Height, tex_komet.Width, tex_komet, Color.White, GameStart.StartPunkt.unten, map, GameObjectCounter++));
                        break;
                    case 1:

                        objects.AddObject(new Asteroids(tex_komet.Height, tex_komet.Width, tex_komet, Color.White, GameStart.StartPunkt.oben, map, GameObjectCounter++));
                        break;

                    case 2:

                        objects.AddObject(new Asteroids(tex_komet.Height, tex_komet.Width, tex_komet, Color.White, GameStart.StartPunkt.links, map, GameObjectCounter++));
                        break;

                    case 3:

                        objects.AddObject(new Asteroids(tex_komet.Height, tex_komet.Width, tex_komet, Color.White, GameStart.StartPunkt.rechts, map, GameObjectCounter++));
                        break;

                }
                elapsedAster = 0;
            }
        }

        /// <summary>
        /// On every call, each living object marked to create shots fires an enemy shot at its own
        /// position, heading and rotation, with the spawner's ID.
        /// </summary>
        private void GenerateGameObjects(GameTime gameTime)
        {
            List<Sprite> temp = new List<Sprite>();

            //ALLE GAMEOBJEKTE
            foreach (Sprite s in objects.GetObjects())
            {
                //erst mal alle die Schusse generieren;
                if (s.CreateWhatForGameObject == Sprite.GameObjectType.Shoot)
                    if (s.alive)
                    {
                        // 650 goes where CreateShoot passes PowerUpRange; the speed argument is 8,
                        // against 18 for player shots.
                        Weapon w = new Weapon(s.position, s.direction, s.rotation, tex_enemy_shot.Height,
                                              tex_enemy_shot.Width, 650, tex_enemy_shot, Color.White, 8, map, s.GameObjectsID);//auslegbare speed

                        temp.Add(w);
                    }
            }
            //das eigentliche hinzufügen im zweiten durchgang (erste foreach)
            foreach (Sprite s in temp)
            {
                // Adding in a second pass keeps objects unchanged while GetObjects is being
                // enumerated above.
                objects.AddObject(s);
            }
        }

        /// <summary>
        /// Nothing is released here; textures loaded through Game.Content are owned by the game's
        /// ContentManager.
        /// </summary>
        protected override void UnloadContent()
        {
        }
    }
}
