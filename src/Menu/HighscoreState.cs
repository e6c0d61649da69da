/*
 * Shows the highscore screen. The constructor loads the fonts and saved scores, builds the scores
 * text once and fixes every position from the screen size. After that, Update only polls the back
 * button and Draw only paints the stored strings. Scores saved after construction appear only in a
 * newly built instance.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;

namespace spread_love.Menu
{
    public class HighscoreState : State
    {
        private SpriteFont _font;

        private String _titleText;
        private String _scoresText;

        private Vector2 _titlePos;
        private Vector2 _scoresPos;

        private Color _titlePenColour;
        private Color _scoresPenColour;

        private ScoreManager _scoreManager;

        Button backBtn;

        public HighscoreState(Game1 gameInput, GraphicsDevice graphicsDeviceInput, ContentManager contentInput) : base(gameInput, graphicsDeviceInput, contentInput)
        {
            // Must be loaded before GenerateScoresText runs, since that method measures the names
            // with this font.
            _font = content.Load<SpriteFont>("Fonts/Montaga-Regular");

            _scoreManager = ScoreManager.Load();

            
            _titleText = "highscores";
            Vector2 titleSize = _font.MeasureString(_titleText);
            // Centres the title horizontally: a 1920-wide screen and a 300-wide title give x =
            // 810.
            _titlePos = new Vector2((Game1.Instance.screenSize.X - titleSize.X) / 2, Game1.Instance.screenSize.Y / 6);


            _scoresText = GenerateScoresText();
            Vector2 socresSize = _font.MeasureString(_scoresText);
            // Sets y to three quarters of the height left below the block: height 1080 and a
            // 200-tall block give (1080 - 200) / 4 * 3 = 660.
            _scoresPos = new Vector2((Game1.Instance.screenSize.X - socresSize.X) /2, (Game1.Instance.screenSize.Y - socresSize.Y) /4*3);

            Texture2D btnTexture = content.Load<Texture2D>("Graphics/Menu_Paw");
            SpriteFont btnFont = content.Load<SpriteFont>("Fonts/IMFellDWPica-Regular");

            backBtn = new Button(btnTexture, btnFont)
            {
                position = new Vector2(Game1.Instance.screenSize.X / 50, Game1.Instance.screenSize.Y / 20),
                text = "Back"
            };
            // Clicking returns to the main menu object held by Game1.
            backBtn.click += BackBtn_click;

            _titlePenColour = Game1.Instance.lightGreen;
            _scoresPenColour = Game1.Instance.lightGrey;


            
        }

        private void BackBtn_click(object sender, EventArgs e)
        {
            Game1.Instance.ChangeState(Game1.Instance.mainMenu);
        }

        /// <summary>
        /// Builds one line per highscore in stored order. Each name is padded with spaces until its
        /// measured width reaches a third of the screen width, so the times line up.
        /// </summary>
        private String GenerateScoresText()
        {
            String returnString="";
            float maxWidth = Game1.Instance.screenSize.X / 3;

            foreach (Score score in _scoreManager.Highscores)
            {
                String tempString = score.PlayerName;
                Vector2 tempSize = _font.MeasureString(tempString);
                // A name already that wide gets no padding, and its time follows it directly.
                while (tempSize.X < maxWidth)
                {
                    tempSize = _font.MeasureString(tempString);                   
                    tempString += " "; 

                }
                returnString += tempString;

                // "N2" gives two decimals in the current culture, e.g. 12.345 becomes 12.35.
                returnString += score.Time.ToString("N2")+"\n";


            }

            return returnString;
        }

        public override void PostUpdate(GameTime gameTime)
        {
            
        }

        public override void Update(GameTime gameTime)
        {
            backBtn.Update(gameTime);
        }

        public override void Draw(GameTime gameTime, SpriteBatch spriteBatch)
        {
            spriteBatch.Begin();

            spriteBatch.DrawString(_font, _titleText, _titlePos, _titlePenColour);
            spriteBatch.DrawString(_font, _scoresText, _scoresPos, _scoresPenColour);

            backBtn.Draw(gameTime, spriteBatch);

            spriteBatch.End();
        }
    }
}
