/*
 * Moves the keyboard-controlled sprite along one axis at a time using the key bindings in input.
 * It scales speed by frame time and sets rotation in degrees to face the direction of travel.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using System.Collections.Generic;

namespace spread_love
{
    public class Player : Sprite
    {
        #region Constructor

        public Player(Texture2D inputTexture) : base(inputTexture)
        {
            
        }

        #endregion

        #region Methods

        public override void Update(GameTime gameTime, List<Sprite> sprites)
        {
            Move(gameTime);
        }

        private void Move(GameTime gameTime)
        {
            // Cleared each frame, so releasing every key stops the sprite and at most one axis
            // ever carries speed.
            velocity = Vector2.Zero;

            if (input == null)
                return;

            // Keys are tested in the order Up, Down, Left, Right and only the first held one
            // counts, so holding Up and Right moves straight up.
            if (Keyboard.GetState().IsKeyDown(input.Up))
            {
                velocity.Y = -speed;
                // Distance is speed times seconds elapsed: at a speed of 300 and a 1/60 s frame
                // the sprite moves 5 pixels.
                position += velocity * (float)gameTime.ElapsedGameTime.TotalSeconds;
                rotation = 0;
            }
            else if (Keyboard.GetState().IsKeyDown(input.Down))
            {
                velocity.Y = speed;
                position += velocity * (float)gameTime.ElapsedGameTime.TotalSeconds;
                rotation = 180;
            }
            else if (Keyboard.GetState().IsKeyDown(input.Left))
            {
                velocity.X = -speed;
                position += velocity * (float)gameTime.ElapsedGameTime.TotalSeconds;
                rotation = 270;
            }
            else if (Keyboard.GetState().IsKeyDown(input.Right))
            {
                velocity.X = speed;
                position += velocity * (float)gameTime.ElapsedGameTime.TotalSeconds;
                rotation = 90;
            }
        }

        #endregion
    }
}
