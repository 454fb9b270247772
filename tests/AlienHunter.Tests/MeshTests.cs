/*
 * Tests the navigation mesh built by a new NaviMesh and the Pathfinding search over it: cell
 * lookup, one-step neighbour moves and waypoint paths. It also tests an agent's wall feelers and
 * nearby-agent activation against a single wall. xUnit builds a new instance of the class for each
 * test, so every test gets its own mesh.
 */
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
            // From cell 2 to cell 11, the path is a list of points that always ends with the
            // target itself.
            var path = new Pathfinding().FindPath(mesh.m_navimesh[2], mesh.m_navimesh[11], target);

            Assert.Equal(new List<Vector2> { new Vector2(75, 150), new Vector2(150, 75), new Vector2(375, 75),
                new Vector2(600, 75), new Vector2(700, 75), target }, path);
            // When the start and goal cells are the same, the path is only the target.
            Assert.Equal(new List<Vector2> { target },
                new Pathfinding().FindPath(mesh.m_navimesh[7], mesh.m_navimesh[7], target));
        }

        [Fact]
        public void GetCellFindsInsideAndEdgePointsButNoneInTheHole()
        {
            Assert.Same(mesh.m_navimesh[0], mesh.getCell(new Vector2(30, 30)));
            // (75, 150) is a point on a cell edge and must still resolve to cell 2; (300, 200)
            // lies in the hole, where no cell matches.
            Assert.Same(mesh.m_navimesh[2], mesh.getCell(new Vector2(75, 150)));
            Assert.Null(mesh.getCell(new Vector2(300, 200)));
        }

        [Fact]
        public void ContainsStepsOneNeighbourAtMost()
        {
            NaviCell cell = mesh.m_navimesh[2];
            // Contains takes the cell by ref and moves it to the neighbour holding the point, here
            // cell 1.
            Assert.True(cell.Contains(ref cell, new Vector2(100, 140)));
            Assert.Same(mesh.m_navimesh[1], cell);

            cell = mesh.m_navimesh[2];
            // (30, 30) lies in cell 0, which one step from cell 2 does not reach, so the result is
            // false and the cell is left unchanged.
            Assert.False(cell.Contains(ref cell, new Vector2(30, 30)));
            Assert.Same(mesh.m_navimesh[2], cell);
        }

        [Fact]
        public void SensorsMeasureTheWallAndPlaceNearbyAgents()
        {
            using (var game = new Main())
            {
                var agent = new Agent(game, new Vector2(170, 100), mesh.getCell(new Vector2(170, 100)), Entity.EntityType.ENEMYTYPE);
                agent.rotation = (float)(Math.PI / 2);
                // One Update at the new rotation is run before the sensors are read.
                agent.Update(new GameTime());
                // The two other agents sit 50 units either side along x; their null cells matter
                // less here, as only their positions are compared.
                var ahead = new Agent(game, new Vector2(220, 100), null, Entity.EntityType.ENEMYTYPE);
                var behind = new Agent(game, new Vector2(120, 100), null, Entity.EntityType.ENEMYTYPE);

                agent.UpdateSensors(new ArrayList { new Wall(game, new Vector2(150, 150), 450, 150) },
                    new List<Agent> { agent, ahead, behind });

                // Feelers 0 and 2 read 100 and feeler 1 reads about 70, with the range allowing
                // for float rounding; the agent's own entry in the list does not raise its
                // activation.
                Assert.Equal(100, agent.wallDistance[0]);
                Assert.InRange(agent.wallDistance[1], 69, 71);
                Assert.Equal(100, agent.wallDistance[2]);
                Assert.Equal(new[] { 1, 0, 1, 0 }, agent.activation);
            }
        }
    }
}
