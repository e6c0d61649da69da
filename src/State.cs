/*
 * Base class for every screen. It holds the game, graphics device and content manager, and
 * declares the per-frame Update, PostUpdate and Draw that Game1 calls on the current state in that
 * order.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Input;

namespace spread_love
{
    public abstract class State
    {
        public Game1 game;
        public GraphicsDevice graphicsDevice;
        public ContentManager content;

        /// <summary>
        /// Overwritten by every constructor, so it names the most recently built state, which need
        /// not be the one currently running.
        /// </summary>
        private static State _instance;
        public static State Instance { get { return _instance; } }

        public State(Game1 gameInput, GraphicsDevice graphicsDeviceInput, ContentManager contentInput)
        {
            _instance = this;
            game = gameInput;
            graphicsDevice = graphicsDeviceInput;
            content = contentInput;
        }

        public abstract void Update(GameTime gameTime);
        public abstract void PostUpdate(GameTime gameTime);
        public abstract void Draw(GameTime gameTime, SpriteBatch spriteBatch);
    }
}
