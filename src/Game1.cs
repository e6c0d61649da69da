/*
 * Runs the game. It sizes a full-screen back buffer to the display, then at load builds one shared
 * timer and one instance of each screen state. Each frame it forwards Update, PostUpdate and Draw
 * to whichever state is current. Other code switches screens through ChangeState, which only
 * queues the target. The swap happens at the start of the next Update, so the state that asked
 * finishes its frame and is drawn once more. The static Instance exposes the shared random source,
 * screen size, timer and palette.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using System;

namespace spread_love
{
    /// <summary>
    /// This is the main type for your game.
    /// </summary>
    public class Game1 : Game
    {
        GraphicsDeviceManager graphics;
        SpriteBatch spriteBatch;

        public TitleScreenState titleScreen;
        public MenuState mainMenu;
        public GameState mainGame;
        public QuicktimeState quickTimeEvent;
        public ScoreInputState scoreInput;

        private State _stateCurrent, _stateNext;

        /// <summary>
        /// Set in the constructor, before LoadContent builds the states, whose constructors read
        /// the screen size and timer through it.
        /// </summary>
        private static Game1 _instance;
        public static Game1 Instance { get { return _instance; } }

        public Random rnd = new Random();

        public Vector2 screenSize;
        public Timer timer;
        
        public Color darkGrey = new Color(85, 89, 88, 255);
        public Color lightGrey = new Color(197, 195, 198, 255);
        public Color red = new Color(173, 52, 62, 255);
        public Color darkGreen = new Color(136, 204, 141, 255);
        public Color lightGreen = new Color(212, 244, 218, 255);

        public Game1()
        {
            _instance = this;
            graphics = new GraphicsDeviceManager(this);
            // The back buffer takes the desktop mode's resolution, so with full screen on the game
            // renders at native size.
            graphics.PreferredBackBufferWidth = GraphicsAdapter.DefaultAdapter.CurrentDisplayMode.Width;
            graphics.PreferredBackBufferHeight = GraphicsAdapter.DefaultAdapter.CurrentDisplayMode.Height;
            graphics.IsFullScreen = true;
            Content.RootDirectory = "Content";
            graphics.ApplyChanges();
        }

        protected override void Initialize()
        {
            IsMouseVisible = true;
            base.Initialize();
        }

        protected override void LoadContent()
        {
            spriteBatch = new SpriteBatch(GraphicsDevice);

            // Must be set before the states are built below, because the score input constructor
            // centres its text from this value.
            screenSize = new Vector2(GraphicsAdapter.DefaultAdapter.CurrentDisplayMode.Width, GraphicsAdapter.DefaultAdapter.CurrentDisplayMode.Height);

            // Created before the states because the score input constructor reads its elapsed
            // time.
            timer = new Timer();
            titleScreen = new TitleScreenState(this, graphics.GraphicsDevice, Content);
            mainMenu = new MenuState(this, graphics.GraphicsDevice, Content);
            mainGame = new GameState(this, graphics.GraphicsDevice, Content);
            quickTimeEvent = new QuicktimeState(this, graphics.GraphicsDevice, Content);
            scoreInput = new ScoreInputState(this, graphics.GraphicsDevice, Content);

            // Only the title screen starts current; the other states stay idle until ChangeState
            // selects one.
            _stateCurrent = titleScreen;
        }

        protected override void UnloadContent()
        {
        }

        protected override void Update(GameTime gameTime)
        {
            // Allows the game to exit
            if (GamePad.GetState(PlayerIndex.One).Buttons.Back == ButtonState.Pressed
                || Keyboard.GetState().IsKeyDown(Keys.Escape))
                this.Exit();

            // Applying a queued state here, rather than inside ChangeState, keeps a state from
            // being replaced while its own Update is still running.
            if (_stateNext != null)
            {
                _stateCurrent = _stateNext;

                _stateNext = null;
            }

            _stateCurrent.Update(gameTime);
            _stateCurrent.PostUpdate(gameTime);

            base.Update(gameTime);
        }

        public void ChangeState(State state)
        {
            // Only queues the state. Calling twice before the next Update keeps the last one
            // passed, and passing null drops a pending change.
            _stateNext = state;
        }

        protected override void Draw(GameTime gameTime)
        {
            // The whole screen is cleared to the dark grey before each state draws.
            graphics.GraphicsDevice.Clear(darkGrey);

            _stateCurrent.Draw(gameTime, spriteBatch);

            base.Draw(gameTime);
        }
    }
}
