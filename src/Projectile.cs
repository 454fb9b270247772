/*
 * Moves a single bullet in a straight line. Initialize must run before Update, because it stores
 * the texture, heading and gun type, and the type decides the speed and damage. Each Update steps
 * the position along the heading with the same sine and negative-cosine convention as Agent, so
 * direction 0 points up the screen. The bullet is deactivated once currentCell.Contains rejects
 * the new position.
 */
using System;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using AlienHunter.Graph;

namespace AlienHunter
{
    class Projectile : Entity
    {
        private float projectileMoveSpeed;

        //direction to move
        public float direction;

        //bullet status
        public bool Active;
        /// <summary>
        /// Bullter specs, base damage
        /// </summary>
        public int baseDamage;
        public int guntype;

        public Projectile(Game game, Vector2 pos, NaviCell cell)
            : base(game, pos, cell, EntityType.ITEMTYPE)
        {
        }
        /// <summary>
        /// Initialize
        /// </summary>
        /// <param name="texture"></param>
        /// <param name="rotation"></param>
        /// <param name="type"></param>
        public void Initialize(Texture2D texture, float rotation, int type)
        {
            setTexture(texture);
            Active = true;
            direction = rotation;
            guntype = type;
            
            //determine speed and stats of bullet based
            //off of gun
            //neddle gun
            if (type == (int)Main.GUN.PISTOL)
            {
                // A type outside these four branches leaves speed and damage at their default of
                // zero.
                projectileMoveSpeed = 20f;
                baseDamage = 2;
            }
            //M16 gun
            else if (type == (int)Main.GUN.MACHINEGUN)
            {
                baseDamage = 5;
                projectileMoveSpeed = 25f;
            }
            //Rocket
            else if (type == (int)Main.GUN.ROCKET)
            {
                baseDamage = 30;
                projectileMoveSpeed = 10f;
            }
            //Sniper laser
            else if (type == (int)Main.GUN.ENEMYGUN)
            {
                baseDamage = 15;
                projectileMoveSpeed = 25f;
            }




        }


        /// <summary>
        /// Update bullet movement
        /// </summary>
        public void Update()
        {
            // Example: speed 20 with direction pi/2 adds 20 to X and leaves Y unchanged, moving
            // the bullet right, while direction 0 subtracts 20 from Y, moving it up.
            m_vPosition.X += projectileMoveSpeed * (float)Math.Sin(direction);
            m_vPosition.Y -= projectileMoveSpeed * (float)Math.Cos(direction);
            if (!currentCell.Contains(ref currentCell, m_vPosition))
                Active = false;
        }

        //draw
        public void Draw(SpriteBatch spriteBatch)
        {
            // Drawn at full scale and turned by direction about the texture centre.
            spriteBatch.Draw(m_Texture, Pos, null, Color.White, direction, Origin, 1f, SpriteEffects.None, 0f);

        }
    }
}
