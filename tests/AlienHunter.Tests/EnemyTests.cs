using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Xunit;

namespace AlienHunter.Tests
{
    public class EnemyTests
    {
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
                Started.AddSniper(game, player.Pos + new Vector2(0, 33));
                var lasers = Started.Get<List<Projectile>>(game, "lasers");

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

                for (int frame = 0; frame < 2000 && rusher.currentCell != player.currentCell; frame++)
                    Started.Call(game, "Update", At(0));

                Assert.Same(player.currentCell, rusher.currentCell);
            }
        }
    }
}
