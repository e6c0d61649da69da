/*
 * Collects the player's name after a round. Each letter key from A to Z has its own flag, so a
 * letter is appended once, on release, however long the key is held. Backspace resets the entry to
 * the prompt prefix. After the keys are read each frame, the text is re-centred on screen. Enter
 * stores a score pairing the typed name with the shared timer's elapsed seconds, saves the score
 * manager and queues a highscore screen. Game1 builds this state at load time, and the villains
 * switch to it once every villain's stamina is spent.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using spread_love.Menu;
using System;

namespace spread_love
{
    public class ScoreInputState : State
    {
        SpriteFont _font;
        /// <summary>
        /// Full line shown on screen: the prefix followed by the typed letters. The name is
        /// recovered by removing the prefix.
        /// </summary>
        string _text;
        string _textPre;
        /// <summary>
        /// Top-left corner of the drawn text, recomputed every Update so the line stays centred as
        /// it grows.
        /// </summary>
        Vector2 _position;
        Color _penColour;
        double _time;
        /// <summary>
        /// Obtained once in the constructor, so every Enter adds to this same instance before it is
        /// saved.
        /// </summary>
        ScoreManager _scoreManager;

        /// <summary>
        /// One flag per key. A flag is true from the frame its key is seen down until the frame it
        /// is seen up, when the letter is appended and the flag cleared.
        /// </summary>
        bool keyPressedA = false;
        bool keyPressedB = false;
        bool keyPressedC = false;
        bool keyPressedD = false;
        bool keyPressedE = false;
        bool keyPressedF = false;
        bool keyPressedG = false;
        bool keyPressedH = false;
        bool keyPressedI = false;
        bool keyPressedJ = false;
        bool keyPressedK = false;
        bool keyPressedL = false;
        bool keyPressedM = false;
        bool keyPressedN = false;
        bool keyPressedO = false;
        bool keyPressedP = false;
        bool keyPressedQ = false;
        bool keyPressedR = false;
        bool keyPressedS = false;
        bool keyPressedT = false;
        bool keyPressedU = false;
        bool keyPressedV = false;
        bool keyPressedW = false;
        bool keyPressedX = false;
        bool keyPressedY = false;
        bool keyPressedZ = false;
        bool keyPressedBack = false;

        public ScoreInputState(Game1 gameInput, GraphicsDevice graphicsDeviceInput, ContentManager content) : base(gameInput, graphicsDeviceInput, content)
        {
            // Starts at the screen centre; Update replaces it with a position based on the text's
            // measured size before the first draw.
            _position = new Vector2(Game1.Instance.screenSize.X / 2, Game1.Instance.screenSize.Y / 2);
            _penColour = Game1.Instance.lightGreen;
            // The font must exist in the content pipeline under this asset name, or the content
            // manager throws when loading it.
            _font = content.Load<SpriteFont>("Fonts/Montaga-Regular");
            _textPre = "Your Name: ";
            // The entry starts as the bare prefix, which is also what Backspace restores.
            _text = _textPre;
            _time = Game1.Instance.timer.TimeSpan().TotalSeconds;
            _scoreManager = ScoreManager.Load();
        }
        
        /// <summary>
        /// All keys are polled every frame. No text is added while a key is held, only when it
        /// comes back up.
        /// </summary>
        public override void Update(GameTime gameTime)
        {
            #region Keys

            // Press half of the edge detection: records that A went down without adding text yet.
            if (Keyboard.GetState().IsKeyDown(Keys.A))
            {
                if (!keyPressedA)
                {
                    keyPressedA = true;
                }
            }
            // Release half: fires once when A is up and the flag is still set, so holding A for 30
            // frames and then letting go appends exactly one "a".
            if (Keyboard.GetState().IsKeyUp(Keys.A))
            {
                if (keyPressedA)
                {
                    // Letters are always lowercase because Shift is never read.
                    _text += "a";
                    keyPressedA = false;
                }
            }

            // Keys are handled in alphabetical order, so two keys released in the same frame are
            // appended alphabetically: letting go of B and A together yields "ab".
            if (Keyboard.GetState().IsKeyDown(Keys.B))
            {
                if (!keyPressedB)
                {
                    keyPressedB = true;
                }
            }
            if (Keyboard.GetState().IsKeyUp(Keys.B))
            {
                if (keyPressedB)
                {
                    _text += "b";
                    keyPressedB = false;
                }
            }

            if (Keyboard.GetState().IsKeyDown(Keys.C))
            {
                if (!keyPressedC)
                {
                    keyPressedC = true;
                }
            }
            if (Keyboard.GetState().IsKeyUp(Keys.C))
            {
                if (keyPressedC)
                {
                    _text += "c";
                    keyPressedC = false;
                }
            }

            if (Keyboard.GetState().IsKeyDown(Keys.D))
            {
                if (!keyPressedD)
                {
                    keyPressedD = true;
                }
            }
            if (Keyboard.GetState().IsKeyUp(Keys.D))
            {
                if (keyPressedD)
                {
                    _text += "d";
                    keyPressedD = false;
                }
            }

            if (Keyboard.GetState().IsKeyDown(Keys.E))
            {
                if (!keyPressedE)
                {
                    keyPressedE = true;
                }
            }
            if (Keyboard.GetState().IsKeyUp(Keys.E))
            {
                if (keyPressedE)
                {
                    _text += "e";
                    keyPressedE = false;
                }
            }

            if (Keyboard.GetState().IsKeyDown(Keys.F))
            {
                if (!keyPressedF)
                {
                    keyPressedF = true;
                }
            }
            if (Keyboard.GetState().IsKeyUp(Keys.F))
            {
                if (keyPressedF)
                {
                    _text += "f";
                    keyPressedF = false;
                }
            }

            if (Keyboard.GetState().IsKeyDown(Keys.G))
            {
                if (!keyPressedG)
                {
                    keyPressedG = true;
                }
            }
            if (Keyboard.GetState().IsKeyUp(Keys.G))
            {
                if (keyPressedG)
                {
                    _text += "g";
                    keyPressedG = false;
                }
            }

            if (Keyboard.GetState().IsKeyDown(Keys.H))
            {
                if (!keyPressedH)
                {
                    keyPressedH = true;
                }
            }
            if (Keyboard.GetState().IsKeyUp(Keys.H))
            {
                if (keyPressedH)
                {
                    _text += "h";
                    keyPressedH = false;
                }
            }

            if (Keyboard.GetState().IsKeyDown(Keys.I))
            {
                if (!keyPressedI)
                {
                    keyPressedI = true;
                }
            }
            if (Keyboard.GetState().IsKeyUp(Keys.I))
            {
                if (keyPressedI)
                {
                    _text += "i";
                    keyPressedI = false;
                }
            }

            if (Keyboard.GetState().IsKeyDown(Keys.J))
            {
                if (!keyPressedJ)
                {
                    keyPressedJ = true;
                }
            }
            if (Keyboard.GetState().IsKeyUp(Keys.J))
            {
                if (keyPressedJ)
                {
                    _text += "j";
                    keyPressedJ = false;
                }
            }

            // Each block repeats the same two-step pattern with its own flag. Supporting another
            // key means adding a flag field and a block like this.
            if (Keyboard.GetState().IsKeyDown(Keys.K))
            {
                if (!keyPressedK)
                {
                    keyPressedK = true;
                }
            }
            if (Keyboard.GetState().IsKeyUp(Keys.K))
            {
                if (keyPressedK)
                {
                    _text += "k";
                    keyPressedK = false;
                }
            }

            if (Keyboard.GetState().IsKeyDown(Keys.L))
            {
                if (!keyPressedL)
                {
                    keyPressedL = true;
                }
            }
            if (Keyboard.GetState().IsKeyUp(Keys.L))
            {
                if (keyPressedL)
                {
                    _text += "l";
                    keyPressedL = false;
                }
            }

            if (Keyboard.GetState().IsKeyDown(Keys.M))
            {
                if (!keyPressedM)
                {
                    keyPressedM = true;
                }
            }
            if (Keyboard.GetState().IsKeyUp(Keys.M))
            {
                if (keyPressedM)
                {
                    _text += "m";
                    keyPressedM = false;
                }
            }

            if (Keyboard.GetState().IsKeyDown(Keys.N))
            {
                if (!keyPressedN)
                {
                    keyPressedN = true;
                }
            }
            if (Keyboard.GetState().IsKeyUp(Keys.N))
            {
                if (keyPressedN)
                {
                    _text += "n";
                    keyPressedN = false;
                }
            }

            if (Keyboard.GetState().IsKeyDown(Keys.O))
            {
                if (!keyPressedO)
                {
                    keyPressedO = true;
                }
            }
            if (Keyboard.GetState().IsKeyUp(Keys.O))
            {
                if (keyPressedO)
                {
                    _text += "o";
                    keyPressedO = false;
                }
            }

            if (Keyboard.GetState().IsKeyDown(Keys.P))
            {
                if (!keyPressedP)
                {
                    keyPressedP = true;
                }
            }
            if (Keyboard.GetState().IsKeyUp(Keys.P))
            {
                if (keyPressedP)
                {
                    _text += "p";
                    keyPressedP = false;
                }
            }

            if (Keyboard.GetState().IsKeyDown(Keys.Q))
            {
                if (!keyPressedQ)
                {
                    keyPressedQ = true;
                }
            }
            if (Keyboard.GetState().IsKeyUp(Keys.Q))
            {
                if (keyPressedQ)
                {
                    _text += "q";
                    keyPressedQ = false;
                }
            }

            if (Keyboard.GetState().IsKeyDown(Keys.R))
            {
                if (!keyPressedR)
                {
                    keyPressedR = true;
                }
            }
            if (Keyboard.GetState().IsKeyUp(Keys.R))
            {
                if (keyPressedR)
                {
                    _text += "r";
                    keyPressedR = false;
                }
            }

            if (Keyboard.GetState().IsKeyDown(Keys.S))
            {
                if (!keyPressedS)
                {
                    keyPressedS = true;
                }
            }
            if (Keyboard.GetState().IsKeyUp(Keys.S))
            {
                if (keyPressedS)
                {
                    _text += "s";
                    keyPressedS = false;
                }
            }

            if (Keyboard.GetState().IsKeyDown(Keys.T))
            {
                if (!keyPressedT)
                {
                    keyPressedT = true;
                }
            }
            if (Keyboard.GetState().IsKeyUp(Keys.T))
            {
                if (keyPressedT)
                {
                    _text += "t";
                    keyPressedT = false;
                }
            }

            if (Keyboard.GetState().IsKeyDown(Keys.U))
            {
                if (!keyPressedU)
                {
                    keyPressedU = true;
                }
            }
            if (Keyboard.GetState().IsKeyUp(Keys.U))
            {
                if (keyPressedU)
                {
                    _text += "u";
                    keyPressedU = false;
                }
            }

            if (Keyboard.GetState().IsKeyDown(Keys.V))
            {
                if (!keyPressedV)
                {
                    keyPressedV = true;
                }
            }
            if (Keyboard.GetState().IsKeyUp(Keys.V))
            {
                if (keyPressedV)
                {
                    _text += "v";
                    keyPressedV = false;
                }
            }

            if (Keyboard.GetState().IsKeyDown(Keys.W))
            {
                if (!keyPressedW)
                {
                    keyPressedW = true;
                }
            }
            if (Keyboard.GetState().IsKeyUp(Keys.W))
            {
                if (keyPressedW)
                {
                    _text += "w";
                    keyPressedW = false;
                }
            }

            if (Keyboard.GetState().IsKeyDown(Keys.X))
            {
                if (!keyPressedX)
                {
                    keyPressedX = true;
                }
            }
            if (Keyboard.GetState().IsKeyUp(Keys.X))
            {
                if (keyPressedX)
                {
                    _text += "x";
                    keyPressedX = false;
                }
            }

            if (Keyboard.GetState().IsKeyDown(Keys.Y))
            {
                if (!keyPressedY)
                {
                    keyPressedY = true;
                }
            }
            if (Keyboard.GetState().IsKeyUp(Keys.Y))
            {
                if (keyPressedY)
                {
                    _text += "y";
                    keyPressedY = false;
                }
            }

            // Z is the last character key handled. Digits, space and punctuation are never added,
            // so a name can only contain the letters a to z.
            if (Keyboard.GetState().IsKeyDown(Keys.Z))
            {
                if (!keyPressedZ)
                {
                    keyPressedZ = true;
                }
            }
            if (Keyboard.GetState().IsKeyUp(Keys.Z))
            {
                if (keyPressedZ)
                {
                    _text += "z";
                    keyPressedZ = false;
                }
            }

            // Backspace uses the same release detection but clears the whole entry back to the
            // prefix rather than removing one letter.
            if (Keyboard.GetState().IsKeyDown(Keys.Back))
            {
                if (!keyPressedBack)
                {
                    keyPressedBack = true;
                }
            }
            if (Keyboard.GetState().IsKeyUp(Keys.Back))
            {
                if (keyPressedBack)
                {
                    // For example, "Your Name: abc" becomes "Your Name: ".
                    _text = _textPre;
                    keyPressedBack = false;
                }
            }

            // Measured after this frame's letters are applied, so the text is re-centred in the
            // same frame it changes.
            Vector2 measureString = _font.MeasureString(_text);
            // Centres on both axes: on a 1920 by 1080 screen with text measuring 400 by 60, the
            // position is (760, 510). Text wider than the screen gives a negative X and runs off
            // both sides.
            _position = new Vector2((Game1.Instance.screenSize.X - measureString.X) / 2, (Game1.Instance.screenSize.Y - measureString.Y) / 2);

            // Enter is read as held rather than on release. The state change it queues takes
            // effect at the next Update, so this branch runs once per press and records a single
            // score.
            if (Keyboard.GetState().IsKeyDown(Keys.Enter))
            { 
                // Replace removes the prefix wherever it occurs. Typed text is only lowercase
                // letters and cannot form the capitalised, punctuated prefix, so only the leading
                // copy is removed. With no letters typed, the name is an empty string.
                _scoreManager.Add(new Score { PlayerName = _text.Replace(_textPre,""), Time = Game1.Instance.timer.TimeSpan().TotalSeconds });
                // Writes the recorded seconds to the console.
                Console.WriteLine(Game1.Instance.timer.TimeSpan().TotalSeconds);
                // The manager is saved before the highscore state is constructed on this line.
                // Constructing that state also makes it the new State.Instance.
                ScoreManager.Save(_scoreManager); game.ChangeState(new HighscoreState(game, graphicsDevice, content)); }
            #endregion
        }

        /// <summary>
        /// Nothing runs after Update for this screen.
        /// </summary>
        public override void PostUpdate(GameTime gameTime)
        {
            
        }
        
        /// <summary>
        /// Draws only the single line of text, in the light green chosen in the constructor, over
        /// the background Game1 cleared.
        /// </summary>
        public override void Draw(GameTime gameTime, SpriteBatch spriteBatch)
        {
            spriteBatch.Begin();

            spriteBatch.DrawString(_font, _text, _position, _penColour);

            spriteBatch.End();
        }
    }
}
