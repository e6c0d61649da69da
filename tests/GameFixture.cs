using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Xunit;

namespace spread_love.Tests
{
    /// <summary>
    /// One Game1 for the whole test run (SDL opens one window a process), started in a folder of its
    /// own so scores.xml is written there. Keys are handed to MonoGame's keyboard state; the mouse is
    /// the X server's pointer, moved and pressed with xdotool.
    /// </summary>
    public sealed class GameFixture : IDisposable
    {
        private const BindingFlags Private = BindingFlags.NonPublic | BindingFlags.Instance;

        public readonly Game1 Game;
        private readonly object _platform;
        private readonly string _folder;

        public GameFixture()
        {
            _folder = Directory.CreateTempSubdirectory("spread_love").FullName;
            Directory.SetCurrentDirectory(_folder);
            Game = new Game1();
            _platform = typeof(Game).GetField("Platform", Private).GetValue(Game);
            // Runs Initialize and LoadContent, which build every state.
            Game.RunOneFrame();
        }

        public State Current => Get<State>(Game, "_stateCurrent");

        public static void Hold(params Keys[] keys) =>
            typeof(Keyboard).GetMethod("SetKeys", BindingFlags.NonPublic | BindingFlags.Static)
                .Invoke(null, new object[] { new List<Keys>(keys) });

        /// <summary>
        /// Runs one frame with these keys held. A change of state asked for in a frame is applied at
        /// the start of the next one. SDL's events are pumped first, as Game.Run's loop does, so
        /// that SDL reads the pointer again.
        /// </summary>
        public void Frame(params Keys[] keys)
        {
            Hold(keys);
            _platform.GetType().GetMethod("SdlRunLoop", Private).Invoke(_platform, null);
            Game.RunOneFrame();
        }

        /// <summary>
        /// Presses and releases the left button over the given point, a frame each, then runs the
        /// frame that applies a change of state. The fullscreen window lies at the screen's origin.
        /// </summary>
        public void Click(Point at)
        {
            Process.Start("xdotool", $"mousemove {at.X} {at.Y} mousedown 1").WaitForExit();
            Frame();
            Process.Start("xdotool", "mouseup 1").WaitForExit();
            Frame();
            Frame();
        }

        /// <summary>
        /// Whether Game.Exit has been called since the last check; the request is dropped so the
        /// game runs on.
        /// </summary>
        public bool TakeExit()
        {
            var exiting = _platform.GetType().GetField("_isExiting", Private);
            var requested = (int)exiting.GetValue(_platform) > 0;
            exiting.SetValue(_platform, 0);
            return requested;
        }

        public void Show(State state)
        {
            Game.ChangeState(state);
            Frame();
        }

        /// <summary>
        /// Builds a new field as LoadContent does, with its villains far off the screen, out of the
        /// cat's way.
        /// </summary>
        public GameState NewRound()
        {
            var field = Game.mainGame = new GameState(Game, Game.GraphicsDevice, Game.Content);
            var villains = Villains(field);
            for (int i = 0; i < villains.Length; i++)
                villains[i].position = new Vector2(-5000, -5000 * (i + 1));
            return field;
        }

        public static Villain[] Villains(GameState field) => Get<Villain[]>(field, "_villains");

        public static Player Cat(GameState field) => Get<Player>(field, "_cat");

        /// <summary>
        /// Sets the villain walking from a point: 0 up, 1 down, 2 left, 3 right.
        /// </summary>
        public static void Walk(Villain villain, int direction, Vector2 from)
        {
            villain.position = from;
            villain.Reset = 100;
            Set(villain, "_move", false);
            Set(villain, "_direction", direction);
        }

        /// <summary>
        /// The villain walks right from (100, 100); its cone lies ahead of it at (150, 125).
        /// </summary>
        public void Catch(GameState field, Villain villain, Vector2 cat)
        {
            Walk(villain, 3, new Vector2(100, 100));
            Cat(field).position = cat;
            Frame();
            Frame();
            Assert.Same(Game.quickTimeEvent, Current);
        }

        public void Mash()
        {
            for (int i = 0; i < 100 && Current == Game.quickTimeEvent; i++)
            {
                Frame(Keys.Space);
                Frame();
            }
        }

        public static T Get<T>(object owner, string field) => (T)owner.GetType().GetField(field, Private).GetValue(owner);

        public static void Set(object owner, string field, object value) => owner.GetType().GetField(field, Private).SetValue(owner, value);

        public void Dispose()
        {
            Game.Dispose();
            Directory.SetCurrentDirectory(Path.GetTempPath());
            Directory.Delete(_folder, true);
        }
    }

    [CollectionDefinition("game")]
    public class GameCollection : ICollectionFixture<GameFixture>
    {
    }
}
