/*
 * Checks that a started game sets an 800 by 640 back buffer and a full-health player with a loaded
 * texture. It also checks that calling Clear and then Initialize after a game over gives a fresh
 * game: score 0, full health, a reloaded texture and empty enemy and laser lists.
 */
using System.Collections.Generic;
using Xunit;

namespace AlienHunter.Tests
{
    public class GameTests
    {
        [Fact]
        public void GameStartsLoadsItsContentAndRunsFrames()
        {
            using (var game = Started.Game())
            {
                // Runs one more frame after the one Started.Game already ran.
                game.RunOneFrame();

                Assert.Equal(800, game.GraphicsDevice.PresentationParameters.BackBufferWidth);
                Assert.Equal(640, game.GraphicsDevice.PresentationParameters.BackBufferHeight);
                Assert.Equal(100, Started.Get<Human>(game, "subject").Health);
                Assert.NotNull(Started.Get<Human>(game, "subject").m_Texture);
            }
        }

        [Fact]
        public void RestartAfterGameOverBringsBackAFreshGame()
        {
            using (var game = Started.Game())
            {
                // Zero health, a nonzero score and a live wave are set up so that the next frame
                // ends the game with state that the restart must then wipe.
                Started.Get<Human>(game, "subject").Health = 0;
                Started.Set(game, "score", 200);
                Started.Call(game, "AddEnemy");
                game.RunOneFrame();
                Assert.True(Started.Get<bool>(game, "gameOver"));

                // Clear runs before Initialize, and a frame follows, so the asserts see the state
                // after a full restart.
                Started.Call(game, "Clear");
                Started.Call(game, "Initialize");
                game.RunOneFrame();

                var player = Started.Get<Human>(game, "subject");
                Assert.False(Started.Get<bool>(game, "gameOver"));
                Assert.Equal(100, player.Health);
                Assert.NotNull(player.m_Texture);
                Assert.Equal(0, Started.Get<int>(game, "score"));
                Assert.Empty(Started.Get<List<Rusher>>(game, "rushers"));
                Assert.Empty(Started.Get<List<Sniper>>(game, "snipers"));
                Assert.Empty(Started.Get<List<Projectile>>(game, "lasers"));
            }
        }
    }
}
