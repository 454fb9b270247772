using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using AlienHunter.Graph;

namespace AlienHunter
{
    /// <summary>
    /// An enemy entity.
    /// </summary>
    class Rusher : Agent
    {
        public int score;
        public int baseDamage;
        
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="game">Game object, needed in subclasses</param>
        public Rusher(Game game, Vector2 position, NaviCell cell)
            :base(game,position,cell,EntityType.ENEMYTYPE)
        {
        }

        /// <summary>
        /// Sets the texture and the starting values of the enemy.
        /// </summary>
        /// <param name="texture">Texture of the enemy.</param>
        public void Initialize(Texture2D texture)
        {
            setTexture(texture);
            // Initialize must run right after construction; Main calls it right after adding each
            // rusher, before any update or draw.
            speed = 4;
            Health = 10;
            active = true;
            baseDamage = 2;
            score = 50;
        }

        public void Update()
        {
            // Health is compared with zero using strict less-than, so a rusher at exactly 0 health
            // stays active until it takes more damage.
            if (Health < 0)
            {
                active = false;
            }
        }

        public void Draw(SpriteBatch spriteBatch)
        {
            // The 0.5 scale draws the sprite at half its texture size.
            spriteBatch.Draw(m_Texture, Pos, null, Color.White, rotation, Origin, .5f, SpriteEffects.None, 0f);
        }
    }
}
