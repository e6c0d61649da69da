using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;

//Responsible for the Quicktime event
namespace spread_love
{
    /// <summary>
    /// The key-mashing screen; set either Villain or View before SetTexture, and the villain wins
    /// if both are set.
    /// </summary>
    public class QuicktimeState : State
    {
        //The reload time
        private float _reload;

        //The font for the text
        private SpriteFont _font;

        //The text that will be displayed
        private string _text;
        
        /// <summary>
        /// While set, mashing lowers Misery, which cheers the villain up.
        /// </summary>
        private Villain _villain;

        public Villain Villain
        {
            get
            {
                return _villain;
            }
            set
            {
                _villain = value;
            }
        }

        /// <summary>
        /// Used only when no villain is set; mashing lowers Strength, which frees the cat.
        /// </summary>
        private View _view;

        public View View
        {
            get
            {
                return _view;
            }
            set
            {
                _view = value;
            }
        }

        //Space is the key that the player can press during Quicktime
        private Input _input = new Input()
        {
            Space = Keys.Space
        };
        
        //Make sure the reduce is only done once per keypress
        private bool _reduce = true;
        
        //In charge of the capacity bar
        private Rectangle _capacityBar;
        private Texture2D _capacityTexture;
        private Texture2D _textureCat;

        public QuicktimeState(Game1 game, GraphicsDevice graphicsDevice, ContentManager content) :
            base(game, graphicsDevice, content)
        {
            _capacityTexture = content.Load<Texture2D>("Graphics/Quicktime_CapacityBar");
            _font = content.Load<SpriteFont>("fonts/Montaga-Regular");
            _textureCat = content.Load<Texture2D>("Graphics/Cat");
        }

        //Set the adjustments according to if it is the villains bar or the Views
        public void SetTexture()
        {
            // Centres the bar around its value, e.g. Misery 200 moves it left 100 px and makes it
            // 400 px wide.
            if (_villain != null)
            {
                _text = "Press Space to cuddle <3";
                _capacityBar = new Rectangle(
                    ((int) Game1.Instance.screenSize.X - _capacityTexture.Width) / 2 - _villain.Misery / 2,
                    (int) Game1.Instance.screenSize.Y / 2,
                    _villain.Misery * 2,
                    50
                );
            }
            else if (_view != null)
            {
                _text = "Press Space to free yourself";
                _capacityBar = new Rectangle(
                    ((int) Game1.Instance.screenSize.X - _capacityTexture.Width) / 2 - _view.Strength / 2,
                    (int) Game1.Instance.screenSize.Y / 2,
                    _view.Strength * 2,
                    50
                );
            }
        }

        //Update the bar, depending on if it is the villain
        public override void Update(GameTime gameTime)
        {
            // When the bar is already empty nothing changes, including its width.
            if ((_villain != null && _villain.Misery > 0) || (_view != null && _view.Strength > 0))
            {
                bool keypress = Keyboard.GetState().IsKeyDown(_input.Space);

                //"Kill" the bar
                if (keypress && _reduce)
                {
                    if (_villain != null && _reduce)
                    {
                        // Each press takes a twentieth of the maximum, so a full 200 bar takes 20
                        // presses.
                        _villain.Misery -= _villain.MiseryMax / 20;
                        
                        //If the bar is empty the quicktime ends and the Villain gets reset, and loses a stamina
                        if (_villain.Misery <= 0)
                        {
                           // The state change happens before the reset, but the reset still runs
                           // in this same update.
                           game.ChangeState(Game1.Instance.mainGame);
                           _villain.Misery = _villain.MiseryMax;
                           // Stamina goes down once per cheered-up round.
                           _villain.Stamina--;
                           _villain = null;
                        }
                        
                    }
                    else if (_view != null && _reduce)
                    {
                        _view.Strength -= _view.StrengthMax / 20;
                        
                        //If the bar is empty the quicktime ends and the View gets reset
                        if (_view.Strength <= 0)
                        {
                            _view.Strength = _view.StrengthMax;
                            // Strength is refilled first, so the next capture starts full.
                            game.ChangeState(Game1.Instance.mainGame);
                            _view = null;
                        }
                    }

                    _reduce = false;
                }
                //If the key can be pressed, make so the bar increases
                else if (!keypress || !_reduce)
                {
                    // About 0.7 per frame, so the bar grows back by 1 every second frame when not
                    // pressed.
                    _reload += 0.7f;
                    if (_reload >= 1)
                    {
                        //Make so the bar doesn't go over its max
                        if (_villain != null && _villain.Misery < _villain.MiseryMax)
                        {
                            _villain.Misery += 1;
                        }
                        else if (_view != null && _view.Strength < _view.StrengthMax)
                        {
                            _view.Strength += 1;
                        }

                        _reload = 0;
                    }

                    if (!keypress)
                    {
                        // Letting go of space enables the next press.
                        _reduce = true;
                    }
                }

                //Set the visuals of the bar
                if (_villain != null)
                {
                    // Width follows the value at 2 px per point, matching SetTexture.
                    _capacityBar.Width = _villain.Misery * 2;
                }
                else if (_view != null)
                {
                    _capacityBar.Width = _view.Strength * 2;
                }
            }
        }

        public override void PostUpdate(GameTime gameTime)
        {
        }

        //Draw the bar and it's content
        public override void Draw(GameTime gameTime, SpriteBatch spriteBatch)
        {
            spriteBatch.Begin();
            spriteBatch.Draw(_textureCat,
                new Vector2(Game1.Instance.screenSize.X / 2, Game1.Instance.screenSize.Y / 3),
                null,
                Color.White,
                0f,
                new Vector2(_textureCat.Width / 2, _textureCat.Height / 2),
                2f,
                SpriteEffects.None,
                1f);
            // _capacityBar is used as a source rectangle of the texture, so the drawn width
            // follows the value.
            spriteBatch.Draw(_capacityTexture,
                new Vector2(Game1.Instance.screenSize.X / 3, Game1.Instance.screenSize.Y / 3 * 2),
                _capacityBar,
                Color.White);
            spriteBatch.DrawString(_font, _text, new Vector2(Game1.Instance.screenSize.X / 4, Game1.Instance.screenSize.Y / 4 * 3 ),Color.Black);
            spriteBatch.End();
        }
    }
}
