/*
 * Lays out sixteen equal tiles as a four-by-four grid and moves the whole grid by per-frame
 * offsets, wrapping any tile that leaves the grid area to the opposite side so the picture
 * repeats. The constructor or SetDefault fills the position lists. Update then shifts every row on
 * X and Y, recomputes the horizontal extent from row one, and picks a joker position per row, and
 * Draw renders the rows and any jokers. Each move replaces the position lists with new lists. The
 * shared MaxX and MinX feed both the wrap arithmetic and the joker placement, so Update must run
 * before Draw each frame.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

namespace VelvoTix
{
    /// <summary>
    /// Scrolls a four-by-four grid of equally sized tiles. Each row keeps its positions in VecArrRn
    /// and its textures in TexturesRn at matching indices. A "joker" tile per row covers the gap
    /// left when a tile hangs off the left or right edge.
    /// </summary>
    public class Scrolling2 
    {
        /// <summary>
        /// Scratch values used while filling the position lists; Vector2 is a struct, so changing
        /// them later does not move tiles already stored.
        /// </summary>
        private Vector2 Vec1, Vec2, Vec3, Vec4;
        private Vector2 Vec5, Vec6, Vec7, Vec8;
        private Vector2 Vec9, Vec10, Vec11, Vec12;
        private Vector2 Vec13, Vec14, Vec15, Vec16;
        private Vector2 VecJokerR1, VecJokerR2, VecJokerR3, VecJokerR4;
        /// <summary>
        /// Index of the tile whose texture the row's joker reuses, or -1 when the row needs no
        /// joker; Draw skips negative values.
        /// </summary>
        private int VecJokerR1Bookmark, VecJokerR2Bookmark, VecJokerR3Bookmark, VecJokerR4Bookmark;
        public List<Vector2> VecArrR1 = new List<Vector2>(3);
        public List<Vector2> VecArrR2 = new List<Vector2>(3);
        public List<Vector2> VecArrR3 = new List<Vector2>(3);
        public List<Vector2> VecArrR4 = new List<Vector2>(3);
        public List<Texture2D> TexturesR1 = new List<Texture2D>(3);
        public List<Texture2D> TexturesR2 = new List<Texture2D>(3);
        public List<Texture2D> TexturesR3 = new List<Texture2D>(3);
        public List<Texture2D> TexturesR4 = new List<Texture2D>(3);
        /// <summary>
        /// Rightmost and leftmost tile X, used as anchors when a tile wraps around horizontally.
        /// </summary>
        private float MaxX;
        private float MinX;
        private float MaxY;
        private float MinY;

        /// <summary>
        /// Needs at least sixteen textures, and all sizing comes from textur[0], so every tile is
        /// taken to have its width w and height h. Rows start at Y 0, h, 2h and 3h and columns at X
        /// 0, w, 2w and 3w. Textures 0-3 go to row one, 4-7 to row two, and so on, so list index i
        /// of a row pairs position i with texture i.
        /// </summary>
        public Scrolling2(List<Texture2D> textur)
        {
            //R1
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


            //R2
            Vec5.X = 0;
            Vec5.Y = textur[0].Height;

            Vec6.X = textur[0].Width;
            Vec6.Y = textur[0].Height;

            Vec7.X = textur[0].Width * 2;
            Vec7.Y = textur[0].Height;

            Vec8.X = textur[0].Width * 3;
            Vec8.Y = textur[0].Height;

            VecArrR2.Add(Vec5);
            VecArrR2.Add(Vec6);
            VecArrR2.Add(Vec7);
            VecArrR2.Add(Vec8);


            //R3
            Vec9.X = 0;
            Vec9.Y = textur[0].Height * 2;

            Vec10.X = textur[0].Width;
            Vec10.Y = textur[0].Height * 2;

            Vec11.X = textur[0].Width * 2;
            Vec11.Y = textur[0].Height * 2;

            Vec12.X = textur[0].Width * 3;
            Vec12.Y = textur[0].Height * 2;

            VecArrR3.Add(Vec9);
            VecArrR3.Add(Vec10);
            VecArrR3.Add(Vec11);
            VecArrR3.Add(Vec12);


            //R4
            Vec13.X = 0;
            Vec13.Y = textur[0].Height * 3;

            Vec14.X = textur[0].Width;
            Vec14.Y = textur[0].Height * 3;

            Vec15.X = textur[0].Width * 2;
            Vec15.Y = textur[0].Height * 3;

            Vec16.X = textur[0].Width * 3;
            Vec16.Y = textur[0].Height * 3;

            MaxY = Vec13.Y;

            VecArrR4.Add(Vec13);
            VecArrR4.Add(Vec14);
            VecArrR4.Add(Vec15);
            VecArrR4.Add(Vec16);


            VecJokerR1Bookmark = -1;


            TexturesR1.Add(textur[0]);
            TexturesR1.Add(textur[1]);
            TexturesR1.Add(textur[2]);
            TexturesR1.Add(textur[3]);

            TexturesR2.Add(textur[4]);
            TexturesR2.Add(textur[5]);
            TexturesR2.Add(textur[6]);
            TexturesR2.Add(textur[7]);

            TexturesR3.Add(textur[8]);
            TexturesR3.Add(textur[9]);
            TexturesR3.Add(textur[10]);
            TexturesR3.Add(textur[11]);

            TexturesR4.Add(textur[12]);
            TexturesR4.Add(textur[13]);
            TexturesR4.Add(textur[14]);
            TexturesR4.Add(textur[15]);
        }

        /// <summary>
        /// Rebuilds the positions one tile height higher than the constructor, with rows at -h, 0,
        /// h and 2h, so the top row starts just above the origin; the textures stay as they were.
        /// Only row one's bookmark is cleared here, and the next Update resets all four.
        /// </summary>
        public void SetDefault()
        {
            VecArrR3.Clear();
            VecArrR1.Clear();
            VecArrR2.Clear();
            VecArrR4.Clear();

            //R1
            Vec1.X = 0;
            Vec1.Y = -TexturesR1[0].Height;

            Vec2.X = TexturesR1[0].Width;
            Vec2.Y = -TexturesR1[0].Height;

            Vec3.X = TexturesR1[0].Width * 2;
            Vec3.Y = -TexturesR1[0].Height;

            Vec4.X = TexturesR1[0].Width * 3;
            Vec4.Y = -TexturesR1[0].Height;

            MinX = Vec1.X;
            MaxX = Vec1.X;
            MinY = Vec1.Y;

            VecArrR1.Add(Vec1);
            VecArrR1.Add(Vec2);
            VecArrR1.Add(Vec3);
            VecArrR1.Add(Vec4);


            //R2
            Vec5.X = 0;
            Vec5.Y = 0;

            Vec6.X = TexturesR1[0].Width;
            Vec6.Y = 0;

            Vec7.X = TexturesR1[0].Width * 2;
            Vec7.Y = 0;

            Vec8.X = TexturesR1[0].Width * 3;
            Vec8.Y = 0;

            VecArrR2.Add(Vec5);
            VecArrR2.Add(Vec6);
            VecArrR2.Add(Vec7);
            VecArrR2.Add(Vec8);


            //R3
            Vec9.X = 0;
            Vec9.Y = TexturesR1[0].Height;

            Vec10.X = TexturesR1[0].Width;
            Vec10.Y = TexturesR1[0].Height;

            Vec11.X = TexturesR1[0].Width * 2;
            Vec11.Y = TexturesR1[0].Height;

            Vec12.X = TexturesR1[0].Width * 3;
            Vec12.Y = TexturesR1[0].Height;

            VecArrR3.Add(Vec9);
            VecArrR3.Add(Vec10);
            VecArrR3.Add(Vec11);
            VecArrR3.Add(Vec12);


            //R4
            Vec13.X = 0;
            Vec13.Y = TexturesR1[0].Height * 2;

            Vec14.X = TexturesR1[0].Width;
            Vec14.Y = TexturesR1[0].Height * 2;

            Vec15.X = TexturesR1[0].Width * 2;
            Vec15.Y = TexturesR1[0].Height * 2;

            Vec16.X = TexturesR1[0].Width * 3;
            Vec16.Y = TexturesR1[0].Height * 2;

            MaxY = Vec13.Y;

            VecArrR4.Add(Vec13);
            VecArrR4.Add(Vec14);
            VecArrR4.Add(Vec15);
            VecArrR4.Add(Vec16);
            VecJokerR1Bookmark = -1;

        }

        public void Update(GameTime gameTime, float MoveX, float MoveY)
        {
                if (MoveX != 0)
                {
                    // Only the row four call may change MaxX and MinX while wrapping, so rows one
                    // to three all wrap against the extent left from before this Update.
                    VecArrR1 = MoveBackTexturesOnX(MoveX, VecArrR1, false);
                    VecArrR2 = MoveBackTexturesOnX(MoveX, VecArrR2, false);
                    VecArrR3 = MoveBackTexturesOnX(MoveX, VecArrR3, false);
                    VecArrR4 = MoveBackTexturesOnX(MoveX, VecArrR4, true);
                }
                if (MoveY != 0)
                {
                    VecArrR1 = MoveBackTexturesOnY(MoveY, VecArrR1);
                    VecArrR2 = MoveBackTexturesOnY(MoveY, VecArrR2);
                    VecArrR3 = MoveBackTexturesOnY(MoveY, VecArrR3);
                    VecArrR4 = MoveBackTexturesOnY(MoveY, VecArrR4);
                }

                // Starting from 2w and w keeps MaxX at least 2w and MinX at most w even when row
                // one's tiles are bunched together. Row one's positions then widen these bounds,
                // and the same values serve every row in the joker step below.
                MaxX = TexturesR1[0].Width * 2;
                MinX = TexturesR1[0].Width;

                foreach (var item in VecArrR1)
                {
                    if (MaxX <= item.X)
                    {
                        MaxX = item.X;
                    }
                    if (MinX >= item.X)
                    {
                        MinX = item.X;
                    }
                }

                // Cleared before the search so that a row with no tile past either edge draws no
                // joker.
                VecJokerR1Bookmark = -1;

                VecJokerR2Bookmark = -1;

                VecJokerR3Bookmark = -1;

                VecJokerR4Bookmark = -1;


                VecJokerR1 = GetVecJokerX(VecArrR1, ref VecJokerR1Bookmark);
                VecJokerR2 = GetVecJokerX(VecArrR2, ref VecJokerR2Bookmark);
                VecJokerR3 = GetVecJokerX(VecArrR3, ref VecJokerR3Bookmark);
                VecJokerR4 = GetVecJokerX(VecArrR4, ref VecJokerR4Bookmark);

        }

        /// <summary>
        /// Returns where a row's joker goes and stores in bookmark the index of the tile it copies.
        /// A tile with X below 0 puts the joker one tile right of MaxX, and a tile with X above 3w
        /// puts it one tile left of MinX; if several tiles qualify, the last one wins. Example with
        /// w 100: row X values -30, 70, 170 and 270 give MaxX 270, so the joker lands at 370 with
        /// texture index 0 and fills the strip the first tile leaves open. With no match the zero
        /// vector is returned and bookmark is left unchanged.
        /// </summary>
        private Vector2 GetVecJokerX(List<Vector2> vecs, ref int bookmark)
        {
            int ZahlZähler = 0;
            Vector2 VecSuper;
            VecSuper = new Vector2();
            foreach (Vector2 item in vecs)
            {
                if (item.X < 0)
                {
                    VecSuper.X = MaxX + TexturesR1[0].Width;

                    VecSuper.Y = item.Y;

                    bookmark = ZahlZähler;
                }
                if (item.X > TexturesR1[0].Width * 3)
                {
                    VecSuper.X = MinX - TexturesR1[0].Width;


                    VecSuper.Y = item.Y;

                    bookmark = ZahlZähler;
                }

                ZahlZähler++;
            }

            return VecSuper;
        }

        /// <summary>
        /// Shifts each tile by steps and wraps a tile that has gone fully past an edge to the other
        /// end of the row. A tile past the left edge (X below -w) goes one tile right of MaxX, and
        /// steps is added because that anchor tile moves this frame too. A tile at or beyond 4w
        /// goes one tile left of MinX. Example with w 100, MaxX 300 and steps -10: a tile at -95
        /// moves to -105 and wraps to 300 - 10 + 100 = 390, just right of the former rightmost
        /// tile, which is now at 290.
        /// </summary>
        private List<Vector2> MoveBackTexturesOnX(float steps, List<Vector2> row, bool SetMaxMin)
        {
            var VecArrAus = new List<Vector2>(3);
            foreach (var item in row)
            {
                var VecNEU = new Vector2(item.X + steps, item.Y);

                if (VecNEU.X < -(TexturesR1[0].Width))
                {
                    VecNEU.X = MaxX + steps + TexturesR1[0].Width;
                    if (SetMaxMin)
                    {
                        // Later tiles of the same row then wrap against this new position.
                        MaxX = VecNEU.X;
                    }
                }
                else if (VecNEU.X >= TexturesR1[0].Width * 4)
                {
                    VecNEU.X = MinX + steps - TexturesR1[0].Width;
                    if (SetMaxMin)
                    {
                        MinX = VecNEU.X;
                    }
                }

                VecArrAus.Add(VecNEU);

            }
            return VecArrAus;
        }

        /// <summary>
        /// Shifts each tile by steps and wraps it by four tile heights, the full grid height, when
        /// its Y before the move is at or beyond -2h or 3h. Both branches work out to item.Y plus
        /// or minus 4h, plus steps. Example with h 100: Y -200 and steps -5 give 300 + (-100) - 5 =
        /// 195, and Y 300 and steps 5 give -100 + 0 + 5 = -95.
        /// </summary>
        private List<Vector2> MoveBackTexturesOnY(float steps, List<Vector2> row)
        {
            var VecArrAus = new List<Vector2>(3);
            foreach (var item in row)
            {
                float VecTausch;
                var VecNEU = new Vector2(item.X, item.Y + steps);

                // The test reads the old Y, so a tile can sit past the limit for one frame before
                // it wraps.
                if (item.Y <= -(TexturesR1[0].Height*2))
                {
                    VecTausch = item.Y + TexturesR1[0].Height;
                    VecNEU.Y = (TexturesR1[0].Height*3) + VecTausch + steps;
                }
                else if (item.Y >= TexturesR1[0].Height*3)
                {
                    VecTausch = item.Y - (TexturesR1[0].Height*3);
                    VecNEU.Y = -TexturesR1[0].Height + VecTausch + steps;
                }

                VecArrAus.Add(VecNEU);

            }
            return VecArrAus;
        }

        /// <summary>
        /// Must be called between SpriteBatch Begin and End. Each loop reads indices 0 to 3 of a
        /// row's lists, so every row needs at least four entries. Tiles are drawn at scale 1 with
        /// their top-left corner as origin.
        /// </summary>
        public void Draw(GameTime gameTime, SpriteBatch spriteBatch)
        {
            for (int i = 0; i != 4; i++)
            {
                spriteBatch.Draw(TexturesR1[i], VecArrR1[i], null, Color.White, 0, new Vector2(0, 0), 1.0f, SpriteEffects.None, 1.0f);
            }
            for (int i = 0; i != 4; i++)
            {
                spriteBatch.Draw(TexturesR2[i], VecArrR2[i], null, Color.White, 0, new Vector2(0, 0), 1.0f, SpriteEffects.None, 1.0f);
            }
            for (int i = 0; i != 4; i++)
            {
                spriteBatch.Draw(TexturesR3[i], VecArrR3[i], null, Color.White, 0, new Vector2(0, 0), 1.0f, SpriteEffects.None, 1.0f);
            }
            for (int i = 0; i != 4; i++)
            {
                spriteBatch.Draw(TexturesR4[i], VecArrR4[i], null, Color.White, 0, new Vector2(0, 0), 1.0f, SpriteEffects.None, 1.0f);
            }
            // Jokers are drawn after all rows, each with the bookmarked texture of its own row at
            // the joker position.
            if (VecJokerR1Bookmark >= 0)
            {
                spriteBatch.Draw(TexturesR1[VecJokerR1Bookmark], VecJokerR1, null, Color.White, 0, new Vector2(0, 0), 1.0f, SpriteEffects.None, 1.0f);
            }
            if (VecJokerR2Bookmark >= 0)
            {
                spriteBatch.Draw(TexturesR2[VecJokerR2Bookmark], VecJokerR2, null, Color.White, 0, new Vector2(0, 0), 1.0f, SpriteEffects.None, 1.0f);
            }
            if (VecJokerR3Bookmark >= 0)
            {
                spriteBatch.Draw(TexturesR3[VecJokerR3Bookmark], VecJokerR3, null, Color.White, 0, new Vector2(0, 0), 1.0f, SpriteEffects.None, 1.0f);
            }
            if (VecJokerR4Bookmark >= 0)
            {
                spriteBatch.Draw(TexturesR4[VecJokerR4Bookmark], VecJokerR4, null, Color.White, 0, new Vector2(0, 0), 1.0f, SpriteEffects.None, 1.0f);
            }
        }

    }
}
