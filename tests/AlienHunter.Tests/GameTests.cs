using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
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
                game.RunOneFrame();

                Assert.Equal(800, game.GraphicsDevice.PresentationParameters.BackBufferWidth);
                Assert.Equal(640, game.GraphicsDevice.PresentationParameters.BackBufferHeight);
                Assert.Equal(100, Started.Get<Human>(game, "subject").Health);
                Assert.NotNull(Started.Get<Human>(game, "subject").m_Texture);
            }
        }
    }
}
