/*
 * An enemy that wanders the screen carrying a view cone. Movement alternates between a frame that
 * picks one of four random directions and a walk in that direction. The walk lasts until the Reset
 * countdown drops below zero or the villain reaches a screen edge, and the cone moves and turns
 * alongside. Contact with the player starts the quicktime event with this villain, while contact
 * with another villain or cone shortens the walk. Lowering Stamina recolours the cone, and once
 * every villain in villainsArr is spent the shared timer stops and score input is queued.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using System;
using System.Collections.Generic;

namespace spread_love
{
    public class Villain : Sprite
    {
        #region Fields

        private int _direction;
        public Villain[] villainsArr;

        private int _stamina;

        public Vector2 characterSize;
        
        Timer _timer = new Timer();
        /// <summary>
        /// True means a new direction is picked on the next Movement; false means the current walk
        /// continues.
        /// </summary>
        bool _move = true;

        #endregion

        #region Properties

        public View view;

        public int Reset { get; set; }

        public int MiseryMax { get; set; }
        public int Misery { get; set; }

        public int StaminaMax { get; set; }
        /// <summary>
        /// The setter reads view and villainsArr, so both must be assigned before Stamina is first
        /// set.
        /// </summary>
        public int Stamina
        {
            get { return _stamina; }
            set
            {
                _stamina = value;

                // Integer thresholds at two thirds and one third: with StaminaMax 10 the cone
                // turns light green at 6 or less and dark green at 3 or less. Both checks run in
                // order, so a value at or below one third ends dark green.
                if (Stamina <= StaminaMax * 2 / 3)
                {
                    view.Color = Game1.Instance.lightGreen;
                }
                if (Stamina <= StaminaMax / 3)
                {
                    view.Color = Game1.Instance.darkGreen;
                }
                if (Stamina <= 0)
                {
                    int spent = 0;
                    // _stamina is stored first, so this villain also counts as spent if it is in
                    // the array.
                    foreach (Villain villain in villainsArr)
                    {
                        if (villain.Stamina <= 0)
                        {
                            spent++;
                        }
                    }
                    // The round ends only when all villains are spent. The timer stopped here is
                    // the one the score input screen reads for the recorded time.
                    if (spent == villainsArr.Length)
                    {
                        Game1.Instance.timer.End();
                        Console.WriteLine("end");
                        State.Instance.game.ChangeState(Game1.Instance.scoreInput);
                    }
                }

            }
        }
        #endregion

        #region Constructor

        public Villain(Texture2D texture) : base(texture)
        {

        }

        #endregion

        #region Methods

        public override void Update(GameTime gameTime, List<Sprite> sprites)
        {
            // Movement runs even with no stamina left; only the contact checks and the cone are
            // switched off.
            Movement(gameTime);
            if (Stamina > 0) { 
            foreach (Sprite sprite in sprites)
            {
                if (sprite != this && sprite != view)
                {
                    if (velocity.Y < 0 && TouchingBottom(sprite))
                        SetEvent(sprite);

                    if (velocity.Y > 0 && TouchingTop(sprite))
                        SetEvent(sprite);

                    if (velocity.X < 0 & TouchingRight(sprite))
                        SetEvent(sprite);

                    if (velocity.X > 0 && TouchingLeft(sprite))
                        SetEvent(sprite);
                }
            }
            }
            else
            {
                // A spent villain hides its cone.
                view.ShowView = false;
            }
        }

        private void Movement(GameTime gameTime)
        {
            // Drawn every frame but used only when a walk ends, as the next walk's countdown of
            // 100 to 299 frames.
            int rndWalkLength = Game1.Instance.rnd.Next(100, 300);

            // Velocity is zeroed each frame, the cone's too, so only one axis carries speed; the
            // contact checks in Update read its sign.
            velocity = Vector2.Zero;
            view.velocity = Vector2.Zero;

            // Walk branch: each direction sets speed on one axis, turns the sprite and places the
            // cone ahead of it.
            if(_move == false)
            {
                if (_direction == 0)
                {
                    velocity.Y = -speed;
                    position += velocity * (float)gameTime.ElapsedGameTime.TotalSeconds;
                    rotation = 180;
                    // With a 64-pixel villain and a 128-wide cone, the cone is placed 32 pixels
                    // right and 64 pixels above the villain's position.
                    view.position = new Vector2(position.X + (view.texture.Width - texture.Width) / 2, position.Y - texture.Height);
                    view.velocity.Y = -speed;
                    view.rotation = rotation;
                    // The walk ends once position.Y minus half the texture height drops below 0,
                    // or when the countdown has run out.
                    if (Reset < 0 || position.Y - texture.Height / 2 < 0)
                    {
                        _move = true;
                        Reset = rndWalkLength;
                    }
                }
                else if (_direction == 1)
                {
                    velocity.Y = speed;
                    position += velocity * (float)gameTime.ElapsedGameTime.TotalSeconds;
                    rotation = 0;
                    view.position = new Vector2(position.X - (view.texture.Width - texture.Width) / 2, position.Y + texture.Height);
                    view.velocity.Y = speed;
                    view.rotation = rotation;
                    if (Reset < 0 || position.Y + texture.Height / 2 >= Game1.Instance.screenSize.Y)
                    {
                        _move = true;
                        Reset = rndWalkLength;
                    }
                }
                else if (_direction == 2)
                {
                    velocity.X = -speed;
                    position += velocity * (float)gameTime.ElapsedGameTime.TotalSeconds;
                    rotation = 90;
                    view.position = new Vector2(position.X - texture.Width, position.Y - (view.texture.Width - texture.Width) / 2);
                    view.velocity.X = -speed;
                    view.rotation = rotation;
                    if (Reset < 0 || position.X - texture.Width / 2 < 0)
                    {
                        _move = true;
                        Reset = rndWalkLength;
                    }
                }
                else
                {
                    velocity.X = speed;
                    position += velocity * (float)gameTime.ElapsedGameTime.TotalSeconds;
                    rotation = 270;
                    view.position = new Vector2(position.X + texture.Width, position.Y + (view.texture.Width - texture.Width) / 2);
                    view.velocity.X = speed;
                    view.rotation = rotation;
                    if (Reset < 0 || position.X + texture.Width / 2 >= Game1.Instance.screenSize.X)
                    {
                        _move = true;
                        Reset = rndWalkLength;
                    }
                }
                // Counts down once per walking frame. With Reset at its default 0, the first walk
                // lasts two frames before a new direction is picked.
                Reset--;
            }
            else
            {
                // Next(0, 4) returns 0 to 3: 0 is up, 1 down, 2 left and 3 right through the final
                // else. The villain does not move in this frame.
                _direction = Game1.Instance.rnd.Next(0, 4);
                _move = false;
            }
        }

        private void SetEvent(Sprite currenSprite)
        {
            if (currenSprite.GetType() == typeof(Player))
            {
                // The player is moved to (0, 0), and the quicktime state receives this villain
                // before being queued.
                currenSprite.position = Vector2.Zero;
                Game1.Instance.quickTimeEvent.Villain = this;
                Game1.Instance.quickTimeEvent.SetTexture();
                // State.Instance is the most recently built state, used here only for its game
                // reference.
                State.Instance.game.ChangeState(Game1.Instance.quickTimeEvent);
            }
            else if (currenSprite.GetType() == typeof(View) || currenSprite.GetType() == typeof(Villain))
            {
                // Ends the walk early, the same way a cone's contact does.
                Reset = 0;
            }
        }
        #endregion
    }
}
