/*
 * Rebuilds the list of planets for the mini map from a fixed table of positions and textures, with
 * one table for each known map name. The only method reads gs.ChosenMap, empties
 * gs.MiniMapPlanetPos and refills it, so the list lives in gs and is shared beyond this class.
 * Each planet created takes a fresh id from GameObjectCounter, which keeps counting across calls.
 * The textures, tex_orbit and map must already hold their values before the method runs, because
 * each planet is built from them.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using RenbeRen;

namespace VelvoTix
{
    public partial class ActionPart : DrawableGameComponent
    {
        /// <summary>
        /// Replaces the contents of gs.MiniMapPlanetPos with the planet layout of the chosen map
        /// and returns nothing. Calling it twice gives the same layout but new ids, because
        /// GameObjectCounter is never reset here. For "Zeron" the first call uses five ids and a
        /// second call uses the next five.
        /// </summary>
        void SetMiniMapToDefault()
        {
            // With no chosen map the method does nothing at all, so any planets already in the
            // list stay there and are not cleared.
            if (gs.ChosenMap != null)
            {
                // Clearing first makes every call a full rebuild; without it a second call would
                // append a duplicate set of planets. If the name matches none of the checks below,
                // the list is left empty.
                gs.MiniMapPlanetPos.Clear();
                // Names are compared with exact, case-sensitive string equality, so "zeron"
                // matches nothing. The checks are separate ifs, not else-if, but the names all
                // differ, so at most one block adds planets.
                if (gs.ChosenMap.name == "Zeron")
                {
                    // Width and Height come from the same texture that is passed as the image, so
                    // each planet's size follows its texture; a texture still null at this point
                    // would throw. The postfix increment gives this planet the counter's current
                    // value and leaves the next value for the following planet, so ids rise in
                    // list order.
                    gs.MiniMapPlanetPos.Add(new Planet(new Vector2(600f, 600f), tex_gasgigantL.Width, tex_gasgigantL.Height, tex_gasgigantL, tex_orbit, 140, Color.White, 1000, map, 30, GameObjectCounter++));
                    gs.MiniMapPlanetPos.Add(new Planet(new Vector2(3300f, 300f), tex_aridM.Width, tex_aridM.Height, tex_aridM, tex_orbit, 130, Color.White, 1000, map, 20, GameObjectCounter++));
                    gs.MiniMapPlanetPos.Add(new Planet(new Vector2(1400f, 1500f), tex_dryeM.Width, tex_dryeM.Height, tex_dryeM, tex_orbit, 120, Color.White, 800, map, 20, GameObjectCounter++));
                    gs.MiniMapPlanetPos.Add(new Planet(new Vector2(2500f, 1200f), tex_waterlessS.Width, tex_waterlessS.Height, tex_waterlessS, tex_orbit, 130, Color.White, 1600, map, 10, GameObjectCounter++));
                    gs.MiniMapPlanetPos.Add(new Planet(new Vector2(2200f, 3300f), tex_nuEarth.Width, tex_nuEarth.Height, tex_nuEarth, tex_orbit, 100, Color.White, 2000, map, 20, GameObjectCounter++));
                }
                // Dekol has nine planets: the first sits at the centre of the other eight. As a
                // check, the ring's x values 1058 and 2791 average to 1924.5 and its y values 1159
                // and 2891 average to 2025, which matches the first planet at (1925, 2025).
                if (gs.ChosenMap.name == "Dekol")
                {
                    // The central planet uses 10 as its second-to-last argument, and the eight
                    // around it use 5. All nine share 90 as the value after tex_orbit.
                    gs.MiniMapPlanetPos.Add(new Planet(new Vector2(1925f, 2025f), tex_nuEarth.Width, tex_nuEarth.Height, tex_nuEarth, tex_orbit, 90, Color.White, 2000, map, 10, GameObjectCounter++));
                    // The eight ring positions are listed in order around the centre. The list
                    // starts at the left, moves over the top and comes back along the bottom, so
                    // planets next to each other in the list are also next to each other on the
                    // ring.
                    gs.MiniMapPlanetPos.Add(new Planet(new Vector2(1058f, 1692f), tex_aridS.Width, tex_aridS.Height, tex_aridS, tex_orbit, 90, Color.White, 1000, map, 5, GameObjectCounter++));
                    gs.MiniMapPlanetPos.Add(new Planet(new Vector2(1591f, 1159f), tex_caldoniaS.Width, tex_caldoniaS.Height, tex_caldoniaS, tex_orbit, 90, Color.White, 1600, map, 5, GameObjectCounter++));
                    gs.MiniMapPlanetPos.Add(new Planet(new Vector2(2258f, 1159f), tex_waterless2S.Width, tex_waterless2S.Height, tex_waterless2S, tex_orbit, 90, Color.White, 1600, map, 5, GameObjectCounter++));
                    gs.MiniMapPlanetPos.Add(new Planet(new Vector2(2791f, 1692f), tex_pyroboraS.Width, tex_pyroboraS.Height, tex_pyroboraS, tex_orbit, 90, Color.White, 1000, map, 5, GameObjectCounter++));
                    gs.MiniMapPlanetPos.Add(new Planet(new Vector2(2791f, 2358f), tex_pyrobora2S.Width, tex_pyrobora2S.Height, tex_pyrobora2S, tex_orbit, 90, Color.White, 1000, map, 5, GameObjectCounter++));
                    gs.MiniMapPlanetPos.Add(new Planet(new Vector2(2258f, 2891f), tex_waterlessS.Width, tex_waterlessS.Height, tex_waterlessS, tex_orbit, 90, Color.White, 2000, map, 5, GameObjectCounter++));
                    gs.MiniMapPlanetPos.Add(new Planet(new Vector2(1591f, 2891f), tex_iceplanetS.Width, tex_iceplanetS.Height, tex_iceplanetS, tex_orbit, 90, Color.White, 800, map, 5, GameObjectCounter++));
                    gs.MiniMapPlanetPos.Add(new Planet(new Vector2(1058f, 2358f), tex_pyrobora3S.Width, tex_pyrobora3S.Height, tex_pyrobora3S, tex_orbit, 90, Color.White, 800, map, 5, GameObjectCounter++));
                }
                // Koragi has six planets. The first, at (1500, 1500), has the XL gas giant texture
                // and the largest values in this set, 150 after tex_orbit and 30 as the
                // second-to-last argument.
                if (gs.ChosenMap.name == "Koragi")
                {
                    gs.MiniMapPlanetPos.Add(new Planet(new Vector2(1500f, 1500f), tex_gasgigantXL.Width, tex_gasgigantXL.Height, tex_gasgigantXL, tex_orbit, 150, Color.White, 1000, map, 30, GameObjectCounter++));
                    gs.MiniMapPlanetPos.Add(new Planet(new Vector2(500f, 1200f), tex_iceplanetM.Width, tex_iceplanetM.Height, tex_iceplanetM, tex_orbit, 130, Color.White, 1000, map, 15, GameObjectCounter++));
                    gs.MiniMapPlanetPos.Add(new Planet(new Vector2(3000f, 300f), tex_caldoniaL.Width, tex_caldoniaL.Height, tex_caldoniaL, tex_orbit, 110, Color.White, 800, map, 20, GameObjectCounter++));
                    gs.MiniMapPlanetPos.Add(new Planet(new Vector2(3300f, 2800f), tex_harmless.Width, tex_harmless.Height, tex_harmless, tex_orbit, 130, Color.White, 1600, map, 15, GameObjectCounter++));
                    gs.MiniMapPlanetPos.Add(new Planet(new Vector2(1500f, 3400f), tex_deadworldS.Width, tex_deadworldS.Height, tex_deadworldS, tex_orbit, 100, Color.White, 2000, map, 10, GameObjectCounter++));
                    gs.MiniMapPlanetPos.Add(new Planet(new Vector2(2900f, 1300f), tex_coldworldS.Width, tex_coldworldS.Height, tex_coldworldS, tex_orbit, 100, Color.White, 2000, map, 10, GameObjectCounter++));
                }
                // Qualik's six planets lie between 1100 and 2700 on x and between 1100 and 2400 on
                // y. No other layout in this method is packed this closely.
                if (gs.ChosenMap.name == "Qualik")
                {
                    gs.MiniMapPlanetPos.Add(new Planet(new Vector2(2100f, 2400f), tex_dryeM.Width, tex_dryeM.Height, tex_dryeM, tex_orbit, 100, Color.White, 1000, map, 20, GameObjectCounter++));
                    gs.MiniMapPlanetPos.Add(new Planet(new Vector2(1100f, 2000f), tex_highwindsL.Width, tex_highwindsL.Height, tex_highwindsL, tex_orbit, 90, Color.White, 1000, map, 30, GameObjectCounter++));
                    gs.MiniMapPlanetPos.Add(new Planet(new Vector2(1600f, 1300f), tex_pyroboraS.Width, tex_pyroboraS.Height, tex_pyroboraS, tex_orbit, 90, Color.White, 800, map, 10, GameObjectCounter++));
                    gs.MiniMapPlanetPos.Add(new Planet(new Vector2(2000f, 1800f), tex_nuEarth.Width, tex_nuEarth.Height, tex_nuEarth, tex_orbit, 90, Color.White, 1600, map, 10, GameObjectCounter++));
                    gs.MiniMapPlanetPos.Add(new Planet(new Vector2(2700f, 2100f), tex_deadworldS.Width, tex_deadworldS.Height, tex_deadworldS, tex_orbit, 100, Color.White, 2000, map, 10, GameObjectCounter++));
                    gs.MiniMapPlanetPos.Add(new Planet(new Vector2(2300f, 1100f), tex_iceplanetM.Width, tex_iceplanetM.Height, tex_iceplanetM, tex_orbit, 100, Color.White, 2000, map, 20, GameObjectCounter++));
                }
                // Chesa has five planets. Four sit near the corners of the area, one in each:
                // (1000, 600), (3500, 300), (700, 3200) and (3200, 3300). The fifth is at (1900,
                // 1800), near the middle.
                if (gs.ChosenMap.name == "Chesa")
                {
                    gs.MiniMapPlanetPos.Add(new Planet(new Vector2(3500f, 300f), tex_pyrobora2S.Width, tex_pyrobora2S.Height, tex_pyrobora2S, tex_orbit, 90, Color.White, 1000, map, 10, GameObjectCounter++));
                    gs.MiniMapPlanetPos.Add(new Planet(new Vector2(700f, 3200f), tex_caldoniaM.Width, tex_caldoniaM.Height, tex_caldoniaM, tex_orbit, 90, Color.White, 1000, map, 25, GameObjectCounter++));
                    gs.MiniMapPlanetPos.Add(new Planet(new Vector2(1900f, 1800f), tex_deadworldM.Width, tex_deadworldM.Height, tex_deadworldM, tex_orbit, 90, Color.White, 800, map, 35, GameObjectCounter++));
                    gs.MiniMapPlanetPos.Add(new Planet(new Vector2(3200f, 3300f), tex_coldworld2S.Width, tex_coldworld2S.Height, tex_coldworld2S, tex_orbit, 90, Color.White, 1600, map, 15, GameObjectCounter++));
                    gs.MiniMapPlanetPos.Add(new Planet(new Vector2(1000f, 600f), tex_iceplanetS.Width, tex_iceplanetS.Height, tex_iceplanetS, tex_orbit, 90, Color.White, 2000, map, 15, GameObjectCounter++));
                }
                // Melen has seven planets, the most in any layout except Dekol's nine. Two
                // textures, tex_aridS and tex_harmless, are also used by other maps, so texture
                // fields are shared between layouts rather than owned by one.
                if (gs.ChosenMap.name == "Melen")
                {
                    gs.MiniMapPlanetPos.Add(new Planet(new Vector2(2200f, 1600f), tex_drye2M.Width, tex_drye2M.Height, tex_drye2M, tex_orbit, 150, Color.White, 1000, map, 20, GameObjectCounter++));
                    gs.MiniMapPlanetPos.Add(new Planet(new Vector2(1200f, 2800f), tex_aridS.Width, tex_aridS.Height, tex_aridS, tex_orbit, 130, Color.White, 1000, map, 10, GameObjectCounter++));
                    gs.MiniMapPlanetPos.Add(new Planet(new Vector2(1300f, 1500f), tex_globalwarm.Width, tex_globalwarm.Height, tex_globalwarm, tex_orbit, 110, Color.White, 800, map, 20, GameObjectCounter++));
                    gs.MiniMapPlanetPos.Add(new Planet(new Vector2(2800f, 2300f), tex_pyrobora3S.Width, tex_pyrobora3S.Height, tex_pyrobora3S, tex_orbit, 130, Color.White, 1600, map, 10, GameObjectCounter++));
                    gs.MiniMapPlanetPos.Add(new Planet(new Vector2(2400f, 2800f), tex_deadworld2S.Width, tex_deadworld2S.Height, tex_deadworld2S, tex_orbit, 110, Color.White, 2000, map, 10, GameObjectCounter++));
                    gs.MiniMapPlanetPos.Add(new Planet(new Vector2(1800f, 1000f), tex_waterless2S.Width, tex_waterless2S.Height, tex_waterless2S, tex_orbit, 120, Color.White, 2000, map, 10, GameObjectCounter++));
                    gs.MiniMapPlanetPos.Add(new Planet(new Vector2(1700f, 3000f), tex_harmless.Width, tex_harmless.Height, tex_harmless, tex_orbit, 100, Color.White, 2000, map, 20, GameObjectCounter++));
                }
                // Kopro has six planets. Its first, with the highwindsXXL texture, uses 40 as the
                // second-to-last argument. Only Bromo's XXL gas giant matches that value.
                if (gs.ChosenMap.name == "Kopro")
                {
                    gs.MiniMapPlanetPos.Add(new Planet(new Vector2(1500f, 1200f), tex_highwindsXXL.Width, tex_highwindsXXL.Height, tex_highwindsXXL, tex_orbit, 150, Color.White, 1000, map, 40, GameObjectCounter++));
                    gs.MiniMapPlanetPos.Add(new Planet(new Vector2(500f, 2500f), tex_gasgigantL.Width, tex_gasgigantL.Height, tex_gasgigantL, tex_orbit, 130, Color.White, 1000, map, 20, GameObjectCounter++));
                    gs.MiniMapPlanetPos.Add(new Planet(new Vector2(3300f, 3200f), tex_globalwarm.Width, tex_globalwarm.Height, tex_globalwarm, tex_orbit, 110, Color.White, 800, map, 15, GameObjectCounter++));
                    gs.MiniMapPlanetPos.Add(new Planet(new Vector2(1600f, 500f), tex_coldworldS.Width, tex_coldworldS.Height, tex_coldworldS, tex_orbit, 130, Color.White, 1600, map, 5, GameObjectCounter++));
                    gs.MiniMapPlanetPos.Add(new Planet(new Vector2(3200f, 1500f), tex_aridM.Width, tex_aridM.Height, tex_aridM, tex_orbit, 100, Color.White, 2000, map, 15, GameObjectCounter++));
                    gs.MiniMapPlanetPos.Add(new Planet(new Vector2(1500f, 3300f), tex_waterlessS.Width, tex_waterlessS.Height, tex_waterlessS, tex_orbit, 100, Color.White, 2000, map, 5, GameObjectCounter++));
                }
                // Bromo is the smallest layout, with four planets. Three of them use gas giant
                // textures in sizes XXL, XL and L, so it advances GameObjectCounter by four.
                if (gs.ChosenMap.name == "Bromo")
                {
                    gs.MiniMapPlanetPos.Add(new Planet(new Vector2(1300f, 800f), tex_highwinds2L.Width, tex_highwinds2L.Height, tex_highwinds2L, tex_orbit, 150, Color.White, 1000, map, 15, GameObjectCounter++));
                    gs.MiniMapPlanetPos.Add(new Planet(new Vector2(700f, 2000f), tex_gasgigantXXL.Width, tex_gasgigantXXL.Height, tex_gasgigantXXL, tex_orbit, 130, Color.White, 1000, map, 40, GameObjectCounter++));
                    gs.MiniMapPlanetPos.Add(new Planet(new Vector2(2200f, 1500f), tex_gasgigantXL.Width, tex_gasgigantXL.Height, tex_gasgigantXL, tex_orbit, 110, Color.White, 800, map, 30, GameObjectCounter++));
                    // After the last block, GameObjectCounter has moved on by the number of
                    // planets added. That is between four (Bromo) and nine (Dekol), or none when
                    // no name matched.
                    gs.MiniMapPlanetPos.Add(new Planet(new Vector2(3000f, 700f), tex_gasgigantL.Width, tex_gasgigantL.Height, tex_gasgigantL, tex_orbit, 130, Color.White, 1600, map, 15, GameObjectCounter++));
                }
            }
        }
    }
}
