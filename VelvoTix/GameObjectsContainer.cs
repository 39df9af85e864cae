/*
 * Keeps a list of Sprite objects that callers can add to, remove from one at a time, or clear all
 * at once.
 */
using System.Collections.Generic;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace VelvoTix
{
    public class GameObjectsContainer
    {
        List<Sprite> GameObjects = new List<Sprite>();

        public void AddObject(Sprite spr)
        {
            GameObjects.Add(spr);
        }
        public void DropObject(Sprite spr)
        {
            GameObjects.Remove(spr);
        }
        public void DropAllObjects()
        {
            GameObjects.Clear();
        }
        /// <summary>
        /// Returns the live list rather than a copy, so any change the caller makes also changes
        /// the container.
        /// </summary>
        public List<Sprite> GetObjects()
        {
            return GameObjects;
        }
    }
}
