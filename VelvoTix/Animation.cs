using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace VelvoTix
{
    class Animation
    {
        Texture2D tex; //SpriteSheet
        int rows; //Anzahl Zeilen
        int cols; //Anzahl Spalten
        int actRow; //Akt Positionswerte
        int actCol; //Akt Positionswerte
        int imgHeight; //Höhe des Bilds
        int imgWidth; //Breite des Bilds
        float SwitchTime; //Wechsel des Sprites in Sekunde
        Rectangle rec;
        float elaspedTime;
        bool IsLoop;

        public Animation(int height, int width, Texture2D t, float timeInSec, Boolean loop)
        {
            imgHeight = height;
            imgWidth = width;
            tex = t;
            SwitchTime = timeInSec;
            rec = new Rectangle(0, 0, imgWidth, imgHeight);//Ausgangsposition
            // The division by frame height counts vertical frames, and the one by width counts
            // horizontal ones. A texture smaller than one frame yields 0.
            rows = tex.Height / imgHeight; //Anzahl der Zeilen berechnen
            cols = tex.Width / imgWidth;
            rec.Height = imgHeight;//Aktuelle Vektorwerte
            rec.Width = imgWidth;
            elaspedTime = (float)0.0; //Achtung!!!Game ist im 60HZ Modus, heißt 60 mal in der Sekunde
            IsLoop = loop;
        }
        public Animation()
        {
        }
        public void SetValues(int height, int width, Texture2D t, float timeInSec, Boolean loop)
        {
            imgHeight = height;
            imgWidth = width;
            tex = t;
            SwitchTime = timeInSec;
            rec = new Rectangle(0, 0, imgWidth, imgHeight);//Ausgangsposition
            rows = tex.Height / imgHeight; //Anzahl der Zeilen berechnen
            cols = tex.Width / imgWidth;
            rec.Height = imgHeight;//Aktuelle Vektorwerte
            rec.Width = imgWidth;
            elaspedTime = (float)0.0; //Achtung!!!Game ist im 60HZ Modus, heißt 60 mal in der Sekunde
            IsLoop = loop;
        }

        /// <summary>
        /// A SwitchTime of 0 freezes the first frame. Otherwise the frame advances at most once per
        /// call after SwitchTime seconds, moving along the row and then down to the next line.
        /// </summary>
        public Rectangle GetAnimation(GameTime gt)
        {
            if (SwitchTime != 0)
            {
                elaspedTime += (float)gt.ElapsedGameTime.TotalSeconds;
                if (elaspedTime >= SwitchTime)
                {
                    // A loop starts over only after its last frame has been shown.
                    bool wasLast = cols - 1 == actCol && rows - 1 == actRow;
                    if (actCol < this.cols - 1)
                    {
                        actCol++; 
                    }
                    else if (actCol == this.cols -1 && actRow < rows -1)
                    {
                        actCol = 0;
                        actRow++;
                    }
                    //bei loop = false, letzer Sprite, bleibt stehen
                    if (wasLast && IsLoop)
                    {
                        actCol = 0;
                        actRow = 0;
                    }
                    // actCol picks the X offset and actRow the Y offset.
                    rec.X = actCol * imgWidth;
                    rec.Y = actRow * imgHeight;
                    elaspedTime = 0f;
                }
            }
            return rec;
        }
    }
}
