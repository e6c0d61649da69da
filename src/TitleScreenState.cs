/*
 * Shows the opening title screen. It draws a cat picture, the game title, a prompt and a small
 * credits line, all at positions scaled from the screen size. Each frame it polls the keyboard and
 * moves on to the main menu once the space key is down. Beyond the loaded assets and fixed
 * strings, it keeps no state between frames.
 */
using System;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace spread_love
{
    public class TitleScreenState : State
    {
        private Texture2D _texture;

        private SpriteFont _titleFont;
        private SpriteFont _subheadingFont;

        private String _title;
        private String _subheading;
        private String _impressum;

        private Color _titlePenColour;
        private Color _subheadPenColour;

        //Eingabe
        private Input _input = new Input()
        {
            Space = Microsoft.Xna.Framework.Input.Keys.Space
        };

        public TitleScreenState(Game1 gameInput, GraphicsDevice graphicsDeviceInput, ContentManager contentInput) : base(gameInput, graphicsDeviceInput, contentInput)
        {
            _texture = content.Load<Texture2D>("Graphics/Cat");

            _titleFont = content.Load<SpriteFont>("Fonts/Caveat-Bold");
            _subheadingFont = content.Load<SpriteFont>("Fonts/Montaga-Regular");

            _title = "spread love";

            _subheading = "Press Space";

            _impressum = "Alex Example|STU00000|DEV-A";

            _titlePenColour = Game1.Instance.lightGreen;
            _subheadPenColour = Game1.Instance.lightGrey;

        }

        public override void Update(GameTime gameTime)
        {
            // This checks whether the key is down now, not for a fresh press. A space key already
            // held when this screen appears switches at once.
            if (Microsoft.Xna.Framework.Input.Keyboard.GetState().IsKeyDown(_input.Space))
            {
                game.ChangeState(Game1.Instance.mainMenu);
            }
        }

        public override void PostUpdate(GameTime gameTime)
        {
            
        }

        public override void Draw(GameTime gameTime, SpriteBatch spriteBatch)
        {
            // The default Begin sorts deferred, so the layer depth of 1 passed below has no
            // effect. Items are drawn in call order, the picture first.
            spriteBatch.Begin();
            // Draws the texture at twice its size, with its top-left corner at an eighth of the
            // width and a fifth of the height.
            spriteBatch.Draw(_texture, new Vector2(Game1.Instance.screenSize.X / 8, Game1.Instance.screenSize.Y / 5), null, Color.White, 0, Vector2.Zero, 2, SpriteEffects.None, 1);

            spriteBatch.DrawString(_titleFont, _title, new Vector2(Game1.Instance.screenSize.X / 2, Game1.Instance.screenSize.Y / 3 * 1), _titlePenColour, 0, Vector2.Zero, 0.8f, SpriteEffects.None, 1);

            spriteBatch.DrawString(_subheadingFont, _subheading, new Vector2(Game1.Instance.screenSize.X / 3 * 2, Game1.Instance.screenSize.Y / 3 * 2), _subheadPenColour, 0, Vector2.Zero, 0.7f, SpriteEffects.None, 1);

            // Drawn at the top-left corner at a quarter of the font size as a small credits line.
            spriteBatch.DrawString(_subheadingFont, _impressum, Vector2.Zero, _subheadPenColour, 0, Vector2.Zero, 0.25f, SpriteEffects.None, 1);

            spriteBatch.End();
        }
    }
}
