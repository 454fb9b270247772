using System;
using System.Collections;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using AlienHunter.Graph;
using Xunit;

namespace AlienHunter.Tests
{
    public class MeshTests
    {
        readonly NaviMesh mesh = new NaviMesh();

        [Fact]
        public void FindPathCrossesTheTopAndEndsAtTheTarget()
        {
            var target = new Vector2(780, 100);
            var path = new Pathfinding().FindPath(mesh.m_navimesh[2], mesh.m_navimesh[11], target);

            Assert.Equal(new List<Vector2> { new Vector2(75, 150), new Vector2(150, 75), new Vector2(375, 75),
                new Vector2(600, 75), new Vector2(700, 75), target }, path);
            Assert.Equal(new List<Vector2> { target },
                new Pathfinding().FindPath(mesh.m_navimesh[7], mesh.m_navimesh[7], target));
        }
    }
}
