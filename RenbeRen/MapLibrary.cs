/*
 * Holds a map's name, four float bounds and a stage value, and rebuilds one from a compiled
 * content asset by reading its fields in a fixed order.
 */
using System;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

namespace RenbeRen
{
    public class Map
    {
        public String name;
        public float xl;
        public float xr;
        public float yu;
        public float yo;
        public float stage;
    }

    //Maps marked 'Content' will use this particular reader to import the maps
    public class MapContentReader : ContentTypeReader<Map>
    {
        protected override Map Read(ContentReader input, Map existingInstance)
        {
            // A fresh Map is always built; existingInstance is ignored.
            Map map = new Map();
            map.name = input.ReadString();
            map.xl = input.ReadSingle();
            map.xr = input.ReadSingle();
            map.yu = input.ReadSingle();
            map.yo = input.ReadSingle();
            // Stage is read as a 16-bit integer and widened to float, so the writer must emit an
            // Int16 last.
            map.stage = input.ReadInt16();
            return map;
        }
    }
}
