using System.Reflection.Emit;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using spread_love.Menu;
using System;
using Microsoft.Xna.Framework.Media;

namespace spread_love
{
    /// <summary>
    /// A clickable menu entry drawn from one texture with an optional label to its right; listeners
    /// subscribe to click.
    /// </summary>
    internal class Button : Component
    {
        //Initialize the variables
        private MouseState _mouseCurrent, _mousePast;

        private Texture2D _texture;

        private SpriteFont _font;

        private bool _isHovering;

        //Set the position, text, the position, and if the button has been pressed
        public Vector2 position { get; set; }
        public Color penColour { get; set; }
        public string text { get; set; }

        public event EventHandler click;
        public bool clicked { get; private set; }

        public Rectangle Rectangle
        {
            // Built fresh from position on every read, so moving the button also moves its hit
            // area; the size is the texture's own pixel size.
            get { return new Rectangle((int)position.X, (int)position.Y, _texture.Width, _texture.Height); }
        }

        public Button(Texture2D texture, SpriteFont font)
        {
            _texture = texture;
            _font = font;
            
            //Text color
            penColour = Game1.Instance.lightGreen;
        }

        public override void Update(GameTime gameTime)
        {
            //Set the mouse position by first setting the position behind it
            _mousePast = _mouseCurrent;
            // The previous frame's state is kept so a click is detected on the release edge, not
            // while the button is held.
            _mouseCurrent = Mouse.GetState();

            //From the position behind it, set the new position
            var mouseRectangle = new Rectangle(_mouseCurrent.X, _mouseCurrent.Y, 1, 1);

            // Cleared every frame so the hover colour drops as soon as the mouse leaves.
            _isHovering = false;

            //Check if the mouse position hovers over the button
            if (mouseRectangle.Intersects(Rectangle))
            {
                _isHovering = true;

                //When ever the mouse position hovers over the button and the left mouse is released, a method is called
                if (_mouseCurrent.LeftButton == ButtonState.Released && _mousePast.LeftButton == ButtonState.Pressed)
                {
                    // Fires once per press-and-release, and only when the release happens over the
                    // button.
                    click?.Invoke(this, new EventArgs());
                }
            }
        }

        //Make so that the button changes colour when the mouse hovers over it
        public override void Draw(GameTime gameTime, SpriteBatch spriteBatch)
        {
            Color colour = Color.Black;
            
            if (_isHovering)
                colour = Game1.Instance.red;
            
            // The texture is tinted, so black is the idle look and red the hovered one.
            spriteBatch.Draw(_texture, Rectangle, colour);

            if (!string.IsNullOrEmpty(text))
            {
                //Width times default, plus the fonts height minus the texture heigth over the 25 default
                spriteBatch.DrawString(_font, text,
                    new Vector2(position.X + _texture.Width, position.Y - (_font.Texture.Height - _texture.Height) / 25),
                    penColour);
            }
        }
    }
}
