using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using AlienHunter.Graph;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Input;


namespace AlienHunter
{
    public class Entity : DrawableGameComponent
    {
        /// <summary>
        /// Entity types
        /// </summary>
        
        public enum EntityType { HUMANTYPE, ENEMYTYPE, WALLTYPE, ITEMTYPE };

        /// <summary>
        /// private variables
        /// </summary>
        /// 
        //position of entity
        public Vector2 m_vPosition;
        //Origin of entity
        protected Vector2 m_vOrigin;
        //current cell entity is in
        public NaviCell currentCell;

        //Texture data
        public Texture2D m_Texture;
        public int width;
        public int height;

        //public getter for position
        public Vector2 Pos 
        { 
            get 
            {
                return m_vPosition;
            }
            set
            {
                m_vPosition = value;
            }
        }

        //Origin ditto
        public Vector2 Origin
        {
            get
            {
                return m_vOrigin;
            }
            set
            {
                m_vOrigin = value;
            }
        }

        /// <summary>
        /// used to get next ID in stream
        /// </summary>
        static int NextID = 0;
        /// <summary>
        /// Post-increment returns the current value and then advances the counter, so ids run 0, 1,
        /// 2 and so on.
        /// </summary>
        private int NextValidID() { return NextID++; }
        public int m_Type = -1;
        public int m_id = -1;


        /// <summary>
        /// Basic game component
        /// </summary>
        /// <param name="game"></param>
        public Entity(Game game)
            : base(game)
        {
            Pos = Vector2.Zero;
        }

        /// <summary>
        /// Overload function for creating entitis with various values
        /// </summary>
        /// <param name="game"></param>
        /// <param name="pos"></param>
        /// <param name="cell"></param>
        /// <param name="eType"></param>
        public Entity(Game game, Vector2 pos, NaviCell cell, Entity.EntityType eType) : base(game)
        {
            Pos = pos;
            currentCell = cell;
            // Each entity built this way takes the next value of a counter shared by every entity,
            // starting at 0.
            m_id = NextValidID();
            m_Type = (int)eType;
        }

        /// <summary>
        /// Initialize
        /// </summary>
        public override void Initialize()
        {
            // Only an entity that has no id yet draws one here, so the typed constructor's id stays.
            if (m_id == -1)
                m_id = NextValidID();
            base.Initialize();
        }

        //load Texture
        public virtual void setTexture(Texture2D texture)
        {
            m_Texture = texture;
            width = texture.Width;
            height = texture.Height;

            // Origin is the texture centre, so drawing with rotation turns the sprite about its
            // middle. Integer division drops the half pixel on odd sizes, e.g. width 33 gives 16.
            m_vOrigin.X = texture.Width / 2;
            m_vOrigin.Y = texture.Height / 2;
        }

        //Update
        public override void Update(GameTime gameTime)
        {

            base.Update(gameTime);
        }
    }
}
