using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using AlienHunter.Graph;

namespace AlienHunter
{
    class Sniper : Agent
    {

        public int score;
        //stats
        public int baseDamage;
        //Frame rate and timings
        public TimeSpan ShootRate;
        public TimeSpan PreviousShot;

        /// <summary>
        /// Sniper
        /// </summary>
        /// <param name="game"></param>
        ///<param name="position"></param>
        ///<param name="cell"></param>
        public Sniper(Game game, Vector2 position, NaviCell cell) : base(game, position, cell, EntityType.ENEMYTYPE)
        {
        }

        /// <summary>
        /// Initialize
        /// </summary>
        public void Initialize(Texture2D texture)
        {
            //execute game entity functins
            setTexture(texture);

            // Main's UpdateEnemy fires a laser once more than ShootRate has passed since
            // PreviousShot.
            PreviousShot = TimeSpan.Zero;
            ShootRate = TimeSpan.FromSeconds(1);

            speed = 2f;
            Health = 20;
            active = true;

            baseDamage = 10;
            score = 150;
        }


        /// <summary>
        /// Update
        /// </summary>
        public void Update()
        {
            // Health 0 still counts as active here, while Human turns inactive at 0 or below.
            if (Health < 0)
            {
                active = false;
            }

        }

        //draw
        public void Draw(SpriteBatch spriteBatch)
        {
            // Drawn at half scale, like Human.
            spriteBatch.Draw(m_Texture, Pos, null, Color.White, rotation, Origin, .5f, SpriteEffects.None, 0f);

        }



    }
}
