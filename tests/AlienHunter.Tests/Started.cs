/*
 * Helpers that reach into a started Main through reflection, so tests can read and set private
 * fields and call private steps by name. Game must come first: its single frame loads content and
 * fills the fields that the other helpers read.
 */
using System.Collections.Generic;
using System.Reflection;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using AlienHunter.Graph;
using Xunit;

// Every test drives a real game window, and only one may run at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace AlienHunter.Tests
{
    /// <summary>
    /// Reaches a started game's private fields and steps by reflection, as Main joins them.
    /// </summary>
    static class Started
    {
        /// <summary>
        /// Covers public and non-public instance members, so private fields and methods are found
        /// by name.
        /// </summary>
        const BindingFlags Flags = BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public;

        public static Main Game()
        {
            // One frame is run before the game is returned, so textures, the mesh and the player
            // exist.
            var game = new Main();
            game.RunOneFrame();
            return game;
        }

        public static T Get<T>(object owner, string name)
        {
            // A wrong field name makes GetField return null, so the call fails with a
            // NullReferenceException rather than returning a default.
            return (T)owner.GetType().GetField(name, Flags).GetValue(owner);
        }

        public static void Set(object owner, string name, object value)
        {
            owner.GetType().GetField(name, Flags).SetValue(owner, value);
        }

        public static Rusher AddRusher(Main game, Vector2 pos)
        {
            // The rusher is given the mesh cell at its position, its texture and a place in the
            // game's list, so the game's own updates treat it like a spawned enemy.
            var rusher = new Rusher(game, pos, Get<NaviMesh>(game, "naviGraph").getCell(pos));
            rusher.Initialize(Get<Texture2D>(game, "rusherTexture"));
            Get<List<Rusher>>(game, "rushers").Add(rusher);
            return rusher;
        }

        public static Sniper AddSniper(Main game, Vector2 pos)
        {
            // The sniper is set up the same way, with the sniper texture and list.
            var sniper = new Sniper(game, pos, Get<NaviMesh>(game, "naviGraph").getCell(pos));
            sniper.Initialize(Get<Texture2D>(game, "sniperTexture"));
            Get<List<Sniper>>(game, "snipers").Add(sniper);
            return sniper;
        }

        public static object Call(object owner, string name, params object[] args)
        {
            // The method is looked up by name only, so an overloaded name throws an
            // AmbiguousMatchException. Exceptions thrown inside the call arrive wrapped in a
            // TargetInvocationException.
            return owner.GetType().GetMethod(name, Flags).Invoke(owner, args);
        }
    }
}
