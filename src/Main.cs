/*
 * Runs a top-down shooter on the XNA game loop. Initialize builds the navigation mesh, the player,
 * one wall, the timers and empty enemy and projectile lists, and LoadContent then gives them
 * textures and fonts. Each Update frame, while the game is not over, the player moves and may
 * fire, bullets advance, enemies spawn, steer toward the first point of a path refreshed every
 * frame, and fire lasers, then box collisions subtract health. Once the player goes inactive, the
 * gameOver flag stops all simulation until X is pressed, which empties the lists and runs
 * Initialize again. Draw renders the mesh cells, walls, player, enemies with their paths,
 * projectiles and the score display.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Content;
using AlienHunter.Graph;

namespace AlienHunter
{
    public class Main : Microsoft.Xna.Framework.Game
    {
        /// <summary>
        /// Minimum gap between player shots for each weapon. UpdatePlayer copies one of these into
        /// ShootingRate when a number key selects the gun, so the pistol fires at most once a
        /// second and the machine gun about three times a second.
        /// </summary>
        TimeSpan PISTOLRATE = TimeSpan.FromSeconds(1);
        TimeSpan MACHINEGUNRATE = TimeSpan.FromSeconds(0.3f);
        TimeSpan ROCKETRATE = TimeSpan.FromSeconds(1.3f);

        /// <summary>
        /// Thresholds for a roll of 0 to 99 in AddEnemy. A roll below 50 spawns a rusher group, and
        /// any roll from 50 to 99 spawns a sniper group, so each kind is chosen about half the
        /// time.
        /// </summary>
        const int RUSHSPAWN = 50;
        const int SNIPERSPAWN = 100;

        /// <summary>
        /// The numeric values are what Human.gun holds and Projectile.Initialize receives as its
        /// gun type.
        /// </summary>
        public enum GUN
        {
            PISTOL	 = 1,
            MACHINEGUN=2,
            SHOTGUN	 =4,
            ROCKET	 =3,
            ENEMYGUN = 5
        }
        /// <summary>
        /// Set in UpdatePlayer when the player becomes inactive. While it is true, Update only
        /// watches for the restart key and Draw overlays the game over message.
        /// </summary>
        private bool gameOver;
        private SpriteFont gameOverFont;
        GraphicsDeviceManager graphics;
        SpriteBatch spriteBatch;
        private SpriteFont font;

        private ArrayList agents = new ArrayList();
        /// <summary>
        /// Draw iterates every wall in this list each frame, and LoadContent adds the single wall
        /// to it.
        /// </summary>
        private ArrayList walls = new ArrayList();

        Draw draw;
        NaviMesh naviGraph;
        Human subject;
        /// <summary>
        /// Sum of the score values of enemies removed after going inactive, shown on screen by
        /// Draw.
        /// </summary>
        int score;
        Vector2 cursorPos;
        /// <summary>
        /// Interval between spawn waves, set to 10 seconds in Initialize, measured against
        /// previousSpawnTime, the game time of the last wave.
        /// </summary>
        TimeSpan enemySpawnTime;
        TimeSpan previousSpawnTime;
        /// <summary>
        /// Together with ShootingRate, this gates player fire: a shot is allowed only once the game
        /// time has moved more than ShootingRate past this value.
        /// </summary>
        TimeSpan previousShotTime;
        TimeSpan ShootingRate;
        Texture2D playerTexture;


        Texture2D wallTexture;

        Texture2D rusherTexture;
        List<Rusher> rushers;

        Texture2D sniperTexture;
        List<Sniper> snipers;

        Texture2D WallTexture;
        Wall wall;

        Texture2D pistolTexture;
        Texture2D rocketTexture;
        List<Projectile> Bullets;

        Texture2D laserTexture;
        List<Projectile> lasers;


        Random random;

        //Constructor. 
        public Main()
        {
            // Requesting an 800 by 640 back buffer here, in the constructor, lets the manager
            // apply that size when it creates the graphics device.
            graphics = new GraphicsDeviceManager(this);

            //for screen size
            graphics.PreferredBackBufferWidth = 800;   //width
            graphics.PreferredBackBufferHeight = 640;  //height
            
            // Every asset name passed to Content.Load in LoadContent is resolved relative to this
            // folder.
            Content.RootDirectory = "Content";
        }

        /// <summary>
        /// Allows the game to perform any initialization it needs to before starting to run.
        /// This is where it can query for any required services and load any non-graphic
        /// related content.  Calling base.Initialize will enumerate through any components
        /// and initialize them as well.
        /// </summary>
        protected override void Initialize()
        {
            //take instance of navigation mesh
            naviGraph = new NaviMesh();

            //take a instance of pathfinding
            Pathfinding pathFind = new Pathfinding();

            //instance of random
            random = new Random();

            score = 0;

            gameOver = false;



            draw = new Draw(GraphicsDevice);
        
            previousSpawnTime = TimeSpan.Zero;
            enemySpawnTime = TimeSpan.FromSeconds(10.0f);
            previousShotTime = TimeSpan.Zero;
            ShootingRate = PISTOLRATE;

            //loaded cell, player just have only one
            Vector2 pos = new Vector2(50, 255);
            
            // The player starts at (50, 255) in the mesh cell that contains that point, looked up
            // in the mesh built just above.
            subject = new Human(this, pos, naviGraph.getCell(pos));
            subject.Initialize();

            // A wall 450 wide and 150 tall with its top-left corner at (150, 150). Its texture is
            // attached only in LoadContent.
            wall = new Wall(this, new Vector2(150, 150), 450, 150);

            //Enemies
            snipers = new List<Sniper>();
            rushers = new List<Rusher>();

            //Projectiles
            Bullets = new List<Projectile>();
            lasers = new List<Projectile>();

            // In XNA, base.Initialize triggers LoadContent, so the player and the wall must
            // already exist at this point for LoadContent to give them their textures.
            base.Initialize();
        }

        // <summary>
        // LoadContent will be called once per game and is the place to load
        // all of your content.
        // </summary>
        protected override void LoadContent()
        {
            //create a new SpriteBatch, which can be used to draw textures.
            spriteBatch = new SpriteBatch(GraphicsDevice);
            // Depends on Initialize having already created the player.
            subject.setTexture(Content.Load<Texture2D>("PlayerBox"));

            rusherTexture = Content.Load<Texture2D>("Rusher");

            //Wall texture
            wallTexture = Content.Load<Texture2D>("Brick");
            // Wall.Initialize only sets the texture. Adding the wall to the walls list is what
            // makes Draw render it.
            wall.Initialize(wallTexture);
            walls.Add(wall);

            //Enemies Texture
            sniperTexture = Content.Load<Texture2D>("Sniper");

            //Projectile textures
            pistolTexture = Content.Load<Texture2D>("Bullet");
            rocketTexture = Content.Load<Texture2D>("Bomb");
            laserTexture = Content.Load<Texture2D>("laser");

            //Font
            font = Content.Load<SpriteFont>("gameFont");
            gameOverFont = Content.Load<SpriteFont>("GameOver");
        }

    // <summary>
    // UnloadContent will be called once per game and is the place to unload
    // all content.
    // </summary>
     protected override void UnloadContent()
     {
     }

     /// <summary>
     /// Allows the game to run logic such as updating the world,
     /// checking for collisions, gathering input, and playing audio.
     /// </summary>
     /// <param name="gameTime">Provides a snapshot of timing values.</param>
     protected override void Update(GameTime gameTime)
     {
         // The gamepad Back button exits in any state, including after a game over.
         GamePadState gamepad = GamePad.GetState(PlayerIndex.One);
         if (gamepad.Buttons.Back == ButtonState.Pressed)
             Exit();

         if (!gameOver)
         {
             // Order within a frame: the player moves and may fire, bullets advance, enemies
             // spawn, steer and fire, lasers advance, and finally collisions lower health. An
             // enemy hit here is only marked inactive by its own Update and removed in the next
             // frame's UpdateEnemy.
             UpdatePlayer(gameTime);
             updateBullets();
             UpdateEnemy(gameTime);
             updateLasers();
             UpdateCollision();
         }
         else
         {
             if (gameOver)
             {
                 KeyboardState keyboard = Keyboard.GetState();

                 if (keyboard.IsKeyDown(Keys.X))
                 {
                     // Clear empties the enemy and bullet lists and disposes the player.
                     // Initialize then builds a new mesh, player and wall and resets the score,
                     // the timers and the gameOver flag.
                     Clear();
                     Initialize();
                 }

             }
         }
            
         base.Update(gameTime);
     }

     //handling player commands
     public void UpdatePlayer(GameTime gameTime)
     {
         subject.Update(gameTime);
         
         // checking keyboards status
         KeyboardState keyboard = Keyboard.GetState();

         Vector2 prevPos;

         // if player dead
         if (!subject.active )
         {
             // The rest of this frame's input handling still runs. The gameOver flag takes effect
             // from the next Update.
             gameOver = true;
         }

         //Move right
         prevPos = subject.Pos;
         // Because of the else-if chains, Right wins over Left and Up wins over Down when both are
         // held, but a turn and a move can be combined in the same frame.
         if (keyboard.IsKeyDown(Keys.Right))
         {
             subject.Move(Agent.Direction.TURNRIGHT);
         }
         else if (keyboard.IsKeyDown(Keys.Left))
         {
             subject.Move(Agent.Direction.TURNLEFT);
         }

         if (keyboard.IsKeyDown(Keys.Up))
         {
             subject.Move(Agent.Direction.FORWARD);
         }
         else if (keyboard.IsKeyDown(Keys.Down))
         {
             subject.Move(Agent.Direction.REVERSE);
         }
         
         // Each number key sets both the gun type and its fire interval. When several are held,
         // the later check wins, so D3 overrides D2 and D2 overrides D1.
         if (keyboard.IsKeyDown(Keys.D1))
         {
             subject.gun = (int)GUN.PISTOL;
             ShootingRate = PISTOLRATE;
         }
         if (keyboard.IsKeyDown(Keys.D2))
         {
             subject.gun = (int)GUN.MACHINEGUN;
             ShootingRate = MACHINEGUNRATE;
         }
         if (keyboard.IsKeyDown(Keys.D3))
         {
             subject.gun = (int)GUN.ROCKET;
             ShootingRate = ROCKETRATE;
         }


         // The comparison is strict. For example, with the machine gun and a last shot at 2.0 s,
         // the next shot fires on the first frame after 2.3 s with A held, and the shot time is
         // then reset to that frame's time.
         if (gameTime.TotalGameTime - previousShotTime > ShootingRate && keyboard.IsKeyDown(Keys.A))
         {
             previousShotTime = gameTime.TotalGameTime;
             AddBullet(subject.Pos, subject.rotation);
         }
         subject.oldState = keyboard;
     }

     //Enemy Update.
     private void UpdateEnemy(GameTime gametime)
     {
         //spawn
         if (gametime.TotalGameTime - previousSpawnTime > enemySpawnTime)
         {
             // At most one wave per interval, since the spawn time is reset to the current game
             // time before the wave is added.
             previousSpawnTime = gametime.TotalGameTime;
             AddEnemy();
         }

         //Update
         for (int i = 0; i < rushers.Count; i++)
         {
             // Update marks the rusher inactive once its health drops below zero. The path is then
             // recomputed using the player, and Seek steers toward its first point.
             rushers[i].Update();
             rushers[i].calculatePath(subject);
             rushers[i].Seek(rushers[i].path[0]);

             if (!rushers[i].active)
             {
                 // Credits the score value, which Rusher.Initialize sets to 50, when the rusher is
                 // removed.
                 score += rushers[i].score;
                 rushers.RemoveAt(i);
             }
         }

         for (int i = 0; i < snipers.Count; i++)
         {
             snipers[i].Update();
             snipers[i].calculatePath(subject);
             snipers[i].Seek(snipers[i].path[0]);
             if (!snipers[i].active)
             {
                 score += snipers[i].score;
                 snipers.RemoveAt(i);
             }
             else if (gametime.TotalGameTime - snipers[i].PreviousShot > snipers[i].ShootRate)
             {
                 snipers[i].PreviousShot = gametime.TotalGameTime;
                 AddLaser(snipers[i].Pos, snipers[i].rotation);
             }
         }

     }

     //adding enemy
     private void AddEnemy()
     {
        Vector2 secondEnemyCell = Vector2.Zero;
        Vector2 enemyPosition = new Vector2(random.Next(0, graphics.GraphicsDevice.Viewport.X), random.Next(0, graphics.GraphicsDevice.Viewport.Y));

        //Adding a Rusher
        int choice = (int)(random.NextDouble() * 100);

        // Random.Next excludes its upper bound, so a rusher wave has 8 to 13 members.
        if (choice < RUSHSPAWN)
        {
            //Determine number of spawns
            int spawns = random.Next(8, 14);

            // Redraws the start point inside the screen, inset by half the rusher texture on each
            // side, until the mesh has a cell under it, so the group starts on walkable ground.
            while (naviGraph.getCell(enemyPosition) == null)
            {
                enemyPosition = new Vector2(
                random.Next(rusherTexture.Width / 2, graphics.GraphicsDevice.Viewport.Width - rusherTexture.Width / 2),
                random.Next(rusherTexture.Height / 2, graphics.GraphicsDevice.Viewport.Height - rusherTexture.Height / 2));
            }

            //Spawning loop
            for (int i = 0; i < spawns; i++)
            {
                // Each rusher is created at the current point with the cell found there, and
                // Initialize sets its texture and stats.
                rushers.Add(new Rusher(this, enemyPosition, naviGraph.getCell(enemyPosition)));
                rushers[rushers.Count - 1].Initialize(rusherTexture);

                // Picks a random offset of up to one texture size in each direction, redrawn until
                // the shifted point lies in a mesh cell. The group is therefore laid out as a
                // chain, each member near the previous one. For example, a 32-pixel-wide texture
                // gives X offsets from -32 to 31.
                do
                {
                    secondEnemyCell = new Vector2(random.Next(-rusherTexture.Width, rusherTexture.Width), random.Next(-rusherTexture.Height, rusherTexture.Height));
                }
                while (naviGraph.getCell(enemyPosition + secondEnemyCell) == null);
                enemyPosition += secondEnemyCell;
            }
        }
        else if (choice < SNIPERSPAWN)
        {
            //Determine number of spawns
            int spawns = random.Next(4, 6);

            // Same placement as for rushers, still inset by the rusher texture size, and a sniper
            // wave has 4 or 5 members.
            while (naviGraph.getCell(enemyPosition) == null)
            {
                enemyPosition = new Vector2(
                random.Next(rusherTexture.Width / 2, graphics.GraphicsDevice.Viewport.Width - rusherTexture.Width / 2),
                random.Next(rusherTexture.Height / 2, graphics.GraphicsDevice.Viewport.Height - rusherTexture.Height / 2));
            }

            //Spawning loop
            for (int i = 0; i < spawns; i++)
            {
                snipers.Add(new Sniper(this, enemyPosition, naviGraph.getCell(enemyPosition)));
                snipers[snipers.Count - 1].Initialize(sniperTexture);

                // The first offset uses the sniper texture size, while any retry until the point
                // lands in a mesh cell uses the rusher texture size.
                secondEnemyCell = new Vector2(random.Next(-sniperTexture.Width, sniperTexture.Width), random.Next(-sniperTexture.Height, sniperTexture.Height));
                while (naviGraph.getCell(enemyPosition + secondEnemyCell) == null)
                {
                    secondEnemyCell = new Vector2(random.Next(-rusherTexture.Width, rusherTexture.Width), random.Next(-rusherTexture.Height, rusherTexture.Height));
                }
                enemyPosition += secondEnemyCell;
            }
        }
     }

     /// <summary>
     /// updates bullets in the game
     /// </summary>
     private void updateBullets()
     {
        // Advances each bullet and drops it from the list once it is inactive, whether collision
        // marked it or its own Update did.
        for (int i = 0; i < Bullets.Count; i++)
        {
            Bullets[i].Update();
            if (Bullets[i].Active == false)
            {
                Bullets.RemoveAt(i);
            }
        }
     }


     /// <summary>
     /// Adds a bullet to projectile list
     /// </summary>
     /// <param name="pos">Position of the player</param>
     /// <param name="direction">The direction the player is facing in radians</param>
     private void AddBullet(Vector2 pos, float direction)
     {
         Vector2 bulletPosition = pos;
         if (subject.gun == (int)GUN.PISTOL)
         {
             // Random.Next(-2, 2) yields -2 to 1 degrees. That value is converted to radians and
             // added to the facing, so pistol shots deviate slightly, and machine gun shots
             // deviate by -4 to 3 degrees.
             float bulletSpread = MathHelper.ToRadians(random.Next(-2, 2));
             Projectile bullets = new Projectile(this, bulletPosition, naviGraph.getCell(bulletPosition));
             bullets.Initialize(pistolTexture, direction + bulletSpread, (int)GUN.PISTOL);
             Bullets.Add(bullets);
         }
         else if (subject.gun == (int)GUN.MACHINEGUN)
         {
             float bulletSpread = MathHelper.ToRadians(random.Next(-4, 4));
             Projectile bullets = new Projectile(this, bulletPosition, naviGraph.getCell(bulletPosition));
             bullets.Initialize(pistolTexture, direction + bulletSpread, (int)GUN.MACHINEGUN);
             Bullets.Add(bullets);
         }
         else if (subject.gun == (int)GUN.ROCKET)
         {
             // Rockets fly exactly along the player's facing, with no spread, and use the bomb
             // texture.
             Projectile bullets = new Projectile(this, bulletPosition, naviGraph.getCell(bulletPosition));
             bullets.Initialize(rocketTexture, direction, (int)GUN.ROCKET);
             Bullets.Add(bullets);
         }
     }

     /// <summary>
     /// updates lasers in the game
     /// </summary>
     private void updateLasers()
     {
        //Update laser
        for (int i = 0; i < lasers.Count; i++)
        {
            lasers[i].Update();
            if (lasers[i].Active == false)
            {
                lasers.RemoveAt(i);

            }
        }
     }

     /// <summary>
     /// Adds a laser to projectile list
     /// </summary>
     /// <param name="pos">Position of enemy</param>
     /// <param name="direction">The direction the player is facing in degrees</param>
     private void AddLaser(Vector2 pos, float direction)
     {
        // The laser starts at the sniper's position in the mesh cell found there, and goes into
        // the lasers list, which is only tested against the player.
        Projectile temp = new Projectile(this, pos, naviGraph.getCell(pos));
        temp.Initialize(laserTexture, direction, (int)GUN.ENEMYGUN);
        lasers.Add(temp);
     }

     /// <summary>
     /// updates collision of each entities in the game
     /// </summary>
     private void UpdateCollision()
     {
         //Bullet rusher collision
        for (int i = 0; i < Bullets.Count; i++)
        {
            for (int j = 0; j < rushers.Count; j++)
            {
                // Boxes are axis-aligned and centred on the entity position, and rotation is
                // ignored. For example, a width of 10 at X 100.7 gives a left edge of 100 - 5 =
                // 95.
                Rectangle bulletBox = new Rectangle((int)Bullets[i].m_vPosition.X - Bullets[i].width / 2, (int)Bullets[i].m_vPosition.Y - Bullets[i].height / 2, Bullets[i].width, Bullets[i].height);

                Rectangle enemyBox = new Rectangle((int)rushers[j].m_vPosition.X - rushers[j].width / 2, (int)rushers[j].m_vPosition.Y - rushers[j].height / 2, rushers[j].width, rushers[j].height);

                if (bulletBox.Intersects(enemyBox))
                {
                    // The bullet is only marked inactive here and stays in the list until the next
                    // updateBullets. Within this pass it can still damage every other enemy it
                    // overlaps.
                    rushers[j].Health -= Bullets[i].baseDamage;
                    Bullets[i].Active = false;
                }
            }
            
         }
        
         //Bullet sniper collision
         for (int i = 0; i < Bullets.Count; i++)
         {
             for (int j = 0; j < snipers.Count; j++)
             {
                 Rectangle bulletBox = new Rectangle((int)Bullets[i].m_vPosition.X - Bullets[i].width / 2, (int)Bullets[i].m_vPosition.Y - Bullets[i].height / 2, Bullets[i].width, Bullets[i].height);

                 Rectangle enemyBox = new Rectangle((int)snipers[j].m_vPosition.X - snipers[j].width / 2, (int)snipers[j].m_vPosition.Y - snipers[j].height / 2, snipers[j].width, snipers[j].height);

                 if (bulletBox.Intersects(enemyBox))
                 {
                     // Same box test and damage rule as for rushers, applied to snipers.
                     snipers[j].Health -= Bullets[i].baseDamage;
                     Bullets[i].Active = false;
                 }
             }

         }

         //Player laser collision
         for (int i = 0; i < lasers.Count; i++)
         {
             Rectangle laserBox = new Rectangle((int)lasers[i].m_vPosition.X - lasers[i].width / 2, (int)lasers[i].m_vPosition.Y - lasers[i].height / 2, lasers[i].width, lasers[i].height);

             // The player's box is built the same way, centred on the player's position.
             Rectangle playerBox = new Rectangle((int)subject.m_vPosition.X - subject.width / 2, (int)subject.m_vPosition.Y - subject.height / 2, subject.width, subject.height);

             if (laserBox.Intersects(playerBox))
             {
                 // Each overlapping laser subtracts its damage from the player's health once, then
                 // is marked inactive for removal in the next updateLasers.
                 subject.Health -= lasers[i].baseDamage;
                 lasers[i].Active = false;
             }

         }
     }

     //perform all draw
     protected override void Draw(GameTime gameTime)
     {
         GraphicsDevice.Clear(Color.Black);
         // With BackToFront sorting, sprites are layered by their depth values rather than by the
         // order of the calls below, and the whole batch is submitted at End.
         spriteBatch.Begin(SpriteSortMode.BackToFront, BlendState.AlphaBlend);

         draw.DrawCells(naviGraph);

         foreach (Wall wall in walls)
         {
             wall.Draw(spriteBatch);
         }

         subject.Draw(spriteBatch);

         for (int i = 0; i < rushers.Count; i++)
         {
             rushers[i].Draw(spriteBatch);
             // Each enemy's current path is drawn in red, starting from the enemy's own position.
             draw.drawPath(rushers[i].path, rushers[i].Pos, Color.Red);
         }

         for (int i = 0; i < snipers.Count; i++)
         {
             snipers[i].Draw(spriteBatch);
             draw.drawPath(snipers[i].path, snipers[i].Pos, Color.Red);
         }

         //Draw Bullets
         for (int i = 0; i < Bullets.Count; i++)
         {
             Bullets[i].Draw(spriteBatch);
         }

         for (int i = 0; i < lasers.Count; i++)
         {
             lasers[i].Draw(spriteBatch);
         }

         //player and score
         spriteBatch.DrawString(font, "health: " + subject.Health, new Vector2(GraphicsDevice.Viewport.TitleSafeArea.X, GraphicsDevice.Viewport.TitleSafeArea.Y)
             , Color.White);
         // Health is drawn at the top-left corner of the title-safe area, with the score 25 pixels
         // below it.
         spriteBatch.DrawString(font, "Score: " + score, new Vector2(GraphicsDevice.Viewport.TitleSafeArea.X, GraphicsDevice.Viewport.TitleSafeArea.Y + 25)
             , Color.White);

         //user restart
         if (gameOver)
             spriteBatch.DrawString(gameOverFont, "    Game Over\n Press X to continue", new Vector2(GraphicsDevice.Viewport.TitleSafeArea.X,
                 GraphicsDevice.Viewport.TitleSafeArea.Y), Color.White);
             

         spriteBatch.End();
           
         base.Draw(gameTime);
     }
     /// <summary>
     ///reset game when game over.
     /// </summary>
     private void Clear()
     {
         // Empties the rusher, bullet and sniper lists and disposes the current player before
         // Initialize creates a new one.
         rushers.RemoveRange(0, rushers.Count);
         Bullets.RemoveRange(0, Bullets.Count);
         snipers.RemoveRange(0, snipers.Count);

         subject.Dispose();
     }

    }
}
