using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace VelvoTix
{
    public class Map
    {
        public Rectangle MapSize;
        public String name;
        public float xl;
        public float xr;
        public float yu;
        public float yo;

        public Map()
        {
        }

        /// <summary>
        /// Width takes xr and Height takes yu, so the rectangle spans from the origin to those
        /// edges.
        /// </summary>
        public void CreateRectangle()
        {
            MapSize = new Rectangle();
            MapSize.X = 0;          
            MapSize.Y = 0;          
            MapSize.Width = (int)xr;    
            MapSize.Height = (int)yu; 
        }
    }
}
