/*
 * Builds the main menu from three buttons that share one texture and font. They sit at a third of
 * the screen width, at one, two and three quarters of its height. Each button's click event is
 * wired to a handler that switches state or exits the game. Update and Draw forward each frame to
 * every button in list order, and Draw wraps them in a single sprite batch.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;

//Create the menu
namespace spread_love
{
    public class MenuState : State
    {
        private List<Component> _components;

        //All the different buttons for quitting, starting and viewing the highscore
        public MenuState(Game1 game, GraphicsDevice graphicsDevice, ContentManager content) : base(game, graphicsDevice, content)
        {
            var texture = content.Load<Texture2D>("Graphics/Menu_Paw");
            var font = content.Load<SpriteFont>("Fonts/IMFellDWPica-Regular");

            //Start button
            var buttonStart = new Button(texture, font)
            {
                position = new Vector2(Game1.Instance.screenSize.X / 3, Game1.Instance.screenSize.Y / 4),
                text = "Start"
            };

            // The handler runs from inside Button.Update when the left mouse button is released
            // over the button after being pressed the frame before.
            buttonStart.click += ButtonStart_click;

            //HighScore button
            var buttonHighscore = new Button(texture, font)
            {
                position = new Vector2(Game1.Instance.screenSize.X / 3,
                    Game1.Instance.screenSize.Y * 2 / 4), 
                text = "HighScore"
            };

            buttonHighscore.click += ButtonHighscore_click;

            //Exit button
            var buttonExit = new Button(texture, font)
            {
                position = new Vector2(Game1.Instance.screenSize.X / 3,
                    Game1.Instance.screenSize.Y * 3 / 4), 
                text = "Quit"
            };

            buttonExit.click += ButtonExit_click;

            _components = new List<Component>()
            {
                buttonStart,
                buttonHighscore,
                buttonExit
            };
        }

        //The different methods for when the buttons are pressed
        private void ButtonStart_click(object sender, EventArgs e)
        {
            // Reuses the state object held on Game1.Instance instead of constructing a new game
            // state here.
            game.ChangeState(Game1.Instance.mainGame);
        }

        private void ButtonHighscore_click(object sender, EventArgs e)
        {
            // A fresh highscore state is built on every click, passing along this menu's game,
            // device and content manager.
            game.ChangeState(new Menu.HighscoreState(game, graphicsDevice, content));
        }
        
        private void ButtonExit_click(object sender, EventArgs e)
        {
            game.Exit();
        }
        
        //Update the button position
        public override void Update(GameTime gameTime)
        {
            foreach (var componenet in _components)
            {
                componenet.Update(gameTime);
            }
        }

        /// <summary>
        /// Nothing to do after Update, since each button tracks its own current and previous mouse
        /// state.
        /// </summary>
        public override void PostUpdate(GameTime gameTime)
        {
        }
        
        //Set the state
        public override void Draw(GameTime gameTime, SpriteBatch spriteBatch)
        {
            spriteBatch.Begin();

            foreach (var componenet in _components)
            {
                componenet.Draw(gameTime, spriteBatch);
            }

            spriteBatch.End();
        }
    }
}
