using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace AlienHunter
{
    /// <summary>
    /// A wall entity drawn as a textured rectangle.
    /// </summary>
    class Wall : Entity
    {
        public Rectangle m_rWall;

        SpriteBatch m_spriteBatch;


        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="game">Game object, needed in subclasses</param>
        public Wall(Game game,Vector2 pos,int width, int height)
            :base(game,pos,null,EntityType.WALLTYPE)
        {
            // Only this constructor fills the rectangle from a position and size; the texture is
            // set later through Initialize, so Draw fails until then.
            m_rWall = new Rectangle((int)pos.X, (int)pos.Y, width, height);
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="game">Game object, needed in subclasses</param>
        public Wall(Game game,SpriteBatch spriteBatch, int x, int y, int width, int height)
            : base(game)
        {
            m_rWall = new Rectangle(x, y, width, height);
            m_spriteBatch = spriteBatch;
        }

        public override void setTexture(Texture2D texture)
        {
            m_Texture = texture;
            // The origin is the rectangle's centre in screen coordinates, not the texture's
            // centre; Draw here uses the destination rectangle and ignores it.
            m_vOrigin.X = m_rWall.Center.X;
            m_vOrigin.Y = m_rWall.Center.Y;
        }

        /// <summary>
        /// Sets the wall texture.
        /// </summary>
        /// <param name="texture">Texture of the wall.</param>
        public void Initialize(Texture2D texture)
        {
            setTexture(texture);
        }

        /// <summary>
        /// Called when graphics resources need to be loaded. Override this function
        /// and place all your asset load code in here.
        /// </summary>
        protected override void LoadContent()
        {
        }

        /// <summary>
        /// Draws the texture stretched to fill the wall rectangle, so the texture size has no
        /// effect on the wall size.
        /// </summary>
        public void Draw(SpriteBatch spriteBatch)
        {
  
            spriteBatch.Draw(m_Texture, m_rWall, Color.White);
        }
    }
}
