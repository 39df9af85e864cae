using System;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework;
namespace VelvoTix
{
    /// <summary>
    /// Für besseres Handling, was die Position der Schrift (String) so angeht...
    /// </summary>
    class UIHelper
    {
        //Die "Ursprungsecke" des Schrift wird bestimmt... Neue Schriftobjekte können dann adoptiert werden

        public Vector2 originText { get; private set; }
        private SpriteFont font;
        private int width;
        private int height;
        public Vector2 posText { get; private set; }
        public string text { get; private set; }
        /// <summary>
        /// w and h are the screen width and height used for centring; without a font, the centring
        /// methods fail.
        /// </summary>
        public UIHelper(SpriteFont f, int w, int h)
        {
            this.font = f;
            this.width = w;
            this.height = h;
        }

        public UIHelper() { }

        // Die Schritartveriablen werden seperiert...dann kann die Schrift auferdem eine Position (NORMAL oder CENTER zugeordnet werden...
        #region Normale Position
        public void CenterTextComplete(string str)
        {
            text = str;
            // Sets the origin to half the measured string, so drawing at posText with this origin
            // centres the text on that point.
            originText = (font.MeasureString(str)) / 2;
            posText = new Vector2(((width) / 2f), (height / 2f));

        }

        // Es sei den die Schritt richtet sich nur auf die X-Achse aus
        public void CenterTextOnX(string str, int Y)
        {
            text = str;

            originText = (font.MeasureString(str)) / 2;
            posText = new Vector2(((width) / 2f), (Y));

        }
        #endregion
        #region Rahmen der Position
        

        /// <summary>
        /// Bissl Spaielerei in dem ein kleiner Rahmten bei der Texture entsteht(Man munikelt gar gebraucht...)
        /// </summary>
        /// <param name="texHor">Horizontale Texture aka: von links nach rechts</param>
        /// <param name="texVert">Vertikale Texture aka: von oben nach unten</param>
        /// <param name="sb">Batcher...</param>
        /// <param name="texPos">Position der Texture</param>
        /// <param name="border">Die Textur rings rum...</param>
        public void DrawBorderForTexture(Texture2D texHor, Texture2D texVert, SpriteBatch sb, Vector2 texPos, Texture2D border)
        {
            

            // Every border is drawn offset by 2 px from the given position.
            Vector2 newPos = new Vector2(texPos.X + 2, texPos.Y + 2);
            sb.Draw(border, newPos, Color.White);

            // Tiles start one tile in, after the corner piece drawn above, and stop 2 px before
            // the texture's right edge.
            for (int i = border.Width; i < texHor.Width - 2; i += border.Width)
            {
                sb.Draw(border, new Vector2(newPos.X + i, newPos.Y), Color.White);
            }

            for (int i = border.Width; i < texHor.Width - 2; i += border.Width)
            {
                // The bottom row is placed texHor.Height - 4 px below the offset start.
                sb.Draw(border, new Vector2(newPos.X + i, newPos.Y + texHor.Height - 4), Color.White);
            }

            // Steps by border.Height but starts at border.Width, so a non-square border tile
            // leaves a gap.
            for (int i = border.Width; i < texVert.Height - 2; i += border.Height)
            {
                sb.Draw(border, new Vector2(newPos.X, newPos.Y + i), Color.White);
            }
            for (int i = border.Width; i < texVert.Height - 2; i += border.Height)
            {
                sb.Draw(border, new Vector2(newPos.X + texVert.Width - 4, newPos.Y + i), Color.White);
            }
        }

        /// <summary>
        /// Lässt einen gleichen Rahmen um eine Textur erscheinen
        /// </summary>
        /// <param name="sb"></param>
        /// <param name="pos"></param>
        /// <param name="w"></param>
        /// <param name="h"></param>
        /// <param name="texHor"></param>
        /// <param name="texVert"></param>
        public void DrawBorderForRectangle(SpriteBatch sb, Vector2 pos, int w, int h, Texture2D texHor, Texture2D texVert)
        {
            Vector2 newPos = new Vector2(pos.X + 2, pos.Y + 2);

            sb.Draw(texHor, newPos, Color.White);

            // The <= w bound lets the last tile reach or pass width w.
            for (int i = texHor.Width; i <= w; i += texHor.Width)
            {
                sb.Draw(texHor, new Vector2(newPos.X + i, newPos.Y), Color.White);
            }

            for (int i = texHor.Width; i <= w; i += texHor.Width)
            {
                // The bottom row is offset by h - texHor.Height, so it ends on the bottom edge.
                sb.Draw(texHor, new Vector2(newPos.X + i, newPos.Y + h - texHor.Height), Color.White);
            }

            for (int i = texVert.Width; i <= h - texVert.Width; i += texVert.Height)
            {
                sb.Draw(texVert, new Vector2(newPos.X, newPos.Y + i), Color.White);
            }

            // The right edge starts at 0 while the left edge starts one tile down, so the right
            // column has one more tile at the top.
            for (int i = 0; i <= h - texVert.Width; i += texVert.Height)
            {
                sb.Draw(texVert, new Vector2(newPos.X + w, newPos.Y + i), Color.White);
            }
        }
        #endregion

    }
}
