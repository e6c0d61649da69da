/*
 * Entry point: creates the game, runs its loop until exit, then disposes it.
 */
using Microsoft.Xna.Framework;
using System;

namespace spread_love
{
    public static class Program
    {
        [STAThread]
        static void Main()
        {
            using (var game = new Game1())
                game.Run();
        }
    }
}
