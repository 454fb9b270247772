/*
 * Tests the player's movement: a forward step, turns that wrap rotation into 0 to 2π, and forward
 * moves that would leave the mesh being refused. Also tests the damage and speed of the projectile
 * each gun fires, and that shots leaving the mesh are removed after a few bullet updates.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using AlienHunter.Graph;
using Xunit;

namespace AlienHunter.Tests
{
    public class PlayerTests
    {
        [Fact]
        public void PlayerMovesTurnsAndStaysOnTheMesh()
        {
            using (var game = Started.Game())
            {
                var player = Started.Get<Human>(game, "subject");
                var mesh = Started.Get<NaviMesh>(game, "naviGraph");

                player.Move(Agent.Direction.FORWARD);
                // One forward step from the start position lands at (50, 253).
                Assert.Equal(new Vector2(50, 253), player.Pos);
                player.Move(Agent.Direction.TURNLEFT);
                // Turning left from 0 wraps to 2π minus MaxTurnRate instead of going negative; the
                // 4 is the decimal precision of the comparison.
                Assert.Equal(2 * Math.PI - Agent.MaxTurnRate, player.rotation, 4);
                player.rotation = 6.25f;
                player.Move(Agent.Direction.TURNRIGHT);
                // 6.25 plus the turn step gives 6.32, which exceeds 2π and is wrapped back down.
                Assert.Equal(6.32 - 2 * Math.PI, player.rotation, 4);

                // Both starts sit on the mesh, facing a direction where one step forward would
                // leave it, so the move is refused and the position stays put.
                foreach (var (start, rotation) in new[] { (new Vector2(149, 200), Math.PI / 2), (new Vector2(1, 200), 3 * Math.PI / 2) })
                {
                    player.Pos = start;
                    player.currentCell = mesh.getCell(start);
                    player.rotation = (float)rotation;
                    player.Move(Agent.Direction.FORWARD);
                    Assert.Equal(start, player.Pos);
                }
            }
        }

        [Fact]
        public void EachGunShootsItsProjectileAndShotsOffTheMeshAreDropped()
        {
            using (var game = Started.Game())
            {
                var player = Started.Get<Human>(game, "subject");
                var bullets = Started.Get<List<Projectile>>(game, "Bullets");

                foreach (var (gun, damage, speed) in new[] { (Main.GUN.PISTOL, 2, 20f), (Main.GUN.MACHINEGUN, 5, 25f), (Main.GUN.ROCKET, 30, 10f) })
                {
                    player.gun = (int)gun;
                    // The last list entry is the bullet just added; its speed is in a private
                    // field and is read by reflection.
                    Started.Call(game, "AddBullet", player.Pos, (float)(3 * Math.PI / 2));
                    Assert.Equal(damage, bullets[bullets.Count - 1].baseDamage);
                    Assert.Equal(speed, Started.Get<float>(bullets[bullets.Count - 1], "projectileMoveSpeed"));
                }

                // Ten updates are enough for every shot to leave the mesh and be dropped.
                for (int frame = 0; frame < 10; frame++)
                    Started.Call(game, "updateBullets");
                Assert.Empty(bullets);
            }
        }
    }
}
