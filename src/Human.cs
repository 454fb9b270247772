/*
 * Represents the player-controlled agent. The typed Agent constructor builds its three feelers and
 * its sensor sphere. Initialize sets its stats before Agent resets rotation to zero, and each
 * Update retires it once its health runs out, before Agent moves the feeler tips.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using AlienHunter.Graph;

namespace AlienHunter
{
    class Human : Agent
    {
        public KeyboardState oldState;
        public int gun;

        /// <summary>
        /// Empy human
        /// </summary>
        /// <param name="game"></param>
        ///<param name="position"></param>
        ///<param name="cell"></param>
        public Human(Game game, Vector2 position, NaviCell cell) : base(game, position, cell, EntityType.HUMANTYPE)
        {
        }

        /// <summary>
        /// Initialize
        /// </summary>
        public override void Initialize()
        {
            speed = 2;
            active = true;
            gun = (int)Main.GUN.PISTOL;
            Health = 100;
            base.Initialize();
        }


        /// <summary>
        /// Update
        /// </summary>
        /// <param name="gameTime"></param>
        public override void Update(GameTime gameTime)
        {
            // Zero health already counts as dead, and the flag is only ever cleared here, so this
            // class never revives the human.
            if (Health <= 0)
                active = false;
            base.Update(gameTime);
        }

        /// <summary>
        /// Draw
        /// </summary>
        /// <param name="spriteBatch"></param>
        public void Draw(SpriteBatch spriteBatch)
        {
            // Drawn at half scale and rotated about the texture centre that setTexture stored in
            // Origin.
            spriteBatch.Draw(m_Texture, Pos, null, Color.White, rotation, Origin, .5f, SpriteEffects.None, 0f);

        }


    }
}
