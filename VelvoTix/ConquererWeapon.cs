/*
 * Records a path of points as a weapon trail and detects when that path closes on itself. AddTrace
 * appends world positions to trace. Update checks whether the newest point has come back near an
 * earlier one, marks the loop between StartNode and EndNode, and drops the whole trace once it
 * passes 300 points. A separate drawtrace list holds screen positions; ConfigureDrawTrace shifts
 * them all by an offset and Draw renders the texture at each.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using System.Collections.Generic;

namespace VelvoTix
{
    class ConquererWeapon : Sprite
    {
        Vector2 aktPos;
        /// <summary>
        /// Count of trace right after the latest AddTrace; CheckCompleteCircle scans up to it and
        /// stores it as EndNode.
        /// </summary>
        int aktPosBookmark;

        public List<Vector2> trace { get; set; }
        public List<Vector2> drawtrace { get; set; }
        public bool IsCircleComplete { get; set; }
        public int StartNode { get; set; }
        public int EndNode { get; set; }
        int displayWidth;
        int displayHeight;

        public ConquererWeapon(Texture2D tex, Color col, int disWidth, int disHeight,
            int gameObjectCounter)
        {
            texture = tex;
            trace = new List<Vector2>();
            drawtrace = new List<Vector2>();
            tint = col;
            IsCircleComplete = false;
            typ = GameObjectType.ConqWeapon;
            GameObjectsID = gameObjectCounter;
            StartNode = 0;
            EndNode = 0;
            displayHeight = disHeight;
            displayWidth = disWidth;
        }

        ~ConquererWeapon()
        {
        }

        public void AddTrace(Vector2 pos, Vector2 diff)
        {
            trace.Add(pos);
            // Each screen point starts at the display center; later ConfigureDrawTrace calls move
            // the existing points by their offsets, so older points drift away from the center.
            drawtrace.Add(new Vector2(displayWidth / 2, displayHeight / 2));
            aktPos = pos;
            aktPosBookmark = trace.Count;
        }

        public void AddTrace(Vector2 pos)
        {
            trace.Add(pos);
            aktPos = pos;
            aktPosBookmark = trace.Count;
        }

        public List<Vector2> GetTrace()
        {
            return trace;
        }

        public void ClearTrace()
        {
            trace.Clear();
            drawtrace.Clear();
            StartNode = 0;
            EndNode = 0;
            aktPosBookmark = 0;
        }

        public void ConfigureDrawTrace(Vector2 diff)
        {
            Vector2 newTrack;
            newTrack = new Vector2();
            List<Vector2> cpTrace = new List<Vector2>();

            // Builds a new list with every point moved by minus diff and replaces drawtrace with
            // it.
            foreach (Vector2 x in drawtrace)
            {
                newTrack.X = x.X - diff.X;
                newTrack.Y = x.Y - diff.Y;

                cpTrace.Add(newTrack);
            }

            drawtrace.Clear();
            drawtrace = cpTrace;
        }

        private void CheckCompleteCircle()
        {
            double xA = 0;
            double xB = 0;
            double yA = 0;
            double yB = 0;

            xA = Math.Round(aktPos.X, 0);
            yA = Math.Round(aktPos.Y, 0);

            // The newest 20 points are skipped so the point just added cannot match its own
            // neighbours; with fewer than 21 points nothing is checked. Example: with 50 points,
            // indices 0 to 29 are scanned.
            for (int i = 0; i < aktPosBookmark - 20; i++)
            {
                xB = Math.Round(trace[i].X, 0);
                yB = Math.Round(trace[i].Y, 0);
                // Rounded coordinates must lie within 30 on both axes, a square box rather than a
                // circle, and the first, oldest match wins.
                if (xA >= xB - 30 && xA <= xB + 30
                    && yA >= yB - 30 && yA <= yB + 30)
                {
                    // Only ever set true here; ClearTrace does not reset it.
                    IsCircleComplete = true;
                    StartNode = i;
                    EndNode = aktPosBookmark;
                    break;
                }
            }
        }

        public override void Update(GameTime gt)
        {
            CheckCompleteCircle();
            // Long traces are dropped entirely, so a loop has to close within about 300 points.
            // ClearTrace also forgets the loop just found in it (StartNode, EndNode), which
            // CheckConquests would otherwise look up in the emptied trace.
            if (trace.Count > 300)
            {
                ClearTrace();
            }
            base.Update(gt);
        }

        public override void Draw(SpriteBatch sb, GameTime gt)
        {
            // Each point gets the texture unscaled, with a top-left origin and layer depth 1.
            foreach (Vector2 x in drawtrace)
            {
                sb.Draw(texture, x, null, tint, 0f, new Vector2(0, 0),
                    1f, SpriteEffects.None, 1f);
            }
        }
    }
}
