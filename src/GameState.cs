using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace spread_love
{
    /// <summary>
    /// The playing field: one cat and a fixed set of villains, each paired with its own view.
    /// </summary>
    public class GameState : State
    {
        //Initialize the variables
        private Texture2D _spritePlayer;
        private Texture2D _spriteVillain;
        private Texture2D _spriteView;
        
        //The list of all sprites in the game
        private List<Sprite> _sprites;
        
        //How many villains there will be
        private int _numberOfVillains;
        
        //The array that holds the villains
        private Villain[] _villains;
        
        //The array that holds the Views of each villain
        private View[] _view;
        
        //The cat. The player
        private Player _cat;

        //The GameState, here is everything drawn and where you set the movements, input etc.
        public GameState(Game1 game, GraphicsDevice graphicsDevice, ContentManager content) : base(game, graphicsDevice, content)
        {
            // Each construction starts the shared timer, so creating this state again resumes the
            // same timer without resetting it.
            Game1.Instance.timer.Start();
            
            //Initialize the number of villains and set the size of the arrays
            _numberOfVillains = 3;
            // Both arrays share this length; index i of one belongs with index i of the other.
            _villains = new Villain[_numberOfVillains];
            _view = new View[_numberOfVillains];
            
            //Set the sprites by using the textures from the content folder
            _spritePlayer = this.content.Load<Texture2D>("Graphics/Character_Player");
            _spriteVillain = this.content.Load<Texture2D>("Graphics/Character_Villain");
            _spriteView = this.content.Load<Texture2D>("Graphics/Character_View");
            
            //The cat. The player
            _cat = new Player(_spritePlayer)
            {
                position = new Vector2(30, 50),
                input = new Input()
                {
                    Up = Keys.W,
                    Down = Keys.S,
                    Left = Keys.A,
                    Right = Keys.D
                },
                speed = 200
            };

            //Create all characters!
            for (var i = 0; i < _numberOfVillains; i++)
            {
                //Set the villains
                _villains[i] = new Villain(_spriteVillain)
                {
                    position = new Vector2(Game1.Instance.rnd.Next(0, (int)Game1.Instance.screenSize.X),
                        Game1.Instance.rnd.Next(0, (int)Game1.Instance.screenSize.Y)),
                    characterSize = new Vector2(_spritePlayer.Width, _spritePlayer.Height),
                    speed = 50,
                    MiseryMax = 200,
                    Misery = 200,
                    Stamina = 3,
                    StaminaMax = 3,
                    Reset = 200,
                    
                    //Villain has all villains in order to get their view
                    villainsArr = _villains
                };
                
                //Set the Views
                _view[i] = new View(_spriteView)
                {
                    StrengthMax = 200,
                    Strength = 200,
                    
                    //The view knows which villain it is meant for
                    villain = _villains[i],
                    ShowView = true,
                    Color = Game1.Instance.lightGrey
                };
                
                //The villain knows which view they have!
                _villains[i].view = _view[i];
            }

            //Add the sprites to the list
            _sprites = new List<Sprite>()
            {
                _cat, _villains[0], _villains[1], _villains[2], _view[0], _view[1], _view[2]
            };

        }
        
        //Update the sprite positions
        public override void Update(GameTime gameTime)
        {
            foreach (var sprite in _sprites)
            {
                // Every sprite gets the full list so it can check itself against the others.
                sprite.Update(gameTime, _sprites);
            }
        }

        public override void PostUpdate(GameTime gameTime)
        {
        }

        //Draw the sprites
        public override void Draw(GameTime gameTime, SpriteBatch spriteBatch)
        {
            spriteBatch.Begin();

            foreach (var sprite in _sprites)
            {
                sprite.Draw(spriteBatch);
            }

            spriteBatch.End();
        }
    }
}
