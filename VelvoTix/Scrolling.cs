/*
 * Tiles a background from eight equally sized textures laid out as two rows of four, and scrolls
 * it by moving each tile that leaves the covered area to the opposite end. Update shifts every
 * tile position by the given offsets, then works out the horizontal bounds of the first row. It
 * also picks "joker" positions where a duplicate tile or a duplicate row is needed to close the
 * gap left at an edge. Draw reads the positions, bookmarks and joker row stored by the latest
 * Update. All size arithmetic uses the width and height of the first texture of the first row.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace VelvoTix
{
    public class Scrolling
    {
        #region Attributes
        /// <summary>
        /// Vec1 to Vec4 hold the starting top-left corners of the first row, and Vec5 to Vec8 those
        /// of the second row one texture height lower; they are used only to fill the position
        /// lists in the constructor and SetDefault.
        /// </summary>
        private Vector2 Vec1;
        private Vector2 Vec2;
        private Vector2 Vec3;
        private Vector2 Vec4;
        private Vector2 Vec5;
        private Vector2 Vec6;
        private Vector2 Vec7;
        private Vector2 Vec8;
        /// <summary>
        /// Top-left corner where each row's extra tile is drawn, at the edge opposite a tile that
        /// has slid past the left or right limit; GetVecJokerX sets them.
        /// </summary>
        private Vector2 VecJokerR1;
        private Vector2 VecJokerR2;
        /// <summary>
        /// Index into TexturesR1 or TexturesR2 of the tile that is copied at the joker position; -1
        /// means Draw draws no copy for that row.
        /// </summary>
        private int VecJokerR1Bookmark;
        private int VecJokerR2Bookmark;
        /// <summary>
        /// Top-left positions of each row's four tiles, matched by index with TexturesR1 and
        /// TexturesR2; when a row moves, Update swaps in a new list rather than editing the old
        /// one.
        /// </summary>
        public List<Vector2> VecArrR1 = new List<Vector2>(3);
        public List<Vector2> VecArrR2 = new List<Vector2>(3);
        /// <summary>
        /// Positions of a full duplicate row, filled by GetVecJokerY, that covers the vertical gap
        /// left when one row has moved past the top or bottom limit.
        /// </summary>
        public List<Vector2> VecArrJokerY = new List<Vector2>(3);
        public List<Texture2D> TexturesR1 = new List<Texture2D>(3);
        public List<Texture2D> TexturesR2 = new List<Texture2D>(3);
        /// <summary>
        /// Rightmost and leftmost X among the first row's tiles; the end of Update recomputes them,
        /// and wrapping and joker placement read them.
        /// </summary>
        private float MaxX;
        private float MinX;
        private float MaxY;
        private float MinY;
        /// <summary>
        /// Names the row, "R1" or "R2", whose copy is held in VecArrJokerY, or holds an empty
        /// string when neither row needs a copy.
        /// </summary>
        private string VecJokerYWhichRow;
        #endregion

        /// <summary>
        /// The list must hold at least eight textures: indices 0 to 3 form the first row and 4 to 7
        /// the second. Every tile sits on a grid of the first texture's size, so with a 200 by 100
        /// texture the first row starts at X 0, 200, 400 and 600 with Y 0, and the second row uses
        /// the same X values with Y 100.
        /// </summary>
        public Scrolling(List<Texture2D> textur)
        {
            #region Set Up Initial Vectors for X-Scrolling
            Vec1.X = 0;
            Vec1.Y = 0;

            Vec2.X = textur[0].Width;
            Vec2.Y = 0;

            Vec3.X = textur[0].Width * 2;
            Vec3.Y = 0;

            Vec4.X = textur[0].Width * 3;
            Vec4.Y = 0;

            MinX = Vec1.X;
            MaxX = Vec1.X;
            MinY = Vec1.Y;

            VecArrR1.Add(Vec1);
            VecArrR1.Add(Vec2);
            VecArrR1.Add(Vec3);
            VecArrR1.Add(Vec4);
            #endregion
            #region Set Up Initial Vectors for Y-Scrolling
            Vec5.X = 0;
            Vec5.Y = textur[0].Height;

            Vec6.X = textur[0].Width;
            Vec6.Y = textur[0].Height;

            Vec7.X = textur[0].Width * 2;
            Vec7.Y = textur[0].Height;

            Vec8.X = textur[0].Width * 3;
            Vec8.Y = textur[0].Height;

            MaxY = Vec5.Y;

            VecArrR2.Add(Vec5);
            VecArrR2.Add(Vec6);
            VecArrR2.Add(Vec7);
            VecArrR2.Add(Vec8);
            #endregion

            // A negative bookmark stops Draw from drawing a joker tile for the first row before
            // any Update has chosen one.
            VecJokerR1Bookmark = -1;

            #region Textur Initial Set One
            // Textures are stored in the same order as the positions, since Draw pairs
            // TexturesR1[i] with VecArrR1[i] and TexturesR2[i] with VecArrR2[i].
            TexturesR1.Add(textur[0]);
            TexturesR1.Add(textur[1]);
            TexturesR1.Add(textur[2]);
            TexturesR1.Add(textur[3]);
            TexturesR2.Add(textur[4]);
            TexturesR2.Add(textur[5]);
            TexturesR2.Add(textur[6]);
            TexturesR2.Add(textur[7]);
            #endregion

        }

        #region  Methode SetDefault
        /// <summary>
        /// Puts both rows back at their starting positions. TexturesR1 must already be filled,
        /// which the constructor ensures.
        /// </summary>
        public void SetDefault()
        {
            // Clearing before refilling drops every position and duplicate row left by earlier
            // scrolling.
            VecArrJokerY.Clear();
            VecArrR1.Clear();
            VecArrR2.Clear();

            #region  Set Up Initial Vectors for X-Scrolling

            Vec1.X = 0;
            Vec1.Y = 0;

            // Sizes come from TexturesR1[0], which is the constructor's textur[0], so this grid
            // matches the one the constructor built.
            Vec2.X = TexturesR1[0].Width;
            Vec2.Y = 0;

            Vec3.X = TexturesR1[0].Width * 2;
            Vec3.Y = 0;

            Vec4.X = TexturesR1[0].Width * 3;
            Vec4.Y = 0;

            MinX = Vec1.X;
            MaxX = Vec1.X;
            MinY = Vec1.Y;

            VecArrR1.Add(Vec1);
            VecArrR1.Add(Vec2);
            VecArrR1.Add(Vec3);
            VecArrR1.Add(Vec4);
            #endregion
            #region Set Up Initial Vectors for Y-Scrolling
            Vec5.X = 0;
            Vec5.Y = TexturesR1[0].Height;

            Vec6.X = TexturesR1[0].Width;
            Vec6.Y = TexturesR1[0].Height;

            Vec7.X = TexturesR1[0].Width * 2;
            Vec7.Y = TexturesR1[0].Height;

            Vec8.X = TexturesR1[0].Width * 3;
            Vec8.Y = TexturesR1[0].Height;

            MaxY = Vec5.Y;

            VecArrR2.Add(Vec5);
            VecArrR2.Add(Vec6);
            VecArrR2.Add(Vec7);
            VecArrR2.Add(Vec8);

            VecJokerR1Bookmark = -1;

            #endregion
        }
        #endregion

        #region Methode Update
        /// <summary>
        /// MoveX and MoveY are pixel offsets added to every tile this frame, and a zero offset
        /// skips that axis. The bounds and both horizontal joker positions are rebuilt afterwards
        /// even when nothing moved.
        /// </summary>
        public void Update(GameTime gameTime, float MoveX, float MoveY)
        {
            #region Scroll coords for X-movement
            if (MoveX != 0)
            {
                // The first row passes false, so it wraps using the MaxX and MinX left by the
                // previous Update. The second row moves by the same step over the same X values
                // and records the new bound when one of its tiles wraps.
                VecArrR1 = MoveBackTexturesOnX(MoveX, VecArrR1, false);
                VecArrR2 = MoveBackTexturesOnX(MoveX, VecArrR2, true);
            }
            #endregion
            #region Scroll coords for Y-movement
            if (MoveY != 0)
            {
                // The vertical step runs after the horizontal one, and GetVecJokerY reads both
                // moved rows, so the duplicate row uses this frame's positions.
                VecArrR1 = MoveBackTexturesOnY(MoveY, VecArrR1, VecArrR2[0].Y);
                VecArrR2 = MoveBackTexturesOnY(MoveY, VecArrR2, VecArrR1[0].Y);
                GetVecJokerY();
            }

            #endregion

            // The seeds are the second and third column positions, so the loop keeps whichever
            // tile lies beyond them. Example with width 200 after a move of -250: the first row
            // holds 550, -50, 150 and 350, which gives MaxX 550 and MinX -50.
            MaxX = TexturesR1[0].Width * 2;
            MinX = TexturesR1[0].Width;
            foreach (Vector2 v in VecArrR1)
            {
                if (MaxX <= v.X)
                {
                    MaxX = v.X;
                }
                if (MinX >= v.X)
                {
                    MinX = v.X;
                }
            }
            // Both bookmarks are reset before the search, so a row with no tile past either limit
            // keeps -1 and Draw skips its joker.
            VecJokerR1Bookmark = -1;
            VecJokerR2Bookmark = -1;

            VecJokerR1 = GetVecJokerX(VecArrR1, ref VecJokerR1Bookmark);
            VecJokerR2 = GetVecJokerX(VecArrR2, ref VecJokerR2Bookmark);
        }
        #endregion

        #region Methode GetVecJokerY
        /// <summary>
        /// The first row is checked before the second, so each call builds at most one duplicate
        /// row. A row whose Y is at or below 0 has left a gap below the other row, so its copy goes
        /// one texture height under that row. A row at or past one texture height leaves a gap
        /// above, so its copy goes one height above the other row. Example with height 100: with
        /// the first row at -30 and the second at 70, the first row is copied at Y 170.
        /// </summary>
        private void GetVecJokerY()
        {
            VecArrJokerY.Clear();
            // An empty string is left when neither row has passed a limit, and Draw then draws no
            // duplicate row.
            VecJokerYWhichRow = "";

            if (VecArrR1[0].Y <= 0 || VecArrR1[0].Y >= TexturesR1[0].Height)
            {
                VecJokerYWhichRow = "R1";
                if (VecArrR1[0].Y <= 0)
                {
                    foreach (Vector2 v in VecArrR1)
                    {
                        //calc new vector for joker to be drawn at      
                        VecArrJokerY.Add(new Vector2(v.X, VecArrR2[0].Y+TexturesR1[0].Height));
                    }

                }else if(VecArrR1[0].Y >= TexturesR1[0].Height){
                    foreach (Vector2 v in VecArrR1)
                    {
                        //calc new vector for joker to be drawn at      
                        VecArrJokerY.Add(new Vector2(v.X, VecArrR2[0].Y - TexturesR1[0].Height));
                    }
                }
            }
            else if (VecArrR2[0].Y <= 0 || VecArrR2[0].Y >= TexturesR1[0].Height)
            {
                VecJokerYWhichRow = "R2";
                if (VecArrR2[0].Y <= 0)
                {
                    foreach (Vector2 v in VecArrR2)
                    {
                        //calc new vector for joker to be drawn at      
                        VecArrJokerY.Add(new Vector2(v.X, VecArrR1[0].Y + TexturesR1[0].Height));
                    }

                }
                else if (VecArrR2[0].Y >= TexturesR1[0].Height)
                {
                    foreach (Vector2 v in VecArrR2)
                    {
                        //calc new vector for joker to be drawn at      
                        VecArrJokerY.Add(new Vector2(v.X, VecArrR1[0].Y - TexturesR1[0].Height));
                    }
                }
            }
            
        }
        #endregion
        #region Methode GetVecJokerX
        /// <summary>
        /// Scans a row for a tile with X below 0 or above three texture widths. It returns where
        /// that tile's copy goes: one width right of MaxX in the first case, one width left of MinX
        /// in the second. bookmark receives the tile's index. When several tiles match, the last
        /// one scanned sets the result. When none match, the result is the origin and bookmark is
        /// left as it was. Example with width 200 and a row at 550, -50, 150, 350: the tile at
        /// index 1 gives X 750 and bookmark 1.
        /// </summary>
        private Vector2 GetVecJokerX(List<Vector2> vecs, ref int bookmark)
        {
            int counter = 0;
            Vector2 VecJoker;
            // new int() is 0, so the joker position starts at the origin.
            VecJoker.X = new int();
            VecJoker.Y = new int();


            foreach (Vector2 v in vecs)
            {
                if (v.X < 0)
                {
                    //calc new vector for joker to be drawn at      
                    VecJoker.X = MaxX + TexturesR1[0].Width;
                    VecJoker.Y = v.Y;
                    bookmark = counter;
                }
                if (v.X > TexturesR1[0].Width * 3)
                {
                    //calc new vector for joker to be drawn at      
                    VecJoker.X = MinX - TexturesR1[0].Width;
                    VecJoker.Y = v.Y;
                    bookmark = counter;
                }
                counter++;
            }
            return VecJoker;
        }
        #endregion

        #region Methode MoveBackTexturesOnX
        /// <summary>
        /// Shifts every X by steps. A tile that falls below minus one width goes one width right of
        /// the rightmost tile, and one that reaches four widths goes one width left of the leftmost
        /// tile. steps is added to the bound as well, because MaxX and MinX still hold the previous
        /// frame's values. Example with width 200, MaxX 600 and steps -250: the tile at 0 would
        /// reach -250, so it is placed at 600 - 250 + 200 = 550, next to the tile that moved from
        /// 600 to 350.
        /// </summary>
        private List<Vector2> MoveBackTexturesOnX(float steps, List<Vector2> row, bool SetMaxMin)
        {
            List<Vector2> returnRow = new List<Vector2>(3);
            foreach (Vector2 v in row)
            {

                Vector2 newVec = new Vector2(v.X + steps, v.Y);

                if (newVec.X < -TexturesR1[0].Width)
                {
                    newVec.X = MaxX + steps + TexturesR1[0].Width;
                    // Only the call made with SetMaxMin true moves the stored bound to the wrapped
                    // tile.
                    if (SetMaxMin)
                    {
                        MaxX = newVec.X;
                    }
                }
                else if (newVec.X >= (TexturesR1[0].Width * 4))
                {
                    newVec.X = MinX + steps - TexturesR1[0].Width;
                    if (SetMaxMin)
                    {
                        MinX = newVec.X;
                    }
                }

                returnRow.Add(newVec);

            }
            return returnRow;
        }
        #endregion

        #region Methode MoveBackTexturesOnY
        /// <summary>
        /// Shifts every Y by steps. A tile whose Y was at or below minus one height is moved to one
        /// height plus the distance it had passed that limit. A tile at or past two heights is
        /// moved to that distance past 0. In both cases this frame's steps is then added. The test
        /// uses the Y from before the move, so a wrap takes effect one call after the limit is
        /// crossed. Example with height 100, Y -120 and steps -10: the overshoot is -20 and the new
        /// Y is 100 - 20 - 10 = 70.
        /// </summary>
        private List<Vector2> MoveBackTexturesOnY(float steps, List<Vector2> row, float OtherRow)
        {
            List<Vector2> returnRow = new List<Vector2>(3);
            foreach (Vector2 v in row)
            {
                float overshoot;
                Vector2 newVec = new Vector2(v.X, v.Y + steps);

                if (v.Y <= -TexturesR1[0].Height)
                {
                    overshoot = v.Y + TexturesR1[0].Height;
                    newVec.Y = TexturesR1[0].Height + overshoot + steps;
                }
                else if (v.Y >= (TexturesR1[0].Height * 2))
                {
                    overshoot = v.Y - (TexturesR1[0].Height * 2);
                    newVec.Y = 0 + overshoot + steps;

                }

                returnRow.Add(newVec);

            }
            return returnRow;
        }
        #endregion

        /// <summary>
        /// Must run between SpriteBatch Begin and End, since it only adds sprites to the batch.
        /// Tiles go in row order, then the horizontal joker tiles, then the duplicate row with its
        /// own joker, all at scale 1 and layer depth 1.
        /// </summary>
        public void Draw(GameTime gameTime, SpriteBatch spriteBatch)
        {
            for (int i = 0; i != 4; i++)
            {
                spriteBatch.Draw(TexturesR1[i], VecArrR1[i], null, Color.White, 0f, new Vector2(0, 0), 1.0f, SpriteEffects.None, 1.0f);
            }
            for (int i = 0; i != 4; i++)
            {
                spriteBatch.Draw(TexturesR2[i], VecArrR2[i], null, Color.White, 0f, new Vector2(0, 0), 1.0f, SpriteEffects.None, 1.0f);
            }
            if (VecJokerR1Bookmark >= 0)
            {
                // The joker reuses the bookmarked tile's texture, so the copy at the far edge
                // matches the tile sliding past the near edge.
                spriteBatch.Draw(TexturesR1[VecJokerR1Bookmark], VecJokerR1, null, Color.White, 0f, new Vector2(0, 0), 1.0f, SpriteEffects.None, 1.0f);
            }
            if (VecJokerR2Bookmark >= 0)
            {
                spriteBatch.Draw(TexturesR2[VecJokerR2Bookmark], VecJokerR2, null, Color.White, 0f, new Vector2(0, 0), 1.0f, SpriteEffects.None, 1.0f);
            }
            // VecJokerYWhichRow stays null until the first vertical move; null passes this test
            // but matches neither row name, so no duplicate row is drawn.
            if (VecJokerYWhichRow != "")
            {
                if (VecJokerYWhichRow == "R1")
                {
                    for (int i = 0; i != 4; i++)
                    {
                        spriteBatch.Draw(TexturesR1[i], VecArrJokerY[i], null, Color.White, 0f, new Vector2(0, 0), 1.0f, SpriteEffects.None, 1.0f);
                    }
                    if (VecJokerR1Bookmark >= 0)
                    {
                        // The duplicate row needs its horizontal joker as well, placed at that
                        // joker's X and the duplicate row's Y.
                        spriteBatch.Draw(TexturesR1[VecJokerR1Bookmark], new Vector2(VecJokerR1.X, VecArrJokerY[0].Y), null, Color.White, 0f, new Vector2(0, 0), 1.0f, SpriteEffects.None, 1.0f);
                    }
                }
                else if (VecJokerYWhichRow == "R2")
                {
                    for (int i = 0; i != 4; i++)
                    {
                        spriteBatch.Draw(TexturesR2[i], VecArrJokerY[i], null, Color.White, 0f, new Vector2(0, 0), 1.0f, SpriteEffects.None, 1.0f);
                    }
                    if (VecJokerR2Bookmark >= 0)
                    {
                        spriteBatch.Draw(TexturesR2[VecJokerR2Bookmark], new Vector2(VecJokerR2.X, VecArrJokerY[0].Y), null, Color.White, 0f, new Vector2(0, 0), 1.0f, SpriteEffects.None, 1.0f);
                    }
                }

            }
        }
    }
}
