using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using RenbeRen;

namespace VelvoTix
{
    /// <summary>
    /// Base for every game object; position, rotation and scale setters rebuild Transformation and
    /// DestRect, so set texture size and origin first.
    /// </summary>
    public abstract class Sprite
    {
        public enum GameObjectType
        {
            Player,
            Shoot,
            Planet,
            Competitor,
            Asteroid,
            Pirate,
            UFO,
            Alien,
            DefenseSatellite,
            ConqWeapon,
            Nothing
        }

        //levels of satellites
        public enum SatelliteLvl
        {
            Lvl0,
            Lvl1,
            Lvl2,
            Lvl3,
            Lvl4,
            Lvl5
        }

        //planetSize means the Size of the sprite. For example can be "planetSize.L"
        public enum planetSize
        {
            S,M,L,XL,XXL
        }

        ~Sprite()
        {

        }

        private bool respawnShow; //to draw a blinking object when it is respawned
        public List<Sprite> ObjectsToDecide;

        private Animation anim = new Animation();
        private float scal = 1.0f;
        private float rot;
        public Matrix Transformation = Matrix.Identity;
        private Color[] pix;

        public Vector2 backtrack { get; set; }
        public bool getHit { get; set; }
        public bool satOnlineKill { get; set; }
        public bool planetConquering { get; set; }

        public GameObjectType ownerType { get; set; }

        public Sprite planet; //the planet to protect
        public Sprite huntedTarget { get; set; }

        public int countSatelllite; //how many satellites can be build on planet (only for planets) 

        public bool standby { get; set; }
        public bool IsConquered;
        public SatelliteLvl lvl { get; set; } //lvl if is satellite

        public RenbeRen.Map map;

        public float elapsedRespawn { get; set; } //ressurection time for sat
        private float elapsedRespawnDraw { get; set; } //for drawings
        public GameObjectType CreateWhatForGameObject { get; set; } //e.g. create a Player Shoot or an enemy Shoot
        public int GameObjectsID { get; set; } //identification for each GameObject
        public int KillerID { get; set; } //killer identification (ID from who has killed this satellite lately)
        public Vector2 vecCenterReal;
        public double radius;
        public int orbit;            //Distance from center in pixel

        public bool smallOrbit;      //planets around the center in specific distance
        public bool smallerOrbit;

        public int antriebCounter { get; set; } //flames
        public int destroyCounter { get; set; } // from planets
        public int alternateAnimCounter { get; set; }
        public Vector2 startpoint { get; set; } //asteroids, ufo ....
        public int startRot { get; set; }
        public List<Sprite> ConqPlanets { get; set; }
        public int value { get; set; } //only enemy, for counting desctructed objects
        public bool shield { get; set; } //true? then we have a shield around our player

        public Texture2D texture { get; set; } //the texture of our object
        public Texture2D tex_destroyed { get; set; }

        public bool destroyAmin { get; set; }
        private Vector2 pos { get; set; } //for getter/setter methods for a drawings position

        public Vector2 direction { get; set; } //where epinas looks
        public Vector2 drawPos { get; set; } //where should be the sprite drawn
        public bool IsDrawable { get; set; } //only draw it when we want

        public Color tint { get; set; } //changes the light of my sprite
        public Rectangle aura { get; set; } //for the KI (Artificial Intelligence)
        public int auraFactor { get; set; } //Size of the Aura (width * auraFactor + width * auraFactor)
        public bool alive { get; set; } //only if the object is alive then the remaining operations on object

        public float rotation
        {
            get { return rot; }
            set
            {
                rot = value;
                Transformation = GetTransformation();
                DestRect = GetRectangle();
            }
        }

        public Vector2 position
        {
            get { return pos; }
            set
            {
                pos = value;
                Transformation = GetTransformation();
                DestRect = GetRectangle();
            }
        }

        public float scale
        {
            get { return scal; }
            set
            {
                scal = value;
                Transformation = GetTransformation();
                DestRect = GetRectangle();
            }
        }

        public Vector2 hoveDir { get; set; } //where a point is (ohroy, arrow....)

        public float speed { get; set; } //flying speed 

        public Rectangle DestRect { get; set; } //bounding box
        public Vector2 origin { get; set; } //origin of texture
        private Vector2 explodeOrigin { get; set; }
        public GameObjectType typ { get; set; } //what Kind? asteroid? player? ...
        public int height { get; set; } //height of texture
        public int width { get; set; } //width of texture


        protected bool pleaseFlacker { get; set; } //flacker if we got hit (protection for multiple hits)
        public Texture2D texConq { get; set; } //Texture for completely full conquered planets

        public int fund { get; set; } //if a player wins credits
        public int mapRate { get; set; } //rate of the map
        public planetSize planetSiz { get; set; } //if this object is a planet, then the size is important


        public Color[] pixels { get { return pix; } }

        protected Sprite() { }

        public virtual void SetAnimationValues(int h, int w, Texture2D t, float time, bool IsLoop)
        {
            anim.SetValues(h, w, t, time, IsLoop);
        }


        /// <summary>
        /// Needs width, height and texture set; the pixel buffer is sized width*height and read
        /// from the texture's top-left corner.
        /// </summary>
        public virtual void GetCollisionInfo()
        {
            pix = new Color[width * height];
            texture.GetData(0, new Rectangle(0, 0, width, height), pix, 0, pix.Length);
            Transformation = GetTransformation();
            DestRect = GetRectangle();
        }


        /// <summary>
        /// Order matters: shift so origin sits at 0,0, then scale, then rotate, then move to
        /// position.
        /// </summary>
        protected virtual Matrix GetTransformation()
        {
            return Matrix.CreateTranslation(new Vector3(-origin, 0.0f)) *
                Matrix.CreateScale(scale) *
                Matrix.CreateRotationZ(rotation) *
                Matrix.CreateTranslation(new Vector3(position, 0.0f));
        }

        /// <summary>
        /// The box is inset 5 pixels on each side before transforming, so the bounding box is
        /// slightly smaller than the texture; it is the axis-aligned box around the four rotated
        /// corners.
        /// </summary>
        protected virtual Rectangle GetRectangle()
        {
            Vector2 topleft = new Vector2(5,5);
            Vector2 topright = new Vector2(width-5, 5);
            Vector2 bottomleft = new Vector2(5,height-5);
            Vector2 bottomright = new Vector2(width-5, height-5);
            topleft = Vector2.Transform(topleft, Transformation);
            topright = Vector2.Transform(topright, Transformation);
            bottomleft = Vector2.Transform(bottomleft, Transformation);
            bottomright = Vector2.Transform(bottomright, Transformation);
            Vector2 min = Vector2.Min(Vector2.Min(topleft, topright), Vector2.Min(bottomleft, bottomright));
            Vector2 max = Vector2.Max(Vector2.Max(topleft, topright), Vector2.Max(bottomleft, bottomright));
            return new Rectangle((int)min.X, (int)min.Y, (int)(max.X - min.X), (int)(max.Y - min.Y));
        }

        /// <summary>
        /// Replaces the transformed box with an unrotated one, inset 5 at top-left and 5 shorter in
        /// width and height; Convert.ToInt16 throws if a coordinate is outside the short range.
        /// </summary>
        public virtual void MakeTheSize()
        {
            Rectangle ent = new Rectangle();
            ent.X = Convert.ToInt16(position.X + 5);
            ent.Y = Convert.ToInt16(position.Y + 5);
            ent.Height = height - 5;
            ent.Width = width - 5;
            DestRect = ent;
        }

        //Aura around enemy objects. Who is in true-Aura of a predator then KILL HIM!!!
        public virtual void MakeAura()
        {
            Rectangle ent = new Rectangle();
            ent.X = Convert.ToInt16(position.X) - (width * auraFactor);
            ent.Y = Convert.ToInt16(position.Y) - (width * auraFactor);
            ent.Height = (width * auraFactor) * 2;
            ent.Width = (width * auraFactor) * 2;
            aura = ent;
        }

        public virtual void SetOrigin()
        {
		   Vector2 origin = new Vector2();
            origin.X = width / 2;
            origin.Y = height / 2;
            this.origin = origin;   
        }

        public virtual void SetExplosionOrigin()
        {
            Vector2 origin = new Vector2();
            origin.X = 44;
            origin.Y = 34;
            this.explodeOrigin = origin;
        }

        public virtual bool CheckIfConquered(List<Vector2> tracker, int start, int end, bool accurancy)
        {
            return IsConquered;
        }


        /// <summary>
        /// Distance from the centre to the sprite's outer edge: orbit 300 and width 60 give radius
        /// 330.
        /// </summary>
        public void MakeRadius()
        {
            radius = orbit + (width / 2);
        }

        public virtual void Update(GameTime gt)
        {
            if (alive)
            {
                MakeAura();                
            }
            else
            { 
                //wait 3 seconds then respawn
                if (elapsedRespawn > 0.0f)
                {
                    elapsedRespawn += (float)gt.ElapsedGameTime.TotalSeconds;

                    // Counting starts from the value already set, so the wait is 3 seconds minus
                    // that starting value.
                    if (elapsedRespawn > 3)
                    {
                        elapsedRespawn = 0.0f;
                        alive = true;
                    }
                }
            }        
        }

        public virtual void Draw(SpriteBatch sb, GameTime gt)
        {
              if (IsDrawable)
              {
                  // Skips exactly one frame, then clears itself, so setting it every hit makes the
                  // sprite flicker.
                  if (pleaseFlacker)
                  {
                    pleaseFlacker = false;
                    return;
                  }

                  //in normal cases
                  if (destroyAmin == false)                     
                  {
                      //if respawnValue is bigger than 0 then draw the object blinking
                      if (elapsedRespawn > 0.0f)
                      {
                          elapsedRespawnDraw += (float)gt.ElapsedGameTime.TotalSeconds;

                          if (respawnShow)
                          {
                              sb.Draw(texture, drawPos, anim.GetAnimation(gt), tint, rotation, origin, scale, SpriteEffects.None, 1.0f);
                          }
                          // Visibility toggles every 0.2 s.
                          if (elapsedRespawnDraw > 0.2f)
                          {
                              elapsedRespawnDraw = 0f;
                              if (respawnShow)
                                 respawnShow = false;
                              else
                                 respawnShow = true;
                          }
                      }
                      //draw the normal object
                      else
                      {
                          sb.Draw(this.texture, drawPos, anim.GetAnimation(gt), this.tint,
                          this.rotation, this.origin, this.scale, SpriteEffects.None, 1.0f);
                      }
                  }
                  //destroyAnim is true? then draw a destroyanim
                  else
                  {
                      if (tex_destroyed != null)
                      {
                          // Draws the whole destroyed texture minus its last 2 pixel rows and
                          // columns, unscaled and unrotated, around the fixed explosion origin.
                          sb.Draw(tex_destroyed, drawPos, new Rectangle(0, 0, tex_destroyed.Width - 2, tex_destroyed.Height - 2), tint,
                          0.0f, explodeOrigin, 1.0f, SpriteEffects.None, 1.0f);
                      }
                  }

              }
        }
    }
}
