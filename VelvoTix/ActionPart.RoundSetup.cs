/*
 * Rebuilds the action round's world for the map held in gs.ChosenMap. It empties the object list
 * and the minimap planet list, then runs the one block whose map name matches: that block builds
 * the scrolling background, loads its planet textures and adds its planets, plus alien and pirate
 * ships in the single-player campaign. A second set of planets for the same spots goes into
 * gs.MiniMapPlanetPos. In round 1 it creates the player, the competitors or second player, and
 * their ConquererWeapon objects; later rounds take the stored players back, copy their conquered
 * planets onto the fresh planets by position, and rebuild saved defense satellites.
 * GameObjectCounter hands out IDs in creation order, so the order of the calls below decides the
 * IDs.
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
using Microsoft.Xna.Framework.Net;
using RenbeRen;

namespace VelvoTix
{
    //ActionPart ist der Teil, in dem es zu den eigentlichen Kampf zwischen den Imperien, Konkurrenten etc. 
    //kommt.

    public partial class ActionPart : DrawableGameComponent
    {
        /// <summary>
        /// Called to set up a round. Everything after the reset steps depends on gs.ChosenMap being
        /// non-null; with a null map only the list clearing, the timer, the map field and the
        /// counter reset happen. The player is created or restored inside one branch but added to
        /// objects near the end, after both branches have run. MakeMiniMap runs last among the
        /// setup steps, so gs.MiniMapPlanetPos and objects are already filled when it reads them.
        /// </summary>
        private void SetActionPartObjectsDefault()
        {

            // Without this, ships, planets and weapons from the previous round would stay in the
            // list next to the fresh ones. In later rounds this is also why the stored player,
            // competitors and second player have to be added again below.
            objects.DropAllObjects(); //Löscht alle Objekte, die in der Liste *ObjectContainer* gespeichert sind

            // The map blocks below only ever add to this list. Clearing it first keeps a replayed
            // or changed map from stacking a second copy of its minimap planets on top of the old
            // ones.
            gs.MiniMapPlanetPos.Clear(); //Leert die Liste der Planeten-Sprites (Zeigt die Lage der Planeten auf der Minimap)

            // TimeSpan(hours, minutes, seconds) normalises the overflowing seconds: 100 seconds
            // becomes 1 minute 40 seconds. The value is restored on every call, whatever mode or
            // round follows.
            time = new TimeSpan(0, 0, 100); //Zeitgrenze für die Runde

            // map is handed to every Planet, Alienship, Pirateship and Competitors constructor
            // below, so it has to be set before any of them is built.
            map = gs.ChosenMap; //Die in StorePart ausgewählte Karte wird hier verwendet

            // Every constructor below takes GameObjectCounter++ (post-increment), so the first
            // object built gets 1 and the counter then holds the next free ID. Resetting here
            // makes the IDs restart for each round instead of continuing from the last one.
            GameObjectCounter = 1; //Die SpeicherID der Object-Sprites wird wieder auf 1 gesetzt 

            #region //Karte: Zeron

            // Everything from here to the end, including the player setup, is skipped when no map
            // has been chosen.
            if (gs.ChosenMap != null)
            {

                // The map blocks are separate if statements, not an else-if chain, and each
                // compares the exact name string. A map whose name matches none of them leaves
                // scrollForward as it was and adds no planets or ships, but the player setup
                // further down still runs.
                if (gs.ChosenMap.name == "Zeron")
                {

                    #region //Laden der Texturen

                    // Every map block passes a list of 16 tile textures taken from gs; Zeron's
                    // list holds two special tiles (1 and 2) among the standard ones. The list is
                    // rebuilt on each call, so a map change replaces the previous background.
                    scrollForward = new Scrolling2(new List<Texture2D>()
                    {
                        gs.tex_std_tile7,
                        gs.tex_std_tile9,
                        gs.tex_std_tile1,
                        gs.tex_special_tile1, // Liste, welche die Texturen 
                        gs.tex_std_tile1, // der Scrolling-Hintergrund enthält.
                        gs.tex_std_tile4,
                        gs.tex_std_tile7,
                        gs.tex_std_tile1,
                        gs.tex_std_tile9,
                        gs.tex_std_tile4,
                        gs.tex_special_tile2,
                        gs.tex_std_tile7,
                        gs.tex_std_tile1,
                        gs.tex_std_tile4,
                        gs.tex_std_tile9,
                        gs.tex_std_tile1,
                    }
                        );

                    //Planeten
                    tex_gasgigantL = Game.Content.Load<Texture2D>("Textures/Planets/GasGiant_L");
                    // Planet textures are loaded per map into shared fields. Only the fields used
                    // by the current map get assigned here; the others keep whatever an earlier
                    // call loaded. The XNA ContentManager caches assets by name, so loading the
                    // same texture again in a later round returns the cached instance.
                    tex_aridM = Game.Content.Load<Texture2D>("Textures/Planets/AridWorld_M");
                    tex_dryeM = Game.Content.Load<Texture2D>("Textures/Planets/Drye_M");
                    tex_waterlessS = Game.Content.Load<Texture2D>("Textures/Planets/WaterlessWorld_S");
                    tex_nuEarth = Game.Content.Load<Texture2D>("Textures/Planets/Nu Earth_S");
                    #endregion

                    // Singleplayer Zeron gets five planets, three alien ships and one pirate ship.
                    // The planet width and height are read from each texture, so swapping a
                    // texture also changes the size handed to the Planet.
                    if (gs.GameMode == GameType.SinglePlayerCampaign)
                    {

                        // With a fresh counter these five planets get IDs 1 to 5 in the order
                        // written. The three aliens then get 6 to 8, the pirate gets 9, and the
                        // minimap planets take 10 to 14. That leaves 15 for the player created in
                        // round 1.
                        objects.AddObject(new Planet(new Vector2(600, 600), tex_gasgigantL.Width, tex_gasgigantL.Height, tex_gasgigantL, tex_orbit, 160, Color.White, 600, map, 30, GameObjectCounter++));
                        objects.AddObject(new Planet(new Vector2(3300, 300), tex_aridM.Width, tex_aridM.Height, tex_aridM, tex_orbit, 160, Color.White, 400, map, 20, GameObjectCounter++));
                        objects.AddObject(new Planet(new Vector2(1400, 1500), tex_dryeM.Width, tex_dryeM.Height, tex_dryeM, tex_orbit, 140, Color.White, 400, map, 20, GameObjectCounter++));
                        objects.AddObject(new Planet(new Vector2(2500, 1200), tex_waterlessS.Width, tex_waterlessS.Height, tex_waterlessS, tex_orbit, 140, Color.White, 200, map, 10, GameObjectCounter++));
                        objects.AddObject(new Planet(new Vector2(2200, 3300), tex_nuEarth.Width, tex_nuEarth.Height, tex_nuEarth, tex_orbit, 150, Color.White, 200, map, 20, GameObjectCounter++));
                        // Alienship and Pirateship receive the texture's Height before its Width,
                        // the reverse of the Planet calls. All three aliens here use the plain
                        // gs.tex_alien with the last argument false.
                        objects.AddObject(new Alienship(new Vector2(700, 1700), new Vector2(1, 0), gs.tex_alien.Height, gs.tex_alien.Width, gs.tex_alien, Color.White, map, GameObjectCounter++, false));
                        objects.AddObject(new Alienship(new Vector2(3300, 2400), new Vector2(1, 0), gs.tex_alien.Height, gs.tex_alien.Width, gs.tex_alien, Color.White, map, GameObjectCounter++, false));
                        objects.AddObject(new Alienship(new Vector2(3100, 3400), new Vector2(1, 0), gs.tex_alien.Height, gs.tex_alien.Width, gs.tex_alien, Color.White, map, GameObjectCounter++, false));
                        objects.AddObject(new Pirateship(new Vector2(2100, 2000), new Vector2(1, 0), gs.tex_pirate.Height, gs.tex_pirate.Width, gs.tex_pirate, Color.White, map, GameObjectCounter++, false));
                    }


                    // Multiplayer uses the same five positions and textures as singleplayer. The
                    // eighth argument is 200 higher on each planet (600 becomes 800, 400 becomes
                    // 600, 200 becomes 400), and no alien or pirate ships are added in this mode.
                    // A GameMode that is neither of the two values adds no planets at all, though
                    // the minimap planets below are still created.
                    if (gs.GameMode == GameType.MultiPlayer)
                    {

                        // Because no ships are added in multiplayer, the minimap planets that
                        // follow take IDs 6 to 10 here. The first player built in round 1 then
                        // receives 11.
                        objects.AddObject(new Planet(new Vector2(600, 600), tex_gasgigantL.Width, tex_gasgigantL.Height, tex_gasgigantL, tex_orbit, 160, Color.White, 800, map, 30, GameObjectCounter++));
                        objects.AddObject(new Planet(new Vector2(3300, 300), tex_aridM.Width, tex_aridM.Height, tex_aridM, tex_orbit, 160, Color.White, 600, map, 20, GameObjectCounter++));
                        objects.AddObject(new Planet(new Vector2(1400, 1500), tex_dryeM.Width, tex_dryeM.Height, tex_dryeM, tex_orbit, 140, Color.White, 600, map, 20, GameObjectCounter++));
                        objects.AddObject(new Planet(new Vector2(2500, 1200), tex_waterlessS.Width, tex_waterlessS.Height, tex_waterlessS, tex_orbit, 140, Color.White, 400, map, 10, GameObjectCounter++));
                        objects.AddObject(new Planet(new Vector2(2200, 3300), tex_nuEarth.Width, tex_nuEarth.Height, tex_nuEarth, tex_orbit, 150, Color.White, 400, map, 20, GameObjectCounter++));

                    }


                    // These Planet objects go only into gs.MiniMapPlanetPos, not into objects, so
                    // they are never part of the playable list. They repeat the playable planets'
                    // positions and textures, but their sixth, eighth and tenth arguments are set
                    // independently. They still consume counter values, so the IDs of anything
                    // created afterwards depend on how many minimap planets a map has.
                    gs.MiniMapPlanetPos.Add(new Planet(new Vector2(600, 600), tex_gasgigantL.Width, tex_gasgigantL.Height, tex_gasgigantL, tex_orbit, 140, Color.White, 1000, map, 30, GameObjectCounter++));
                    gs.MiniMapPlanetPos.Add(new Planet(new Vector2(3300, 300), tex_aridM.Width, tex_aridM.Height, tex_aridM, tex_orbit, 130, Color.White, 1000, map, 20, GameObjectCounter++));
                    gs.MiniMapPlanetPos.Add(new Planet(new Vector2(1400, 1500), tex_dryeM.Width, tex_dryeM.Height, tex_dryeM, tex_orbit, 120, Color.White, 800, map, 20, GameObjectCounter++));
                    gs.MiniMapPlanetPos.Add(new Planet(new Vector2(2500, 1200), tex_waterlessS.Width, tex_waterlessS.Height, tex_waterlessS, tex_orbit, 130, Color.White, 1600, map, 10, GameObjectCounter++));
                    gs.MiniMapPlanetPos.Add(new Planet(new Vector2(2200, 3300), tex_nuEarth.Width, tex_nuEarth.Height, tex_nuEarth, tex_orbit, 100, Color.White, 2000, map, 20, GameObjectCounter++));

                }
                #endregion

                #region //Karte: Dekol

                // Dekol's layout is built around the planet at (1925, 2025). The eight others sit
                // symmetrically around it: for example, 1058 and 2791 lie 867 and 866 to either
                // side on X, and 1159 and 2891 lie 866 above and below on Y. Its background list
                // uses special tiles 1 and 3.
                if (gs.ChosenMap.name == "Dekol")
                {

                    #region //Laden der Texturen

                    // Same 16-entry background list format as Zeron, in a different order of
                    // standard tiles.
                    scrollForward = new Scrolling2(new List<Texture2D>()
                    {
                        gs.tex_std_tile7,
                        gs.tex_std_tile4,
                        gs.tex_std_tile9,
                        gs.tex_special_tile1, // Liste, welche die Texturen 
                        gs.tex_std_tile1, // der Scrolling-Hintergrund enthält.
                        gs.tex_std_tile4,
                        gs.tex_std_tile7,
                        gs.tex_std_tile1,
                        gs.tex_special_tile3,
                        gs.tex_std_tile9,
                        gs.tex_std_tile4,
                        gs.tex_std_tile7,
                        gs.tex_std_tile1,
                        gs.tex_std_tile4,
                        gs.tex_std_tile9,
                        gs.tex_std_tile1,
                    }
                        );

                    //Planeten
                    tex_nuEarth = Game.Content.Load<Texture2D>("Textures/Planets/Nu Earth_S");
                    // tex_nuEarth is loaded on the line above; these loads complete the nine
                    // textures this map's planets use. Four of them (tex_aridS, tex_caldoniaS,
                    // tex_waterless2S, tex_iceplanetS) are reused by other map blocks.
                    tex_aridS = Game.Content.Load<Texture2D>("Textures/Planets/AridWorld_S");
                    tex_caldoniaS = Game.Content.Load<Texture2D>("Textures/Planets/Caldonia_S");
                    tex_waterless2S = Game.Content.Load<Texture2D>("Textures/Planets/WaterlessWorld2_S");
                    tex_pyroboraS = Game.Content.Load<Texture2D>("Textures/Planets/Pyrobora_S");
                    tex_pyrobora2S = Game.Content.Load<Texture2D>("Textures/Planets/Pyrobora2_S");
                    tex_waterlessS = Game.Content.Load<Texture2D>("Textures/Planets/WaterlessWorld_S");
                    tex_iceplanetS = Game.Content.Load<Texture2D>("Textures/Planets/IcePlanet_S");
                    tex_pyrobora3S = Game.Content.Load<Texture2D>("Textures/Planets/Pyrobora3_S");
                    #endregion

                    // Singleplayer Dekol has nine planets. The centre planet gets 400 as its
                    // eighth argument and the ring planets 200, with tenth arguments 20 and 10.
                    // The ships for this map are added further down, after the minimap list.
                    if (gs.GameMode == GameType.SinglePlayerCampaign)
                    {

                        // With the counter reset, the centre planet gets ID 1 and the ring planets
                        // 2 to 9.
                        objects.AddObject(new Planet(new Vector2(1925, 2025), tex_nuEarth.Width, tex_nuEarth.Height, tex_nuEarth, tex_orbit, 95, Color.White, 400, map, 20, GameObjectCounter++));
                        objects.AddObject(new Planet(new Vector2(1058, 1692), tex_aridS.Width, tex_aridS.Height, tex_aridS, tex_orbit, 95, Color.White, 200, map, 10, GameObjectCounter++));
                        objects.AddObject(new Planet(new Vector2(1591, 1159), tex_caldoniaS.Width, tex_caldoniaS.Height, tex_caldoniaS, tex_orbit, 95, Color.White, 200, map, 10, GameObjectCounter++));
                        objects.AddObject(new Planet(new Vector2(2258, 1159), tex_waterless2S.Width, tex_waterless2S.Height, tex_waterless2S, tex_orbit, 95, Color.White, 200, map, 10, GameObjectCounter++));
                        objects.AddObject(new Planet(new Vector2(2791, 1692), tex_pyroboraS.Width, tex_pyroboraS.Height, tex_pyroboraS, tex_orbit, 95, Color.White, 200, map, 10, GameObjectCounter++));
                        objects.AddObject(new Planet(new Vector2(2791, 2358), tex_pyrobora2S.Width, tex_pyrobora2S.Height, tex_pyrobora2S, tex_orbit, 95, Color.White, 200, map, 10, GameObjectCounter++));
                        objects.AddObject(new Planet(new Vector2(2258, 2891), tex_waterlessS.Width, tex_waterlessS.Height, tex_waterlessS, tex_orbit, 95, Color.White, 200, map, 10, GameObjectCounter++));
                        objects.AddObject(new Planet(new Vector2(1591, 2891), tex_iceplanetS.Width, tex_iceplanetS.Height, tex_iceplanetS, tex_orbit, 95, Color.White, 200, map, 10, GameObjectCounter++));
                        objects.AddObject(new Planet(new Vector2(1058, 2358), tex_pyrobora3S.Width, tex_pyrobora3S.Height, tex_pyrobora3S, tex_orbit, 95, Color.White, 200, map, 10, GameObjectCounter++));

                    }


                    // In multiplayer the same nine planets are placed, each with an eighth
                    // argument 200 higher than in singleplayer (600 for the centre, 400 for the
                    // ring).
                    if (gs.GameMode == GameType.MultiPlayer)
                    {
                        objects.AddObject(new Planet(new Vector2(1925, 2025), tex_nuEarth.Width, tex_nuEarth.Height, tex_nuEarth, tex_orbit, 95, Color.White, 600, map, 20, GameObjectCounter++));
                        objects.AddObject(new Planet(new Vector2(1058, 1692), tex_aridS.Width, tex_aridS.Height, tex_aridS, tex_orbit, 95, Color.White, 400, map, 10, GameObjectCounter++));
                        objects.AddObject(new Planet(new Vector2(1591, 1159), tex_caldoniaS.Width, tex_caldoniaS.Height, tex_caldoniaS, tex_orbit, 95, Color.White, 400, map, 10, GameObjectCounter++));
                        objects.AddObject(new Planet(new Vector2(2258, 1159), tex_waterless2S.Width, tex_waterless2S.Height, tex_waterless2S, tex_orbit, 95, Color.White, 400, map, 10, GameObjectCounter++));
                        objects.AddObject(new Planet(new Vector2(2791, 1692), tex_pyroboraS.Width, tex_pyroboraS.Height, tex_pyroboraS, tex_orbit, 95, Color.White, 400, map, 10, GameObjectCounter++));
                        objects.AddObject(new Planet(new Vector2(2791, 2358), tex_pyrobora2S.Width, tex_pyrobora2S.Height, tex_pyrobora2S, tex_orbit, 95, Color.White, 400, map, 10, GameObjectCounter++));
                        objects.AddObject(new Planet(new Vector2(2258, 2891), tex_waterlessS.Width, tex_waterlessS.Height, tex_waterlessS, tex_orbit, 95, Color.White, 400, map, 10, GameObjectCounter++));
                        objects.AddObject(new Planet(new Vector2(1591, 2891), tex_iceplanetS.Width, tex_iceplanetS.Height, tex_iceplanetS, tex_orbit, 95, Color.White, 400, map, 10, GameObjectCounter++));
                        objects.AddObject(new Planet(new Vector2(1058, 2358), tex_pyrobora3S.Width, tex_pyrobora3S.Height, tex_pyrobora3S, tex_orbit, 95, Color.White, 400, map, 10, GameObjectCounter++));
                    }
                    // Unlike Zeron, Dekol fills the minimap list before adding its ships. The
                    // minimap planets therefore take IDs 10 to 18, and in singleplayer the ships
                    // start at 19.
                    gs.MiniMapPlanetPos.Add(new Planet(new Vector2(1925, 2025), tex_nuEarth.Width, tex_nuEarth.Height, tex_nuEarth, tex_orbit, 90, Color.White, 2000, map, 10, GameObjectCounter++));
                    gs.MiniMapPlanetPos.Add(new Planet(new Vector2(1058, 1692), tex_aridS.Width, tex_aridS.Height, tex_aridS, tex_orbit, 90, Color.White, 1000, map, 5, GameObjectCounter++));
                    gs.MiniMapPlanetPos.Add(new Planet(new Vector2(1591, 1159), tex_caldoniaS.Width, tex_caldoniaS.Height, tex_caldoniaS, tex_orbit, 90, Color.White, 1600, map, 5, GameObjectCounter++));
                    gs.MiniMapPlanetPos.Add(new Planet(new Vector2(2258, 1159), tex_waterless2S.Width, tex_waterless2S.Height, tex_waterless2S, tex_orbit, 90, Color.White, 1600, map, 5, GameObjectCounter++));
                    gs.MiniMapPlanetPos.Add(new Planet(new Vector2(2791, 1692), tex_pyroboraS.Width, tex_pyroboraS.Height, tex_pyroboraS, tex_orbit, 90, Color.White, 1000, map, 5, GameObjectCounter++));
                    gs.MiniMapPlanetPos.Add(new Planet(new Vector2(2791, 2358), tex_pyrobora2S.Width, tex_pyrobora2S.Height, tex_pyrobora2S, tex_orbit, 90, Color.White, 1000, map, 5, GameObjectCounter++));
                    gs.MiniMapPlanetPos.Add(new Planet(new Vector2(2258, 2891), tex_waterlessS.Width, tex_waterlessS.Height, tex_waterlessS, tex_orbit, 90, Color.White, 2000, map, 5, GameObjectCounter++));
                    gs.MiniMapPlanetPos.Add(new Planet(new Vector2(1591, 2891), tex_iceplanetS.Width, tex_iceplanetS.Height, tex_iceplanetS, tex_orbit, 90, Color.White, 800, map, 5, GameObjectCounter++));
                    gs.MiniMapPlanetPos.Add(new Planet(new Vector2(1058, 2358), tex_pyrobora3S.Width, tex_pyrobora3S.Height, tex_pyrobora3S, tex_orbit, 90, Color.White, 800, map, 5, GameObjectCounter++));

                    // This is a second singleplayer check for the same map, placed after the
                    // minimap planets. Moving these ships above the minimap block would shift
                    // every ship ID and the player's ID.
                    if (gs.GameMode == GameType.SinglePlayerCampaign)
                    {

                        // Dekol's eight aliens all use gs.tex_alien_green with the last argument
                        // true. They take their height and width from gs.tex_alien rather than
                        // from the green texture.
                        objects.AddObject(new Alienship(new Vector2(400, 1700), new Vector2(1, 0), gs.tex_alien.Height, gs.tex_alien.Width, gs.tex_alien_green, Color.White, map, GameObjectCounter++, true));
                        objects.AddObject(new Alienship(new Vector2(700, 2000), new Vector2(1, 0), gs.tex_alien.Height, gs.tex_alien.Width, gs.tex_alien_green, Color.White, map, GameObjectCounter++, true));
                        objects.AddObject(new Alienship(new Vector2(3500, 2400), new Vector2(1, 0), gs.tex_alien.Height, gs.tex_alien.Width, gs.tex_alien_green, Color.White, map, GameObjectCounter++, true));
                        objects.AddObject(new Alienship(new Vector2(3200, 1700), new Vector2(1, 0), gs.tex_alien.Height, gs.tex_alien.Width, gs.tex_alien_green, Color.White, map, GameObjectCounter++, true));
                        objects.AddObject(new Alienship(new Vector2(2800, 400), new Vector2(1, 0), gs.tex_alien.Height, gs.tex_alien.Width, gs.tex_alien_green, Color.White, map, GameObjectCounter++, true));
                        objects.AddObject(new Alienship(new Vector2(2100, 600), new Vector2(1, 0), gs.tex_alien.Height, gs.tex_alien.Width, gs.tex_alien_green, Color.White, map, GameObjectCounter++, true));
                        objects.AddObject(new Alienship(new Vector2(2600, 3500), new Vector2(1, 0), gs.tex_alien.Height, gs.tex_alien.Width, gs.tex_alien_green, Color.White, map, GameObjectCounter++, true));
                        objects.AddObject(new Alienship(new Vector2(1300, 3300), new Vector2(1, 0), gs.tex_alien.Height, gs.tex_alien.Width, gs.tex_alien_green, Color.White, map, GameObjectCounter++, true));
                        // The two pirate ships use gs.tex_pirate_y with true, again sized from
                        // gs.tex_pirate. In singleplayer they take IDs 27 and 28, so the player
                        // created in round 1 gets 29.
                        objects.AddObject(new Pirateship(new Vector2(2500, 2200), new Vector2(1, 0), gs.tex_pirate.Height, gs.tex_pirate.Width, gs.tex_pirate_y, Color.White, map, GameObjectCounter++, true));
                        objects.AddObject(new Pirateship(new Vector2(2800, 2200), new Vector2(1, 0), gs.tex_pirate.Height, gs.tex_pirate.Width, gs.tex_pirate_y, Color.White, map, GameObjectCounter++, true));
                    }
                }
                #endregion

                #region //Karte: Koragi

                // Koragi uses special tiles 4 and 3 in its background. It has six planets, led by
                // the XL gas giant at (1500, 1500).
                if (gs.ChosenMap.name == "Koragi")
                {

                    #region //Laden der Texturen

                    // Sixteen background textures, starting and ending with standard tiles.
                    scrollForward = new Scrolling2(new List<Texture2D>()
                    {
                        gs.tex_std_tile9,
                        gs.tex_std_tile4,
                        gs.tex_std_tile1,
                        gs.tex_std_tile9,
                        gs.tex_special_tile4, // Liste, welche die Texturen 
                        gs.tex_std_tile7, // der Scrolling-Hintergrund enthält.
                        gs.tex_std_tile1,
                        gs.tex_std_tile9,
                        gs.tex_std_tile4,
                        gs.tex_std_tile7,
                        gs.tex_std_tile1,
                        gs.tex_std_tile4,
                        gs.tex_std_tile9,
                        gs.tex_std_tile1,
                        gs.tex_special_tile3,
                        gs.tex_std_tile4,
                    }
                        );

                    //Planeten
                    tex_gasgigantXL = Game.Content.Load<Texture2D>("Textures/Planets/GasGiant_XL");
                    // tex_gasgigantXL is loaded just above. tex_iceplanetM and tex_deadworldS are
                    // shared with Qualik, and tex_harmless with Melen.
                    tex_iceplanetM = Game.Content.Load<Texture2D>("Textures/Planets/IcePlanet_M");
                    tex_caldoniaL = Game.Content.Load<Texture2D>("Textures/Planets/Caldonia_L");
                    tex_harmless = Game.Content.Load<Texture2D>("Textures/Planets/MostlyHarmless_M");
                    tex_deadworldS = Game.Content.Load<Texture2D>("Textures/Planets/DeadWorld_S");
                    tex_coldworldS = Game.Content.Load<Texture2D>("Textures/Planets/Cold World_S");

                    #endregion

                    // In singleplayer the six planets take IDs 1 to 6. The eighth arguments range
                    // from 200 to 800, and the multiplayer block below adds 200 to each.
                    if (gs.GameMode == GameType.SinglePlayerCampaign)
                    {

                        objects.AddObject(new Planet(new Vector2(1500, 1500), tex_gasgigantXL.Width, tex_gasgigantXL.Height, tex_gasgigantXL, tex_orbit, 120, Color.White, 800, map, 30, GameObjectCounter++));
                        objects.AddObject(new Planet(new Vector2(500, 1200), tex_iceplanetM.Width, tex_iceplanetM.Height, tex_iceplanetM, tex_orbit, 120, Color.White, 400, map, 15, GameObjectCounter++));
                        objects.AddObject(new Planet(new Vector2(3000, 300), tex_caldoniaL.Width, tex_caldoniaL.Height, tex_caldoniaL, tex_orbit, 120, Color.White, 600, map, 20, GameObjectCounter++));
                        objects.AddObject(new Planet(new Vector2(3300, 2800), tex_harmless.Width, tex_harmless.Height, tex_harmless, tex_orbit, 110, Color.White, 400, map, 15, GameObjectCounter++));
                        objects.AddObject(new Planet(new Vector2(1500, 3400), tex_deadworldS.Width, tex_deadworldS.Height, tex_deadworldS, tex_orbit, 110, Color.White, 200, map, 10, GameObjectCounter++));
                        objects.AddObject(new Planet(new Vector2(2900, 1300), tex_coldworldS.Width, tex_coldworldS.Height, tex_coldworldS, tex_orbit, 110, Color.White, 200, map, 10, GameObjectCounter++));

                    }


                    // Same positions and textures as singleplayer, with eighth arguments of 1000,
                    // 600, 800, 600, 400 and 400.
                    if (gs.GameMode == GameType.MultiPlayer)
                    {

                        objects.AddObject(new Planet(new Vector2(1500, 1500), tex_gasgigantXL.Width, tex_gasgigantXL.Height, tex_gasgigantXL, tex_orbit, 120, Color.White, 1000, map, 30, GameObjectCounter++));
                        objects.AddObject(new Planet(new Vector2(500, 1200), tex_iceplanetM.Width, tex_iceplanetM.Height, tex_iceplanetM, tex_orbit, 120, Color.White, 600, map, 15, GameObjectCounter++));
                        objects.AddObject(new Planet(new Vector2(3000, 300), tex_caldoniaL.Width, tex_caldoniaL.Height, tex_caldoniaL, tex_orbit, 120, Color.White, 800, map, 20, GameObjectCounter++));
                        objects.AddObject(new Planet(new Vector2(3300, 2800), tex_harmless.Width, tex_harmless.Height, tex_harmless, tex_orbit, 110, Color.White, 600, map, 15, GameObjectCounter++));
                        objects.AddObject(new Planet(new Vector2(1500, 3400), tex_deadworldS.Width, tex_deadworldS.Height, tex_deadworldS, tex_orbit, 110, Color.White, 400, map, 10, GameObjectCounter++));
                        objects.AddObject(new Planet(new Vector2(2900, 1300), tex_coldworldS.Width, tex_coldworldS.Height, tex_coldworldS, tex_orbit, 110, Color.White, 400, map, 10, GameObjectCounter++));

                    }


                    // The six minimap entries take IDs 7 to 12 in both modes, since no ships have
                    // been built yet at this point.
                    gs.MiniMapPlanetPos.Add(new Planet(new Vector2(1500, 1500), tex_gasgigantXL.Width, tex_gasgigantXL.Height, tex_gasgigantXL, tex_orbit, 150, Color.White, 1000, map, 30, GameObjectCounter++));
                    gs.MiniMapPlanetPos.Add(new Planet(new Vector2(500, 1200), tex_iceplanetM.Width, tex_iceplanetM.Height, tex_iceplanetM, tex_orbit, 130, Color.White, 1000, map, 15, GameObjectCounter++));
                    gs.MiniMapPlanetPos.Add(new Planet(new Vector2(3000, 300), tex_caldoniaL.Width, tex_caldoniaL.Height, tex_caldoniaL, tex_orbit, 110, Color.White, 800, map, 20, GameObjectCounter++));
                    gs.MiniMapPlanetPos.Add(new Planet(new Vector2(3300, 2800), tex_harmless.Width, tex_harmless.Height, tex_harmless, tex_orbit, 130, Color.White, 1600, map, 15, GameObjectCounter++));
                    gs.MiniMapPlanetPos.Add(new Planet(new Vector2(1500, 3400), tex_deadworldS.Width, tex_deadworldS.Height, tex_deadworldS, tex_orbit, 100, Color.White, 2000, map, 10, GameObjectCounter++));
                    gs.MiniMapPlanetPos.Add(new Planet(new Vector2(2900, 1300), tex_coldworldS.Width, tex_coldworldS.Height, tex_coldworldS, tex_orbit, 100, Color.White, 2000, map, 10, GameObjectCounter++));

                    // Koragi's singleplayer ships come after the minimap planets: eight aliens
                    // (IDs 13 to 20) and five pirates (21 to 25), which leaves 26 for the player.
                    if (gs.GameMode == GameType.SinglePlayerCampaign)
                    {

                        // Koragi's aliens all use the plain gs.tex_alien with false, unlike
                        // Dekol's green ones.
                        objects.AddObject(new Alienship(new Vector2(600, 2000), new Vector2(1, 0), gs.tex_alien.Height, gs.tex_alien.Width, gs.tex_alien, Color.White, map, GameObjectCounter++, false));
                        objects.AddObject(new Alienship(new Vector2(300, 2500), new Vector2(1, 0), gs.tex_alien.Height, gs.tex_alien.Width, gs.tex_alien, Color.White, map, GameObjectCounter++, false));
                        objects.AddObject(new Alienship(new Vector2(2900, 1900), new Vector2(1, 0), gs.tex_alien.Height, gs.tex_alien.Width, gs.tex_alien, Color.White, map, GameObjectCounter++, false));
                        objects.AddObject(new Alienship(new Vector2(3400, 1802), new Vector2(1, 0), gs.tex_alien.Height, gs.tex_alien.Width, gs.tex_alien, Color.White, map, GameObjectCounter++, false));
                        objects.AddObject(new Alienship(new Vector2(1800, 700), new Vector2(1, 0), gs.tex_alien.Height, gs.tex_alien.Width, gs.tex_alien, Color.White, map, GameObjectCounter++, false));
                        objects.AddObject(new Alienship(new Vector2(2000, 1000), new Vector2(1, 0), gs.tex_alien.Height, gs.tex_alien.Width, gs.tex_alien, Color.White, map, GameObjectCounter++, false));
                        objects.AddObject(new Alienship(new Vector2(2400, 3400), new Vector2(1, 0), gs.tex_alien.Height, gs.tex_alien.Width, gs.tex_alien, Color.White, map, GameObjectCounter++, false));
                        objects.AddObject(new Alienship(new Vector2(1900, 3300), new Vector2(1, 0), gs.tex_alien.Height, gs.tex_alien.Width, gs.tex_alien, Color.White, map, GameObjectCounter++, false));
                        objects.AddObject(new Pirateship(new Vector2(600, 700), new Vector2(1, 0), gs.tex_pirate.Height, gs.tex_pirate.Width, gs.tex_pirate, Color.White, map, GameObjectCounter++, false));
                        // Koragi mixes pirate variants. Ships drawn with gs.tex_pirate_y are
                        // passed true, and those with the plain gs.tex_pirate are passed false;
                        // this is the same pairing of texture and flag used in the other map
                        // blocks.
                        objects.AddObject(new Pirateship(new Vector2(1100, 2000), new Vector2(1, 0), gs.tex_pirate.Height, gs.tex_pirate.Width, gs.tex_pirate_y, Color.White, map, GameObjectCounter++, true));
                        objects.AddObject(new Pirateship(new Vector2(2700, 700), new Vector2(1, 0), gs.tex_pirate.Height, gs.tex_pirate.Width, gs.tex_pirate_y, Color.White, map, GameObjectCounter++, true));
                        objects.AddObject(new Pirateship(new Vector2(3400, 1500), new Vector2(1, 0), gs.tex_pirate.Height, gs.tex_pirate.Width, gs.tex_pirate, Color.White, map, GameObjectCounter++, false));
                        objects.AddObject(new Pirateship(new Vector2(3200, 2500), new Vector2(1, 0), gs.tex_pirate.Height, gs.tex_pirate.Width, gs.tex_pirate_y, Color.White, map, GameObjectCounter++, true));
                    }

                }

                #endregion

                #region //Karte: Qualik

                // Qualik's background uses special tiles 4 and 1. Its six planets are grouped
                // between X 1100 and 2700.
                if (gs.ChosenMap.name == "Qualik")
                {
                    #region //Laden der Texturen

                    scrollForward = new Scrolling2(new List<Texture2D>()
                    {
                        gs.tex_std_tile1,
                        gs.tex_special_tile4,
                        gs.tex_std_tile4,
                        gs.tex_std_tile1,
                        gs.tex_std_tile9,
                        gs.tex_std_tile7, // Liste, welche die Texturen 
                        gs.tex_std_tile1, // der Scrolling-Hintergrund enthält.
                        gs.tex_std_tile9,
                        gs.tex_std_tile4,
                        gs.tex_std_tile1,
                        gs.tex_std_tile7,
                        gs.tex_std_tile4,
                        gs.tex_std_tile9,
                        gs.tex_std_tile1,
                        gs.tex_special_tile1,
                        gs.tex_std_tile4,
                    }
                        );

                    //Planeten
                    tex_dryeM = Game.Content.Load<Texture2D>("Textures/Planets/Drye_M");
                    tex_highwindsL = Game.Content.Load<Texture2D>("Textures/Planets/HighWinds_L");
                    tex_pyroboraS = Game.Content.Load<Texture2D>("Textures/Planets/Pyrobora_S");
                    tex_nuEarth = Game.Content.Load<Texture2D>("Textures/Planets/Nu Earth_S");
                    tex_deadworldS = Game.Content.Load<Texture2D>("Textures/Planets/DeadWorld_S");
                    tex_iceplanetM = Game.Content.Load<Texture2D>("Textures/Planets/IcePlanet_M");
                    #endregion

                    if (gs.GameMode == GameType.SinglePlayerCampaign)
                    {


                        // The six singleplayer planets get IDs 1 to 6. High Winds L has the
                        // largest eighth and tenth arguments here (600 and 30).
                        objects.AddObject(new Planet(new Vector2(2100, 2400), tex_dryeM.Width, tex_dryeM.Height, tex_dryeM, tex_orbit, 110, Color.White, 400, map, 20, GameObjectCounter++));
                        objects.AddObject(new Planet(new Vector2(1100, 2000), tex_highwindsL.Width, tex_highwindsL.Height, tex_highwindsL, tex_orbit, 105, Color.White, 600, map, 30, GameObjectCounter++));
                        objects.AddObject(new Planet(new Vector2(1600, 1300), tex_pyroboraS.Width, tex_pyroboraS.Height, tex_pyroboraS, tex_orbit, 100, Color.White, 200, map, 10, GameObjectCounter++));
                        objects.AddObject(new Planet(new Vector2(2000, 1800), tex_nuEarth.Width, tex_nuEarth.Height, tex_nuEarth, tex_orbit, 100, Color.White, 200, map, 10, GameObjectCounter++));
                        objects.AddObject(new Planet(new Vector2(2700, 2100), tex_deadworldS.Width, tex_deadworldS.Height, tex_deadworldS, tex_orbit, 100, Color.White, 200, map, 10, GameObjectCounter++));
                        objects.AddObject(new Planet(new Vector2(2300, 1100), tex_iceplanetM.Width, tex_iceplanetM.Height, tex_iceplanetM, tex_orbit, 100, Color.White, 200, map, 20, GameObjectCounter++));

                    }


                    if (gs.GameMode == GameType.MultiPlayer)
                    {

                        objects.AddObject(new Planet(new Vector2(2100, 2400), tex_dryeM.Width, tex_dryeM.Height, tex_dryeM, tex_orbit, 110, Color.White, 600, map, 20, GameObjectCounter++));
                        objects.AddObject(new Planet(new Vector2(1100, 2000), tex_highwindsL.Width, tex_highwindsL.Height, tex_highwindsL, tex_orbit, 105, Color.White, 800, map, 30, GameObjectCounter++));
                        objects.AddObject(new Planet(new Vector2(1600, 1300), tex_pyroboraS.Width, tex_pyroboraS.Height, tex_pyroboraS, tex_orbit, 100, Color.White, 400, map, 10, GameObjectCounter++));
                        objects.AddObject(new Planet(new Vector2(2000, 1800), tex_nuEarth.Width, tex_nuEarth.Height, tex_nuEarth, tex_orbit, 100, Color.White, 400, map, 10, GameObjectCounter++));
                        objects.AddObject(new Planet(new Vector2(2700, 2100), tex_deadworldS.Width, tex_deadworldS.Height, tex_deadworldS, tex_orbit, 100, Color.White, 400, map, 10, GameObjectCounter++));
                        objects.AddObject(new Planet(new Vector2(2300, 1100), tex_iceplanetM.Width, tex_iceplanetM.Height, tex_iceplanetM, tex_orbit, 100, Color.White, 400, map, 20, GameObjectCounter++));

                    }


                    // The minimap copies take IDs 7 to 12. Their sixth arguments (90 to 100)
                    // differ from the playable planets' values (100 to 110).
                    gs.MiniMapPlanetPos.Add(new Planet(new Vector2(2100, 2400), tex_dryeM.Width, tex_dryeM.Height, tex_dryeM, tex_orbit, 100, Color.White, 1000, map, 20, GameObjectCounter++));
                    gs.MiniMapPlanetPos.Add(new Planet(new Vector2(1100, 2000), tex_highwindsL.Width, tex_highwindsL.Height, tex_highwindsL, tex_orbit, 90, Color.White, 1000, map, 30, GameObjectCounter++));
                    gs.MiniMapPlanetPos.Add(new Planet(new Vector2(1600, 1300), tex_pyroboraS.Width, tex_pyroboraS.Height, tex_pyroboraS, tex_orbit, 90, Color.White, 800, map, 10, GameObjectCounter++));
                    gs.MiniMapPlanetPos.Add(new Planet(new Vector2(2000, 1800), tex_nuEarth.Width, tex_nuEarth.Height, tex_nuEarth, tex_orbit, 90, Color.White, 1600, map, 10, GameObjectCounter++));
                    gs.MiniMapPlanetPos.Add(new Planet(new Vector2(2700, 2100), tex_deadworldS.Width, tex_deadworldS.Height, tex_deadworldS, tex_orbit, 100, Color.White, 2000, map, 10, GameObjectCounter++));
                    gs.MiniMapPlanetPos.Add(new Planet(new Vector2(2300, 1100), tex_iceplanetM.Width, tex_iceplanetM.Height, tex_iceplanetM, tex_orbit, 100, Color.White, 2000, map, 20, GameObjectCounter++));

                    // Qualik alternates its alien variants: the green ones are passed true and the
                    // plain ones false, four of each. The single pirate uses the yellow texture
                    // with true.
                    if (gs.GameMode == GameType.SinglePlayerCampaign)
                    {

                        // The eight aliens take IDs 13 to 20 and the pirate 21, so the round-1
                        // player receives 22.
                        objects.AddObject(new Alienship(new Vector2(500, 1700), new Vector2(1, 0), gs.tex_alien.Height, gs.tex_alien.Width, gs.tex_alien_green, Color.White, map, GameObjectCounter++, true));
                        objects.AddObject(new Alienship(new Vector2(700, 2000), new Vector2(1, 0), gs.tex_alien.Height, gs.tex_alien.Width, gs.tex_alien, Color.White, map, GameObjectCounter++, false));
                        objects.AddObject(new Alienship(new Vector2(3100, 1800), new Vector2(1, 0), gs.tex_alien.Height, gs.tex_alien.Width, gs.tex_alien_green, Color.White, map, GameObjectCounter++, true));
                        objects.AddObject(new Alienship(new Vector2(3400, 2202), new Vector2(1, 0), gs.tex_alien.Height, gs.tex_alien.Width, gs.tex_alien, Color.White, map, GameObjectCounter++, false));
                        objects.AddObject(new Alienship(new Vector2(1800, 700), new Vector2(1, 0), gs.tex_alien.Height, gs.tex_alien.Width, gs.tex_alien_green, Color.White, map, GameObjectCounter++, true));
                        objects.AddObject(new Alienship(new Vector2(2200, 1000), new Vector2(1, 0), gs.tex_alien.Height, gs.tex_alien.Width, gs.tex_alien, Color.White, map, GameObjectCounter++, false));
                        objects.AddObject(new Alienship(new Vector2(2200, 3300), new Vector2(1, 0), gs.tex_alien.Height, gs.tex_alien.Width, gs.tex_alien_green, Color.White, map, GameObjectCounter++, true));
                        objects.AddObject(new Alienship(new Vector2(1900, 3100), new Vector2(1, 0), gs.tex_alien.Height, gs.tex_alien.Width, gs.tex_alien, Color.White, map, GameObjectCounter++, false));
                        objects.AddObject(new Pirateship(new Vector2(2500, 2000), new Vector2(1, 0), gs.tex_pirate.Height, gs.tex_pirate.Width, gs.tex_pirate_y, Color.White, map, GameObjectCounter++, true));
                    }
                }

                #endregion

                #region //Karte: Chesa

                // Chesa's background uses special tiles 3 and 2. Its five planets include three
                // that are given DestroyFinish as their eighth argument in singleplayer.
                if (gs.ChosenMap.name == "Chesa")
                {
                    #region //Laden der Texturen

                    scrollForward = new Scrolling2(new List<Texture2D>()
                    {
                        gs.tex_std_tile1,
                        gs.tex_std_tile4,
                        gs.tex_std_tile1,
                        gs.tex_std_tile9,
                        gs.tex_special_tile3,
                        gs.tex_std_tile7, // Liste, welche die Texturen 
                        gs.tex_std_tile1, // der Scrolling-Hintergrund enthält.
                        gs.tex_std_tile9,
                        gs.tex_std_tile4,
                        gs.tex_special_tile2,
                        gs.tex_std_tile1,
                        gs.tex_std_tile7,
                        gs.tex_std_tile4,
                        gs.tex_std_tile9,
                        gs.tex_std_tile1,
                        gs.tex_std_tile4,
                    }
                        );

                    //Planeten
                    tex_pyrobora2S = Game.Content.Load<Texture2D>("Textures/Planets/Pyrobora2_S");
                    // tex_pyrobora2S is loaded just above. tex_caldoniaM, tex_deadworldM and
                    // tex_coldworld2S are loaded only in this block.
                    tex_caldoniaM = Game.Content.Load<Texture2D>("Textures/Planets/Caldonia_M");
                    tex_deadworldM = Game.Content.Load<Texture2D>("Textures/Planets/Dead World_M");
                    tex_coldworld2S = Game.Content.Load<Texture2D>("Textures/Planets/Cold World2_S");
                    tex_iceplanetS = Game.Content.Load<Texture2D>("Textures/Planets/IcePlanet_S");

                    #endregion

                    if (gs.GameMode == GameType.SinglePlayerCampaign)
                    {

                        // This planet, and the ones at (3200, 3300) and (1000, 600), take
                        // DestroyFinish in the slot where other planets take a number.
                        // DestroyFinish is also the value compared with player.PowerUpRange at the
                        // end of this method.
                        objects.AddObject(new Planet(new Vector2(3500, 300), tex_pyrobora2S.Width, tex_pyrobora2S.Height, tex_pyrobora2S, tex_orbit, 110, Color.White, DestroyFinish, map, 10, GameObjectCounter++));
                        objects.AddObject(new Planet(new Vector2(700, 3200), tex_caldoniaM.Width, tex_caldoniaM.Height, tex_caldoniaM, tex_orbit, 100, Color.White, 500, map, 25, GameObjectCounter++));
                        objects.AddObject(new Planet(new Vector2(1900, 1800), tex_deadworldM.Width, tex_deadworldM.Height, tex_deadworldM, tex_orbit, 95, Color.White, 500, map, 35, GameObjectCounter++));
                        // Second of the three DestroyFinish planets. The middle two planets
                        // instead use the fixed value 500.
                        objects.AddObject(new Planet(new Vector2(3200, 3300), tex_coldworld2S.Width, tex_coldworld2S.Height, tex_coldworld2S, tex_orbit, 110, Color.White, DestroyFinish, map, 15, GameObjectCounter++));
                        objects.AddObject(new Planet(new Vector2(1000, 600), tex_iceplanetS.Width, tex_iceplanetS.Height, tex_iceplanetS, tex_orbit, 100, Color.White, DestroyFinish, map, 15, GameObjectCounter++));

                    }


                    // Multiplayer Chesa replaces the DestroyFinish arguments with 500. The other
                    // two planets use 700, which is 200 above their singleplayer value.
                    if (gs.GameMode == GameType.MultiPlayer)
                    {

                        objects.AddObject(new Planet(new Vector2(3500, 300), tex_pyrobora2S.Width, tex_pyrobora2S.Height, tex_pyrobora2S, tex_orbit, 110, Color.White, 500, map, 10, GameObjectCounter++));
                        objects.AddObject(new Planet(new Vector2(700, 3200), tex_caldoniaM.Width, tex_caldoniaM.Height, tex_caldoniaM, tex_orbit, 100, Color.White, 700, map, 25, GameObjectCounter++));
                        objects.AddObject(new Planet(new Vector2(1900, 1800), tex_deadworldM.Width, tex_deadworldM.Height, tex_deadworldM, tex_orbit, 95, Color.White, 700, map, 35, GameObjectCounter++));
                        objects.AddObject(new Planet(new Vector2(3200, 3300), tex_coldworld2S.Width, tex_coldworld2S.Height, tex_coldworld2S, tex_orbit, 110, Color.White, 500, map, 15, GameObjectCounter++));
                        objects.AddObject(new Planet(new Vector2(1000, 600), tex_iceplanetS.Width, tex_iceplanetS.Height, tex_iceplanetS, tex_orbit, 100, Color.White, 500, map, 15, GameObjectCounter++));

                    }
                    // The minimap list takes IDs 6 to 10 in both modes.
                    gs.MiniMapPlanetPos.Add(new Planet(new Vector2(3500, 300), tex_pyrobora2S.Width, tex_pyrobora2S.Height, tex_pyrobora2S, tex_orbit, 90, Color.White, 1000, map, 10, GameObjectCounter++));
                    gs.MiniMapPlanetPos.Add(new Planet(new Vector2(700, 3200), tex_caldoniaM.Width, tex_caldoniaM.Height, tex_caldoniaM, tex_orbit, 90, Color.White, 1000, map, 25, GameObjectCounter++));
                    gs.MiniMapPlanetPos.Add(new Planet(new Vector2(1900, 1800), tex_deadworldM.Width, tex_deadworldM.Height, tex_deadworldM, tex_orbit, 90, Color.White, 800, map, 35, GameObjectCounter++));
                    gs.MiniMapPlanetPos.Add(new Planet(new Vector2(3200, 3300), tex_coldworld2S.Width, tex_coldworld2S.Height, tex_coldworld2S, tex_orbit, 90, Color.White, 1600, map, 15, GameObjectCounter++));
                    gs.MiniMapPlanetPos.Add(new Planet(new Vector2(1000, 600), tex_iceplanetS.Width, tex_iceplanetS.Height, tex_iceplanetS, tex_orbit, 90, Color.White, 2000, map, 15, GameObjectCounter++));
                    // Chesa's singleplayer ships: eight green aliens (IDs 11 to 18) and three
                    // pirates (19 to 21). The middle pirate is the plain texture with false; the
                    // other two are yellow with true.
                    if (gs.GameMode == GameType.SinglePlayerCampaign)
                    {

                        objects.AddObject(new Alienship(new Vector2(700, 1900), new Vector2(1, 0), gs.tex_alien.Height, gs.tex_alien.Width, gs.tex_alien_green, Color.White, map, GameObjectCounter++, true));
                        objects.AddObject(new Alienship(new Vector2(800, 2300), new Vector2(1, 0), gs.tex_alien.Height, gs.tex_alien.Width, gs.tex_alien_green, Color.White, map, GameObjectCounter++, true));
                        objects.AddObject(new Alienship(new Vector2(2900, 2200), new Vector2(1, 0), gs.tex_alien.Height, gs.tex_alien.Width, gs.tex_alien_green, Color.White, map, GameObjectCounter++, true));
                        objects.AddObject(new Alienship(new Vector2(3200, 1802), new Vector2(1, 0), gs.tex_alien.Height, gs.tex_alien.Width, gs.tex_alien_green, Color.White, map, GameObjectCounter++, true));
                        objects.AddObject(new Alienship(new Vector2(1800, 700), new Vector2(1, 0), gs.tex_alien.Height, gs.tex_alien.Width, gs.tex_alien_green, Color.White, map, GameObjectCounter++, true));
                        objects.AddObject(new Alienship(new Vector2(2000, 1000), new Vector2(1, 0), gs.tex_alien.Height, gs.tex_alien.Width, gs.tex_alien_green, Color.White, map, GameObjectCounter++, true));
                        objects.AddObject(new Alienship(new Vector2(1800, 3100), new Vector2(1, 0), gs.tex_alien.Height, gs.tex_alien.Width, gs.tex_alien_green, Color.White, map, GameObjectCounter++, true));
                        objects.AddObject(new Alienship(new Vector2(2400, 3200), new Vector2(1, 0), gs.tex_alien.Height, gs.tex_alien.Width, gs.tex_alien_green, Color.White, map, GameObjectCounter++, true));
                        objects.AddObject(new Pirateship(new Vector2(1700, 1650), new Vector2(1, 0), gs.tex_pirate.Height, gs.tex_pirate.Width, gs.tex_pirate_y, Color.White, map, GameObjectCounter++, true));
                        objects.AddObject(new Pirateship(new Vector2(1400, 2000), new Vector2(1, 0), gs.tex_pirate.Height, gs.tex_pirate.Width, gs.tex_pirate, Color.White, map, GameObjectCounter++, false));
                        objects.AddObject(new Pirateship(new Vector2(2700, 2000), new Vector2(1, 0), gs.tex_pirate.Height, gs.tex_pirate.Width, gs.tex_pirate_y, Color.White, map, GameObjectCounter++, true));
                    }
                }

                #endregion

                #region //Karte: Melen

                // Melen's background uses special tiles 5 and 4. It has seven planets, spread from
                // X 1200 to 2800.
                if (gs.ChosenMap.name == "Melen")
                {
                    #region //Laden der Texturen

                    scrollForward = new Scrolling2(new List<Texture2D>()
                    {
                        gs.tex_std_tile1,
                        gs.tex_std_tile4,
                        gs.tex_std_tile1,
                        gs.tex_std_tile9,
                        gs.tex_special_tile5,
                        gs.tex_std_tile7, // Liste, welche die Texturen 
                        gs.tex_std_tile1, // der Scrolling-Hintergrund enthält.
                        gs.tex_std_tile9,
                        gs.tex_std_tile4,
                        gs.tex_std_tile1,
                        gs.tex_std_tile7,
                        gs.tex_std_tile4,
                        gs.tex_special_tile4,
                        gs.tex_std_tile9,
                        gs.tex_std_tile1,
                        gs.tex_std_tile7,
                    }
                        );

                    //Planeten
                    tex_drye2M = Game.Content.Load<Texture2D>("Textures/Planets/Drye2_M");
                    // tex_drye2M is loaded just above. The seven textures here include
                    // tex_harmless, also used by Koragi, and tex_globalwarm, also used by Kopro.
                    tex_aridS = Game.Content.Load<Texture2D>("Textures/Planets/AridWorld_S");
                    tex_globalwarm = Game.Content.Load<Texture2D>("Textures/Planets/GlobalWarming_M");
                    tex_pyrobora3S = Game.Content.Load<Texture2D>("Textures/Planets/Pyrobora3_S");
                    tex_deadworld2S = Game.Content.Load<Texture2D>("Textures/Planets/Dead World2_S");
                    tex_waterless2S = Game.Content.Load<Texture2D>("Textures/Planets/WaterlessWorld2_S");
                    tex_harmless = Game.Content.Load<Texture2D>("Textures/Planets/MostlyHarmless_M");

                    #endregion

                    // In singleplayer the seven planets take IDs 1 to 7. The M-sized textures get
                    // 400 and the S-sized ones 200 as their eighth argument.
                    if (gs.GameMode == GameType.SinglePlayerCampaign)
                    {

                        objects.AddObject(new Planet(new Vector2(2200, 1600), tex_drye2M.Width, tex_drye2M.Height, tex_drye2M, tex_orbit, 150, Color.White, 400, map, 20, GameObjectCounter++));
                        objects.AddObject(new Planet(new Vector2(1200, 2800), tex_aridS.Width, tex_aridS.Height, tex_aridS, tex_orbit, 130, Color.White, 200, map, 10, GameObjectCounter++));
                        objects.AddObject(new Planet(new Vector2(1300, 1500), tex_globalwarm.Width, tex_globalwarm.Height, tex_globalwarm, tex_orbit, 120, Color.White, 400, map, 20, GameObjectCounter++));
                        objects.AddObject(new Planet(new Vector2(2800, 2300), tex_pyrobora3S.Width, tex_pyrobora3S.Height, tex_pyrobora3S, tex_orbit, 130, Color.White, 200, map, 10, GameObjectCounter++));
                        objects.AddObject(new Planet(new Vector2(2400, 2800), tex_deadworld2S.Width, tex_deadworld2S.Height, tex_deadworld2S, tex_orbit, 130, Color.White, 200, map, 10, GameObjectCounter++));
                        objects.AddObject(new Planet(new Vector2(1800, 1000), tex_waterless2S.Width, tex_waterless2S.Height, tex_waterless2S, tex_orbit, 130, Color.White, 200, map, 10, GameObjectCounter++));
                        objects.AddObject(new Planet(new Vector2(1700, 3000), tex_harmless.Width, tex_harmless.Height, tex_harmless, tex_orbit, 120, Color.White, 400, map, 20, GameObjectCounter++));

                    }


                    if (gs.GameMode == GameType.MultiPlayer)
                    {

                        objects.AddObject(new Planet(new Vector2(2200, 1600), tex_drye2M.Width, tex_drye2M.Height, tex_drye2M, tex_orbit, 150, Color.White, 600, map, 20, GameObjectCounter++));
                        objects.AddObject(new Planet(new Vector2(1200, 2800), tex_aridS.Width, tex_aridS.Height, tex_aridS, tex_orbit, 130, Color.White, 400, map, 10, GameObjectCounter++));
                        objects.AddObject(new Planet(new Vector2(1300, 1500), tex_globalwarm.Width, tex_globalwarm.Height, tex_globalwarm, tex_orbit, 120, Color.White, 600, map, 20, GameObjectCounter++));
                        objects.AddObject(new Planet(new Vector2(2800, 2300), tex_pyrobora3S.Width, tex_pyrobora3S.Height, tex_pyrobora3S, tex_orbit, 130, Color.White, 400, map, 10, GameObjectCounter++));
                        objects.AddObject(new Planet(new Vector2(2400, 2800), tex_deadworld2S.Width, tex_deadworld2S.Height, tex_deadworld2S, tex_orbit, 130, Color.White, 400, map, 10, GameObjectCounter++));
                        objects.AddObject(new Planet(new Vector2(1800, 1000), tex_waterless2S.Width, tex_waterless2S.Height, tex_waterless2S, tex_orbit, 130, Color.White, 400, map, 10, GameObjectCounter++));
                        objects.AddObject(new Planet(new Vector2(1700, 3000), tex_harmless.Width, tex_harmless.Height, tex_harmless, tex_orbit, 120, Color.White, 600, map, 20, GameObjectCounter++));
                    }
                    // The minimap planets take IDs 8 to 14. Their tenth arguments match the
                    // playable planets', while the sixth and eighth arguments differ.
                    gs.MiniMapPlanetPos.Add(new Planet(new Vector2(2200, 1600), tex_drye2M.Width, tex_drye2M.Height, tex_drye2M, tex_orbit, 150, Color.White, 1000, map, 20, GameObjectCounter++));
                    gs.MiniMapPlanetPos.Add(new Planet(new Vector2(1200, 2800), tex_aridS.Width, tex_aridS.Height, tex_aridS, tex_orbit, 130, Color.White, 1000, map, 10, GameObjectCounter++));
                    gs.MiniMapPlanetPos.Add(new Planet(new Vector2(1300, 1500), tex_globalwarm.Width, tex_globalwarm.Height, tex_globalwarm, tex_orbit, 110, Color.White, 800, map, 20, GameObjectCounter++));
                    gs.MiniMapPlanetPos.Add(new Planet(new Vector2(2800, 2300), tex_pyrobora3S.Width, tex_pyrobora3S.Height, tex_pyrobora3S, tex_orbit, 130, Color.White, 1600, map, 10, GameObjectCounter++));
                    gs.MiniMapPlanetPos.Add(new Planet(new Vector2(2400, 2800), tex_deadworld2S.Width, tex_deadworld2S.Height, tex_deadworld2S, tex_orbit, 110, Color.White, 2000, map, 10, GameObjectCounter++));
                    gs.MiniMapPlanetPos.Add(new Planet(new Vector2(1800, 1000), tex_waterless2S.Width, tex_waterless2S.Height, tex_waterless2S, tex_orbit, 120, Color.White, 2000, map, 10, GameObjectCounter++));
                    gs.MiniMapPlanetPos.Add(new Planet(new Vector2(1700, 3000), tex_harmless.Width, tex_harmless.Height, tex_harmless, tex_orbit, 100, Color.White, 2000, map, 20, GameObjectCounter++));
                    // Singleplayer Melen adds five plain aliens (IDs 15 to 19) and one plain
                    // pirate (20), all with false, so the round-1 player gets 21.
                    if (gs.GameMode == GameType.SinglePlayerCampaign)
                    {

                        objects.AddObject(new Alienship(new Vector2(900, 1800), new Vector2(1, 0), gs.tex_alien.Height, gs.tex_alien.Width, gs.tex_alien, Color.White, map, GameObjectCounter++, false));
                        objects.AddObject(new Alienship(new Vector2(2900, 1802), new Vector2(1, 0), gs.tex_alien.Height, gs.tex_alien.Width, gs.tex_alien, Color.White, map, GameObjectCounter++, false));
                        objects.AddObject(new Alienship(new Vector2(1700, 700), new Vector2(1, 0), gs.tex_alien.Height, gs.tex_alien.Width, gs.tex_alien, Color.White, map, GameObjectCounter++, false));
                        objects.AddObject(new Alienship(new Vector2(1300, 3400), new Vector2(1, 0), gs.tex_alien.Height, gs.tex_alien.Width, gs.tex_alien, Color.White, map, GameObjectCounter++, false));
                        objects.AddObject(new Alienship(new Vector2(2600, 3500), new Vector2(1, 0), gs.tex_alien.Height, gs.tex_alien.Width, gs.tex_alien, Color.White, map, GameObjectCounter++, false));
                        objects.AddObject(new Pirateship(new Vector2(1800, 2200), new Vector2(1, 0), gs.tex_pirate.Height, gs.tex_pirate.Width, gs.tex_pirate, Color.White, map, GameObjectCounter++, false));
                    }
                }

                #endregion

                #region //Karte: Kopro

                // Kopro's background uses special tiles 2 and 1. Its six planets include the High
                // Winds XXL texture at (1500, 1200).
                if (gs.ChosenMap.name == "Kopro")
                {
                    #region //Laden der Texturen

                    scrollForward = new Scrolling2(new List<Texture2D>()
                    {
                        gs.tex_std_tile1,
                        gs.tex_std_tile4,
                        gs.tex_std_tile1,
                        gs.tex_std_tile9,
                        gs.tex_special_tile2,
                        gs.tex_std_tile7, // Liste, welche die Texturen 
                        gs.tex_std_tile1, // der Scrolling-Hintergrund enthält.
                        gs.tex_std_tile9,
                        gs.tex_std_tile4,
                        gs.tex_std_tile1,
                        gs.tex_std_tile7,
                        gs.tex_std_tile4,
                        gs.tex_std_tile9,
                        gs.tex_std_tile4,
                        gs.tex_special_tile1,
                        gs.tex_std_tile4,
                    }
                        );

                    //Planeten
                    tex_highwindsXXL = Game.Content.Load<Texture2D>("Textures/Planets/High Winds_XXL");
                    // tex_highwindsXXL is loaded just above. The other five textures are shared
                    // with Zeron, Koragi or Melen.
                    tex_gasgigantL = Game.Content.Load<Texture2D>("Textures/Planets/GasGiant_L");
                    tex_coldworldS = Game.Content.Load<Texture2D>("Textures/Planets/Cold World_S");
                    tex_globalwarm = Game.Content.Load<Texture2D>("Textures/Planets/GlobalWarming_M");
                    tex_aridM = Game.Content.Load<Texture2D>("Textures/Planets/AridWorld_M");
                    tex_waterlessS = Game.Content.Load<Texture2D>("Textures/Planets/WaterlessWorld_S");

                    #endregion

                    if (gs.GameMode == GameType.SinglePlayerCampaign)
                    {

                        // The XXL planet gets the largest values on this map: 1000 as the eighth
                        // argument and 40 as the tenth, against 5 to 20 for the others.
                        objects.AddObject(new Planet(new Vector2(1500, 1200), tex_highwindsXXL.Width, tex_highwindsXXL.Height, tex_highwindsXXL, tex_orbit, 130, Color.White, 1000, map, 40, GameObjectCounter++));
                        objects.AddObject(new Planet(new Vector2(500, 2500), tex_gasgigantL.Width, tex_gasgigantL.Height, tex_gasgigantL, tex_orbit, 130, Color.White, 600, map, 20, GameObjectCounter++));
                        objects.AddObject(new Planet(new Vector2(3300, 3200), tex_globalwarm.Width, tex_globalwarm.Height, tex_globalwarm, tex_orbit, 130, Color.White, 400, map, 15, GameObjectCounter++));
                        objects.AddObject(new Planet(new Vector2(1600, 500), tex_coldworldS.Width, tex_coldworldS.Height, tex_coldworldS, tex_orbit, 120, Color.White, 200, map, 5, GameObjectCounter++));
                        objects.AddObject(new Planet(new Vector2(3200, 1500), tex_aridM.Width, tex_aridM.Height, tex_aridM, tex_orbit, 110, Color.White, 400, map, 15, GameObjectCounter++));
                        objects.AddObject(new Planet(new Vector2(1500, 3300), tex_waterlessS.Width, tex_waterlessS.Height, tex_waterlessS, tex_orbit, 120, Color.White, 200, map, 5, GameObjectCounter++));

                    }


                    if (gs.GameMode == GameType.MultiPlayer)
                    {

                        objects.AddObject(new Planet(new Vector2(1500, 1200), tex_highwindsXXL.Width, tex_highwindsXXL.Height, tex_highwindsXXL, tex_orbit, 130, Color.White, 1200, map, 40, GameObjectCounter++));
                        objects.AddObject(new Planet(new Vector2(500, 2500), tex_gasgigantL.Width, tex_gasgigantL.Height, tex_gasgigantL, tex_orbit, 130, Color.White, 800, map, 20, GameObjectCounter++));
                        objects.AddObject(new Planet(new Vector2(3300, 3200), tex_globalwarm.Width, tex_globalwarm.Height, tex_globalwarm, tex_orbit, 130, Color.White, 600, map, 15, GameObjectCounter++));
                        objects.AddObject(new Planet(new Vector2(1600, 500), tex_coldworldS.Width, tex_coldworldS.Height, tex_coldworldS, tex_orbit, 120, Color.White, 400, map, 5, GameObjectCounter++));
                        objects.AddObject(new Planet(new Vector2(3200, 1500), tex_aridM.Width, tex_aridM.Height, tex_aridM, tex_orbit, 110, Color.White, 600, map, 15, GameObjectCounter++));
                        objects.AddObject(new Planet(new Vector2(1500, 3300), tex_waterlessS.Width, tex_waterlessS.Height, tex_waterlessS, tex_orbit, 120, Color.White, 400, map, 5, GameObjectCounter++));
                    }
                    // The minimap copies take IDs 7 to 12. Their order matches the playable
                    // planets' order, so both lists line up index for index.
                    gs.MiniMapPlanetPos.Add(new Planet(new Vector2(1500, 1200), tex_highwindsXXL.Width, tex_highwindsXXL.Height, tex_highwindsXXL, tex_orbit, 150, Color.White, 1000, map, 40, GameObjectCounter++));
                    gs.MiniMapPlanetPos.Add(new Planet(new Vector2(500, 2500), tex_gasgigantL.Width, tex_gasgigantL.Height, tex_gasgigantL, tex_orbit, 130, Color.White, 1000, map, 20, GameObjectCounter++));
                    gs.MiniMapPlanetPos.Add(new Planet(new Vector2(3300, 3200), tex_globalwarm.Width, tex_globalwarm.Height, tex_globalwarm, tex_orbit, 110, Color.White, 800, map, 15, GameObjectCounter++));
                    gs.MiniMapPlanetPos.Add(new Planet(new Vector2(1600, 500), tex_coldworldS.Width, tex_coldworldS.Height, tex_coldworldS, tex_orbit, 130, Color.White, 1600, map, 5, GameObjectCounter++));
                    gs.MiniMapPlanetPos.Add(new Planet(new Vector2(3200, 1500), tex_aridM.Width, tex_aridM.Height, tex_aridM, tex_orbit, 100, Color.White, 2000, map, 15, GameObjectCounter++));
                    gs.MiniMapPlanetPos.Add(new Planet(new Vector2(1500, 3300), tex_waterlessS.Width, tex_waterlessS.Height, tex_waterlessS, tex_orbit, 100, Color.White, 2000, map, 5, GameObjectCounter++));
                    // Kopro's singleplayer ships: four plain aliens (IDs 13 to 16) and three
                    // pirates (17 to 19). Only the pirate at (1500, 900) uses the yellow texture
                    // with true.
                    if (gs.GameMode == GameType.SinglePlayerCampaign)
                    {

                        objects.AddObject(new Alienship(new Vector2(1100, 1800), new Vector2(1, 0), gs.tex_alien.Height, gs.tex_alien.Width, gs.tex_alien, Color.White, map, GameObjectCounter++, false));
                        objects.AddObject(new Alienship(new Vector2(3200, 2202), new Vector2(1, 0), gs.tex_alien.Height, gs.tex_alien.Width, gs.tex_alien, Color.White, map, GameObjectCounter++, false));
                        objects.AddObject(new Alienship(new Vector2(2200, 900), new Vector2(1, 0), gs.tex_alien.Height, gs.tex_alien.Width, gs.tex_alien, Color.White, map, GameObjectCounter++, false));
                        objects.AddObject(new Alienship(new Vector2(2200, 3100), new Vector2(1, 0), gs.tex_alien.Height, gs.tex_alien.Width, gs.tex_alien, Color.White, map, GameObjectCounter++, false));
                        objects.AddObject(new Pirateship(new Vector2(1300, 2000), new Vector2(1, 0), gs.tex_pirate.Height, gs.tex_pirate.Width, gs.tex_pirate, Color.White, map, GameObjectCounter++, false));
                        objects.AddObject(new Pirateship(new Vector2(1500, 900), new Vector2(1, 0), gs.tex_pirate.Height, gs.tex_pirate.Width, gs.tex_pirate_y, Color.White, map, GameObjectCounter++, true));
                        objects.AddObject(new Pirateship(new Vector2(3100, 1400), new Vector2(1, 0), gs.tex_pirate.Height, gs.tex_pirate.Width, gs.tex_pirate, Color.White, map, GameObjectCounter++, false));
                    }
                }

                #endregion

                #region //Karte: Bromo

                // Bromo's background is the only one with three special tiles (3, 2 and 1). Its
                // four planets all come from the High Winds and Gas Giant textures.
                if (gs.ChosenMap.name == "Bromo")
                {
                    #region //Laden der Texturen

                    scrollForward = new Scrolling2(new List<Texture2D>()
                    {
                        gs.tex_std_tile1,
                        gs.tex_std_tile4,
                        gs.tex_std_tile1,
                        gs.tex_std_tile9,
                        gs.tex_special_tile3,
                        gs.tex_std_tile7, // Liste, welche die Texturen 
                        gs.tex_std_tile1, // der Scrolling-Hintergrund enthält.
                        gs.tex_std_tile9,
                        gs.tex_std_tile4,
                        gs.tex_std_tile1,
                        gs.tex_std_tile7,
                        gs.tex_special_tile2,
                        gs.tex_std_tile4,
                        gs.tex_special_tile1,
                        gs.tex_std_tile4,
                        gs.tex_std_tile1,
                    }
                        );

                    //Planeten
                    tex_highwinds2L = Game.Content.Load<Texture2D>("Textures/Planets/HighWinds2_L");
                    // These three gas giant loads, in sizes XXL, XL and L, follow the High Winds 2
                    // load above.
                    tex_gasgigantXXL = Game.Content.Load<Texture2D>("Textures/Planets/GasGiant_XXL");
                    tex_gasgigantXL = Game.Content.Load<Texture2D>("Textures/Planets/GasGiant_XL");
                    tex_gasgigantL = Game.Content.Load<Texture2D>("Textures/Planets/GasGiant_L");

                    #endregion

                    if (gs.GameMode == GameType.SinglePlayerCampaign)
                    {

                        objects.AddObject(new Planet(new Vector2(1300, 800), tex_highwinds2L.Width, tex_highwinds2L.Height, tex_highwinds2L, tex_orbit, 120, Color.White, 500, map, 15, GameObjectCounter++));
                        // The XXL gas giant gets the largest eighth and tenth arguments on this
                        // map (900 and 40). Multiplayer raises the eighth argument to 1100.
                        objects.AddObject(new Planet(new Vector2(700, 2000), tex_gasgigantXXL.Width, tex_gasgigantXXL.Height, tex_gasgigantXXL, tex_orbit, 120, Color.White, 900, map, 40, GameObjectCounter++));
                        objects.AddObject(new Planet(new Vector2(2200, 1500), tex_gasgigantXL.Width, tex_gasgigantXL.Height, tex_gasgigantXL, tex_orbit, 120, Color.White, 700, map, 30, GameObjectCounter++));
                        objects.AddObject(new Planet(new Vector2(3000, 700), tex_gasgigantL.Width, tex_gasgigantL.Height, tex_gasgigantL, tex_orbit, 120, Color.White, 500, map, 15, GameObjectCounter++));

                    }


                    if (gs.GameMode == GameType.MultiPlayer)
                    {

                        objects.AddObject(new Planet(new Vector2(1300, 800), tex_highwinds2L.Width, tex_highwinds2L.Height, tex_highwinds2L, tex_orbit, 120, Color.White, 700, map, 15, GameObjectCounter++));
                        objects.AddObject(new Planet(new Vector2(700, 2000), tex_gasgigantXXL.Width, tex_gasgigantXXL.Height, tex_gasgigantXXL, tex_orbit, 120, Color.White, 1100, map, 40, GameObjectCounter++));
                        objects.AddObject(new Planet(new Vector2(2200, 1500), tex_gasgigantXL.Width, tex_gasgigantXL.Height, tex_gasgigantXL, tex_orbit, 120, Color.White, 900, map, 30, GameObjectCounter++));
                        objects.AddObject(new Planet(new Vector2(3000, 700), tex_gasgigantL.Width, tex_gasgigantL.Height, tex_gasgigantL, tex_orbit, 120, Color.White, 700, map, 15, GameObjectCounter++));
                    }

                    // The four minimap copies take IDs 5 to 8 in both modes.
                    gs.MiniMapPlanetPos.Add(new Planet(new Vector2(1300, 800), tex_highwinds2L.Width, tex_highwinds2L.Height, tex_highwinds2L, tex_orbit, 150, Color.White, 1000, map, 15, GameObjectCounter++));
                    gs.MiniMapPlanetPos.Add(new Planet(new Vector2(700, 2000), tex_gasgigantXXL.Width, tex_gasgigantXXL.Height, tex_gasgigantXXL, tex_orbit, 130, Color.White, 1000, map, 40, GameObjectCounter++));
                    gs.MiniMapPlanetPos.Add(new Planet(new Vector2(2200, 1500), tex_gasgigantXL.Width, tex_gasgigantXL.Height, tex_gasgigantXL, tex_orbit, 110, Color.White, 800, map, 30, GameObjectCounter++));
                    gs.MiniMapPlanetPos.Add(new Planet(new Vector2(3000, 700), tex_gasgigantL.Width, tex_gasgigantL.Height, tex_gasgigantL, tex_orbit, 130, Color.White, 1600, map, 15, GameObjectCounter++));
                    // Bromo adds five plain aliens (IDs 9 to 13) with false in singleplayer.
                    if (gs.GameMode == GameType.SinglePlayerCampaign)
                    {

                        objects.AddObject(new Alienship(new Vector2(750, 1900), new Vector2(1, 0), gs.tex_alien.Height, gs.tex_alien.Width, gs.tex_alien, Color.White, map, GameObjectCounter++, false));
                        objects.AddObject(new Alienship(new Vector2(3300, 2500), new Vector2(1, 0), gs.tex_alien.Height, gs.tex_alien.Width, gs.tex_alien, Color.White, map, GameObjectCounter++, false));
                        objects.AddObject(new Alienship(new Vector2(2100, 800), new Vector2(1, 0), gs.tex_alien.Height, gs.tex_alien.Width, gs.tex_alien, Color.White, map, GameObjectCounter++, false));
                        objects.AddObject(new Alienship(new Vector2(2400, 1100), new Vector2(1, 0), gs.tex_alien.Height, gs.tex_alien.Width, gs.tex_alien, Color.White, map, GameObjectCounter++, false));
                        objects.AddObject(new Alienship(new Vector2(2200, 3300), new Vector2(1, 0), gs.tex_alien.Height, gs.tex_alien.Width, gs.tex_alien, Color.White, map, GameObjectCounter++, false));

                        // The two pirates are yellow with true and take IDs 14 and 15, so the
                        // round-1 player receives 16.
                        objects.AddObject(new Pirateship(new Vector2(1800, 1700), new Vector2(1, 0), gs.tex_pirate.Height, gs.tex_pirate.Width, gs.tex_pirate_y, Color.White, map, GameObjectCounter++, true));
                        objects.AddObject(new Pirateship(new Vector2(2400, 2700), new Vector2(1, 0), gs.tex_pirate.Height, gs.tex_pirate.Width, gs.tex_pirate_y, Color.White, map, GameObjectCounter++, true));
                    }
                }

                #endregion

                // Round 1 builds players and opponents from scratch. Any other value of gs.round,
                // including 0, takes the continuation branch, which expects gs.playe (and in the
                // other modes gs.comp1, gs.comp2 or gs.playe2) to hold objects from an earlier
                // round.
                if (gs.round == 1)
                {

                    // The local round field is copied from gs only in this branch.
                    round = gs.round;

                    #region //Spieler-Objekt und Rakete generieren und an dessen Stelle positionieren, Weapon generieren

                    // Singleplayer round 1 creates the player first, so the player's ID is the
                    // first value left after the map's planets, minimap planets and ships (15 on
                    // Zeron). The competitors follow with the next two IDs.
                    if (gs.GameMode == GameType.SinglePlayerCampaign)
                    {

                        // The player is built at (0, 0) and moved by SetStartPosition on the next
                        // line. It is not added to objects here; the AddObject(player) near the
                        // end of the method does that for every mode and round.
                        player = new Player(new Vector2(0, 0), gs.tex_rocket, tex_ConqWeaponP1, gs.tex_rocket.Width, gs.tex_rocket.Height, Color.White, GameObjectCounter++);
                        SetStartPosition(gs.startPointPlayer, player);
                        // The weapon stores player.GameObjectsID, so it has to be created after
                        // the player has received its ID. It takes the viewport size from
                        // GraphicsDevice at this moment.
                        objConqWeaponP1 = new ConquererWeapon(tex_ConqWeaponP1, Color.White, GraphicsDevice.Viewport.Width, GraphicsDevice.Viewport.Height, player.GameObjectsID);
                        objects.AddObject(objConqWeaponP1);

                        #endregion

                        #region //NPC-Objekte und NPC-Weapon generieren

                        // Both competitors start at (0, 0) facing (0, -1), with blue and red
                        // textures, and share tex_conqWeaponNPC. Their dimensions are passed
                        // Height first, like the ships.
                        compet1 = new Competitors(new Vector2(0, 0), new Vector2(0, -1), gs.tex_compet_blue.Height, gs.tex_compet_blue.Width, gs.tex_compet_blue, tex_conqWeaponNPC, Color.White, map, GameObjectCounter++);
                        compet2 = new Competitors(new Vector2(0, 0), new Vector2(0, -1), gs.tex_compet_red.Height, gs.tex_compet_red.Width, gs.tex_compet_red, tex_conqWeaponNPC, Color.White, map, GameObjectCounter++);
                        // The competitors are added before their start positions are set. The list
                        // holds the same instances, so the later position changes are seen through
                        // the list as well.
                        objects.AddObject(compet1);
                        objects.AddObject(compet2);

                        // SetNewStartPos is called before the two SetStartPosition calls below,
                        // which read gs.startPointCompetitor1 and gs.startPointCompetitor2. The
                        // continuation branch keeps the same order.
                        SetNewStartPos();


                        SetStartPosition(gs.startPointCompetitor1, compet1);
                        SetStartPosition(gs.startPointCompetitor2, compet2);


                        // These references are stored in gs so the continuation branch of a later
                        // round can take the same competitor objects back, including their
                        // ConqPlanets lists.
                        gs.comp1 = compet1;
                        gs.comp2 = compet2;

                        // Each competitor holds a reference to the other. The link is set again in
                        // the continuation branch after they are fetched from gs.
                        compet1.otherCompet = compet2;
                        compet2.otherCompet = compet1;

                        // Each NPC weapon is tied to its competitor through GameObjectsID. The
                        // second weapon is added to the list before the first, so weapon 2 comes
                        // earlier in objects.
                        objConqWeaponNPC1 = new ConquererWeapon(tex_conqWeaponNPC, Color.White, GraphicsDevice.Viewport.Width, GraphicsDevice.Viewport.Height, compet1.GameObjectsID);
                        objConqWeaponNPC2 = new ConquererWeapon(tex_conqWeaponNPC, Color.White, GraphicsDevice.Viewport.Width, GraphicsDevice.Viewport.Height, compet2.GameObjectsID);
                        objects.AddObject(objConqWeaponNPC2);
                        objects.AddObject(objConqWeaponNPC1);

                    }

                    #endregion

                    // In multiplayer round 1, both machines create player and then player2. Each
                    // side therefore gets the same two IDs (11 and 12 on Zeron), and the local
                    // ship always has the lower one.
                    if (gs.GameMode == GameType.MultiPlayer)
                    {
                        // The host's local ship uses gs.tex_rocket with tex_ConqWeaponP1; a client
                        // swaps the textures. As a result the host's ship is drawn with
                        // gs.tex_rocket on both screens, and the client's ship with
                        // gs.tex_rocket2.
                        if (gs.netGame.session.IsHost)
                        {
                            player = new Player(new Vector2(0, 0), gs.tex_rocket, tex_ConqWeaponP1, gs.tex_rocket.Width, gs.tex_rocket.Height, Color.White, GameObjectCounter++);

                            // player2 is the other machine's ship, built with the second rocket
                            // texture and tex_conqWeaponNPC on the host.
                            player2 = new Player(new Vector2(0, 0), gs.tex_rocket2, tex_conqWeaponNPC, gs.tex_rocket2.Width, gs.tex_rocket2.Height, Color.White, GameObjectCounter++);

                            objConqWeaponP1 = new ConquererWeapon(tex_ConqWeaponP1, Color.White, GraphicsDevice.Viewport.Width, GraphicsDevice.Viewport.Height, player.GameObjectsID);

                            objConqWeaponP2 = new ConquererWeapon(tex_conqWeaponNPC, Color.White, GraphicsDevice.Viewport.Width, GraphicsDevice.Viewport.Height, player2.GameObjectsID);

                        }
                        else
                        {

                            // On a client the local player gets the second rocket and the NPC
                            // weapon texture, mirroring what the host assigns to player2.
                            player = new Player(new Vector2(0, 0), gs.tex_rocket2, tex_conqWeaponNPC, gs.tex_rocket2.Width, gs.tex_rocket2.Height, Color.White, GameObjectCounter++);

                            player2 = new Player(new Vector2(0, 0), gs.tex_rocket, tex_ConqWeaponP1, gs.tex_rocket.Width, gs.tex_rocket.Height, Color.White, GameObjectCounter++);

                            // Each weapon is bound to the ID of the player it belongs to. Only its
                            // texture depends on the host/client role, and that texture matches
                            // the one given to the same player.
                            objConqWeaponP1 = new ConquererWeapon(tex_conqWeaponNPC, Color.White, GraphicsDevice.Viewport.Width, GraphicsDevice.Viewport.Height, player.GameObjectsID);

                            objConqWeaponP2 = new ConquererWeapon(tex_ConqWeaponP1, Color.White, GraphicsDevice.Viewport.Width, GraphicsDevice.Viewport.Height, player2.GameObjectsID);

                        }

                        // gs.startPointPlayer is used for the local player and
                        // gs.startPointPlayer2 for the remote one on both machines, so the meaning
                        // of these two points depends on the machine.
                        SetStartPosition(gs.startPointPlayer, player);
                        SetStartPosition(gs.startPointPlayer2, player2);

                        // Only player2 is added here; the local player is added after the round
                        // branches together with the singleplayer player.
                        objects.AddObject(player2);

                        objects.AddObject(objConqWeaponP1);
                        objects.AddObject(objConqWeaponP2);

                    }

                    // Starting a new game discards the objects saved from an earlier session. With
                    // this list empty, the satellite rebuild in the continuation branch finds
                    // nothing until something refills it.
                    gs.NewGameObjects.Clear();
                    // This flag is cleared only on the round-1 path.
                    gs.newGame = false;

                }
                else
                {
                    #region //Fortführung einer angefangenen Runde/(ein neues Level): Letzter Planet von Mitspielern und/oder Satelliten generieren

                    //Spieler-Objekt an gemerkte Stelle positionieren

                    player = gs.playe;
                    // The stored player keeps its other state, such as speed, PowerUpRange and
                    // ConqPlanets. Only the heading is reset, to face up (0, -1) with rotation 0,
                    // before it is placed at the start point.
                    player.direction = new Vector2(0, -1);
                    player.rotation = 0f;
                    // The player was taken from gs.playe, so it keeps its old GameObjectsID. The
                    // IDs handed out in this call for the map's objects can therefore overlap with
                    // it.
                    SetStartPosition(gs.startPointPlayer, player);

                    if (gs.GameMode == GameType.SinglePlayerCampaign)
                    {
                        // The old weapon was dropped with the object list, so a new one is built.
                        // It is bound to the restored player's existing ID.
                        objConqWeaponP1 = new ConquererWeapon(tex_ConqWeaponP1, Color.White, GraphicsDevice.Viewport.Width, GraphicsDevice.Viewport.Height, player.GameObjectsID);
                        objects.AddObject(objConqWeaponP1);

                        // Same order as in round 1: SetNewStartPos runs before the competitor
                        // start points are read.
                        SetNewStartPos();

                        // The competitor is reused from gs rather than rebuilt, keeping its
                        // ConqPlanets and other state. Its direction and rotation are reset the
                        // same way as the player's.
                        compet1 = gs.comp1;
                        compet1.direction = new Vector2(0, -1);
                        compet1.rotation = 0f;
                        SetStartPosition(gs.startPointCompetitor1, compet1);
                        // The competitors have to be re-added because DropAllObjects emptied the
                        // list at the start of this method.
                        objects.AddObject(compet1);

                        compet2 = gs.comp2;
                        compet2.direction = new Vector2(0, -1);
                        compet2.rotation = 0f;
                        SetStartPosition(gs.startPointCompetitor2, compet2);
                        objects.AddObject(compet2);

                        // The mutual links are set again after both competitors have been fetched,
                        // matching the round-1 setup.
                        compet1.otherCompet = compet2;
                        compet2.otherCompet = compet1;

                        // Carries competitor 1's conquests over to the new map's fresh planets.
                        // Saved planets whose positions match none of the new ones (for example
                        // after a map change) are skipped without effect.
                        foreach (Sprite item in compet1.ConqPlanets)
                        {
                            // objects already holds the map's planets, ships, weapons and both
                            // competitors here. Non-planet entries are filtered out by the type
                            // check below.
                            foreach (Sprite item1 in objects.GetObjects())
                            {
                                // The match uses Vector2 equality, which compares X and Y exactly.
                                // It works because both sides come from the same constant
                                // coordinates in the map blocks above.
                                if (item1.typ == Sprite.GameObjectType.Planet && item1.position == item.position)
                                {
                                    // The fresh planet takes over the saved conquered texture, and
                                    // the next line gives it the saved ID in place of the one
                                    // counted in this call.
                                    item1.texConq = item.texConq;
                                    item1.GameObjectsID = item.GameObjectsID;

                                    item1.orbit = item.orbit;
                                    item1.smallOrbit = item.smallOrbit;
                                    item1.smallerOrbit = item.smallerOrbit;
                                    item1.countSatelllite = item.countSatelllite;
                                    // Planets taken back from a competitor are marked as
                                    // competitor-owned. The player's and player2's restore loops
                                    // below don't set ownerType.
                                    item1.ownerType = Sprite.GameObjectType.Competitor;
                                    // MakeRadius is called after the orbit fields are copied, so
                                    // it works from the restored orbits rather than the fresh
                                    // planet's own values.
                                    item1.MakeRadius();
                                    // Stops at the first matching planet. If two planets shared a
                                    // position, only the first in list order would be restored.
                                    break;
                                }
                            }

                        }

                        // Same restoration for competitor 2. If both competitors list a planet at
                        // the same position, this loop runs second and its values overwrite
                        // competitor 1's.
                        foreach (Sprite item in compet2.ConqPlanets)
                        {
                            foreach (Sprite item1 in objects.GetObjects())
                            {
                                if (item1.typ == Sprite.GameObjectType.Planet && item1.position == item.position)
                                {
                                    item1.texConq = item.texConq;
                                    item1.GameObjectsID = item.GameObjectsID;

                                    item1.orbit = item.orbit;
                                    item1.smallOrbit = item.smallOrbit;
                                    item1.smallerOrbit = item.smallerOrbit;
                                    item1.countSatelllite = item.countSatelllite;
                                    item1.ownerType = Sprite.GameObjectType.Competitor;
                                    item1.MakeRadius();
                                    break;
                                }
                            }
                        }

                    }

                    // The multiplayer continuation restores the remote player from gs.playe2 and
                    // rebuilds both weapons. The local player's planets are restored after this
                    // block, together with the singleplayer case.
                    if (gs.GameMode == GameType.MultiPlayer)
                    {
                        //Spieler-Objekt an gemerkte Stelle positionieren
                        player2 = gs.playe2;
                        // Heading reset as for the local player; the rest of player2's state comes
                        // from the earlier round.
                        player2.direction = new Vector2(0, -1);
                        player2.rotation = 0f;
                        SetStartPosition(gs.startPointPlayer2, player2);

                        // Copies the remote player's conquered planets by exact position, the same
                        // way as the competitor loops but without setting ownerType.
                        foreach (Sprite item in player2.ConqPlanets)
                        {
                            foreach (Sprite item1 in objects.GetObjects())
                            {
                                if (item1.typ == Sprite.GameObjectType.Planet && item1.position == item.position)
                                {
                                    item1.texConq = item.texConq;
                                    item1.GameObjectsID = item.GameObjectsID;

                                    item1.orbit = item.orbit;
                                    item1.smallOrbit = item.smallOrbit;
                                    item1.smallerOrbit = item.smallerOrbit;
                                    item1.countSatelllite = item.countSatelllite;
                                    item1.MakeRadius();
                                    break;
                                }
                            }
                        }


                        // player2 is added only after its planets are restored; the local player
                        // is still added later, after the satellites.
                        objects.AddObject(player2);

                        // Weapon textures follow the same host/client rule as in round 1, so each
                        // ship keeps its colour pairing across rounds.
                        if (gs.netGame.session.IsHost)
                        {
                            objConqWeaponP1 = new ConquererWeapon(tex_ConqWeaponP1, Color.White, GraphicsDevice.Viewport.Width, GraphicsDevice.Viewport.Height, player.GameObjectsID);

                            objConqWeaponP2 = new ConquererWeapon(tex_conqWeaponNPC, Color.White, GraphicsDevice.Viewport.Width, GraphicsDevice.Viewport.Height, player2.GameObjectsID);
                        }
                        else
                        {
                            objConqWeaponP1 = new ConquererWeapon(tex_conqWeaponNPC, Color.White, GraphicsDevice.Viewport.Width, GraphicsDevice.Viewport.Height, player.GameObjectsID);

                            objConqWeaponP2 = new ConquererWeapon(tex_ConqWeaponP1, Color.White, GraphicsDevice.Viewport.Width, GraphicsDevice.Viewport.Height, player2.GameObjectsID);
                        }

                        objects.AddObject(objConqWeaponP1);
                        objects.AddObject(objConqWeaponP2);


                    }

                    //Planeten, die dem Spieler gehören, in gemerktem Zustand generieren

                    foreach (Sprite item in player.ConqPlanets)
                    {
                        // Runs in every mode. Because it comes after the competitor and player2
                        // loops, the local player's values win at any position that appears in
                        // both lists.
                        foreach (Sprite item1 in objects.GetObjects())
                        {
                            // Exact Vector2 match again, so a conquered planet whose position no
                            // longer exists on the current map is skipped.
                            if (item1.typ == Sprite.GameObjectType.Planet && item1.position == item.position)
                            {
                                item1.texConq = item.texConq;
                                item1.GameObjectsID = item.GameObjectsID;

                                item1.orbit = item.orbit;
                                item1.smallOrbit = item.smallOrbit;
                                item1.smallerOrbit = item.smallerOrbit;
                                item1.countSatelllite = item.countSatelllite;
                                item1.MakeRadius();
                                // The first match ends the inner scan; the loop then moves on to
                                // the next saved planet.
                                break;
                            }
                        }

                    }



                    //DefenseSatellites wie im Vorgängerlevel generieren

                    foreach (Sprite item in gs.NewGameObjects)
                    {
                        // gs.NewGameObjects was cleared in round 1, so this rebuild only finds
                        // satellites that were saved there after that.
                        if (item.typ == Sprite.GameObjectType.DefenseSatellite)
                        {

                            // A new satellite is built from the saved one's size, texture, planet
                            // reference and level. It takes the current gs.UpgradeCounter, not a
                            // value stored on the saved satellite.
                            DefenseSatellite satellite = new DefenseSatellite(item.height, item.width, item.texture, Color.White, item.planet, item.lvl, gs.UpgradeCounter);

                            // startRot has to be copied before SetStartPos, which is called next
                            // and works from it.
                            satellite.startRot = item.startRot;
                            // Called after startRot is copied and before the satellite is added to
                            // objects.
                            satellite.SetStartPos();
                            objects.AddObject(satellite);

                        }

                    }

                    #endregion
                }

                #region //Schub wird unahängig vom Spielmodus definiert

                //Player kommt auf jeden Fall in die Obejctliste
                objects.AddObject(player);


                //Definition der benötigten Werte zum Zeichnen der Schubdüse.
                antriebPos = new Vector2(player.drawPos.X - tex_antrieb.Width / 2, player.drawPos.Y);
                // The origin is the centre of the thrust texture, computed with integer division:
                // a width of 31 gives 15, not 15.5.
                antriebsOr.X = tex_antrieb.Width / 2;
                antriebsOr.Y = tex_antrieb.Height / 2;

                // These counters and the two flags below are reset together each round; they are
                // not touched anywhere else in this method.
                ready = 0;
                go = 0;

                blnGo = false;
                blnReady = false;

                #endregion

                #region //Ladevorgang der Mini-Map
                // MakeMiniMap runs after gs.MiniMapPlanetPos has been filled and objects holds the
                // full round, including the player.
                MakeMiniMap();
                #endregion

                #region //Bonus: Geschwindigkeit, Reichweite und Energy Booster
                // The comparison needs speed to be exactly 6.5. 6.5 is exactly representable in
                // binary floating point, so it holds when speed was set to it or reached it
                // through exact steps such as 0.5.
                if (player.speed == 6.5)
                {
                    // Set only when the speed matches; a player below 6.5 keeps whatever value
                    // this flag already had.
                    player.noMoreSpeedUp = true;
                }
                // Compares the stored player's PowerUpRange with the same DestroyFinish value used
                // for three singleplayer planets on Chesa. When they are equal, noMorePowerUP is
                // set; otherwise the flag keeps its previous value.
                if (player.PowerUpRange == DestroyFinish)
                {
                    player.noMorePowerUP = true;
                }
                #endregion

            }


        }
    }
}
