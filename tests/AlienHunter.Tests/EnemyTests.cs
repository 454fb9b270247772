/*
 * Tests enemy behaviour in a started game: sniper lasers hurting the player over time, a rusher
 * walking its path to the player's cell, bullet damage with removal and score on death, and wave
 * spawning. Each test gets a game from Started.Game, reaches private fields by name, and drives
 * private steps such as Update, AddBullet, UpdateCollision and UpdateEnemy with a chosen clock.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Xunit;

namespace AlienHunter.Tests
{
    public class EnemyTests
    {
        /// <summary>
        /// Builds a GameTime whose total time is the given seconds, with a 1/60-second elapsed
        /// step, so time-based enemy logic sees a clock the test controls.
        /// </summary>
        static GameTime At(double seconds)
        {
            return new GameTime(TimeSpan.FromSeconds(seconds), TimeSpan.FromSeconds(1 / 60.0));
        }

        [Fact]
        public void SniperFiresEachShootRateAndItsLaserHurtsThePlayer()
        {
            using (var game = Started.Game())
            {
                var player = Started.Get<Human>(game, "subject");
                // Places the sniper 33 units below the player, so its lasers reach the player
                // inside the time steps below.
                Started.AddSniper(game, player.Pos + new Vector2(0, 33));
                var lasers = Started.Get<List<Projectile>>(game, "lasers");

                // No laser exists at 0.9 s, but by 1.1 s one hit has taken 15 health (100 to 85),
                // and the next lands between 2.0 s and 2.2 s (85 to 70).
                Started.Call(game, "Update", At(0.9));
                Assert.Empty(lasers);
                Assert.Equal(100, player.Health);

                Started.Call(game, "Update", At(1.1));
                Assert.Equal(85, player.Health);

                Started.Call(game, "Update", At(2.0));
                Assert.Equal(85, player.Health);

                Started.Call(game, "Update", At(2.2));
                Assert.Equal(70, player.Health);
            }
        }

        [Fact]
        public void EnemySeeksAlongItsPathAroundTheWallToThePlayer()
        {
            using (var game = Started.Game())
            {
                var player = Started.Get<Human>(game, "subject");
                var rusher = Started.AddRusher(game, new Vector2(703, 221));

                // Every frame passes the same clock, and the 2000-frame cap keeps a stuck rusher
                // from hanging the test; the assertion then fails instead.
                for (int frame = 0; frame < 2000 && rusher.currentCell != player.currentCell; frame++)
                    Started.Call(game, "Update", At(0));

                Assert.Same(player.currentCell, rusher.currentCell);
            }
        }

        [Fact]
        public void BulletsHurtEnemiesAndDeadEnemiesScore()
        {
            using (var game = Started.Game())
            {
                var player = Started.Get<Human>(game, "subject");
                var rusher = Started.AddRusher(game, new Vector2(300, 50));
                var sniper = Started.AddSniper(game, new Vector2(300, 600));
                var rushers = Started.Get<List<Rusher>>(game, "rushers");
                var snipers = Started.Get<List<Sniper>>(game, "snipers");

                // Each bullet is added at its target's position, so one UpdateCollision hits
                // without the bullet moving. The asserts imply a rusher at 10 health (10 - 5 - 5 =
                // 0) and a sniper at 20 (20 - 30 = -10).
                player.gun = (int)Main.GUN.MACHINEGUN;
                Started.Call(game, "AddBullet", rusher.Pos, 0f);
                Started.Call(game, "AddBullet", rusher.Pos, 0f);
                player.gun = (int)Main.GUN.ROCKET;
                Started.Call(game, "AddBullet", sniper.Pos, 0f);
                Started.Call(game, "UpdateCollision");
                Assert.Equal(0, rusher.Health);
                Assert.Equal(-10, sniper.Health);

                // The rusher at exactly 0 stays in its list while the sniper below 0 is removed,
                // scoring 150.
                Started.Call(game, "UpdateEnemy", At(0));
                Assert.Contains(rusher, rushers);
                Assert.Empty(snipers);
                Assert.Equal(150, Started.Get<int>(game, "score"));

                // A pistol bullet (2 damage) takes the rusher to -2, so it is removed as well and
                // the score rises by 50 to 200.
                player.gun = (int)Main.GUN.PISTOL;
                Started.Call(game, "AddBullet", rusher.Pos, 0f);
                Started.Call(game, "UpdateCollision");
                Started.Call(game, "UpdateEnemy", At(0));
                Assert.Empty(rushers);
                Assert.Equal(200, Started.Get<int>(game, "score"));
            }
        }

        [Fact]
        public void EachWaveIsAGroupOfRushersOrSnipersOnTheMesh()
        {
            using (var game = Started.Game())
            {
                var mesh = Started.Get<Graph.NaviMesh>(game, "naviGraph");
                var rushers = Started.Get<List<Rusher>>(game, "rushers");
                var snipers = Started.Get<List<Sniper>>(game, "snipers");
                bool sawRushers = false, sawSnipers = false;

                for (int wave = 0; wave < 30; wave++)
                {
                    // The lists are cleared before each call so that the counts measure one wave
                    // only.
                    rushers.Clear();
                    snipers.Clear();
                    Started.Call(game, "AddEnemy");

                    if (rushers.Count > 0)
                    {
                        sawRushers = true;
                        Assert.InRange(rushers.Count, 8, 13);
                        Assert.Empty(snipers);
                    }
                    else
                    {
                        sawSnipers = true;
                        Assert.InRange(snipers.Count, 4, 5);
                    }
                    // The cast gives the conditional a common type, because List<Rusher> and
                    // List<Sniper> do not convert to each other; every spawned enemy must lie
                    // inside some mesh cell.
                    foreach (Agent enemy in rushers.Count > 0 ? (IEnumerable<Agent>)rushers : snipers)
                        Assert.NotNull(mesh.getCell(enemy.Pos));
                }
                // Over 30 calls, both wave kinds must turn up at least once.
                Assert.True(sawRushers && sawSnipers);
            }
        }
    }
}
