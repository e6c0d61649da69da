/*
 * A vision cone sprite tied to one villain, whose movement sets the cone's position, rotation and
 * velocity each frame. The cone's bounding box is computed from the turned texture so contact
 * tests line up with what is drawn. While the villain still has stamina, the cone's leading edge
 * touching the player starts the quicktime event. Touching another cone or villain makes its
 * villain end its walk early.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using System;
using System.Collections.Generic;

namespace spread_love
{
    public class View : Sprite
    {
        #region Fields

        public Villain villain;
        public int StrengthMax { get; set; }
        private int _strength;

        #endregion

        #region Properties

        public int Strength
        {
            get { return _strength; }
            set
            {
                _strength = value;
            }
        }
        public bool ShowView { get; set; }
        public Color Color { get; set; }

        /// <summary>
        /// Draw turns the cone about its villain's centre, so the box spans the turned texture.
        /// </summary>
        public override Rectangle Rectangle
        {
            get
            {
                // Take a 64-pixel villain and a 128 by 256 cone at (100, 200). At 0 degrees the
                // corners land at (68, 168) and (196, 424), giving a 128 by 256 box. At 90 degrees
                // they land at (132, 168) and (-124, 296), giving a 256 by 128 box at (-124, 168).
                // Only two corners are transformed, which spans the texture exactly for quarter
                // turns.
                Matrix turn = Matrix.CreateTranslation(-villain.texture.Width / 2, -villain.texture.Height / 2, 0) * Matrix.CreateRotationZ(MathHelper.ToRadians(rotation)) * Matrix.CreateTranslation(position.X, position.Y, 0);
                Vector2 corner = Vector2.Transform(Vector2.Zero, turn);
                Vector2 opposite = Vector2.Transform(new Vector2(texture.Width, texture.Height), turn);
                return new Rectangle((int)Math.Round(Math.Min(corner.X, opposite.X)), (int)Math.Round(Math.Min(corner.Y, opposite.Y)), (int)Math.Round(Math.Abs(corner.X - opposite.X)), (int)Math.Round(Math.Abs(corner.Y - opposite.Y)));
            }
        }

        #endregion

        #region Constructor

        public View(Texture2D texture) : base(texture)
        {

        }

        #endregion

        #region Methods

        public override void Update(GameTime gameTime, List<Sprite> sprites)
        {
            // Once the villain's stamina reaches zero the cone stops causing events.
            if (villain.Stamina > 0) { 
            foreach (Sprite sprite in sprites)
            {
                if(sprite != this && sprite != villain)
                {
                    // Only the edge facing the direction of travel is tested, using the velocity
                    // the villain wrote this frame, so a still cone tests nothing.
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
        }

        public override void Draw(SpriteBatch spriteBatch)
        {
            if (ShowView)
            {
                // The origin is half the villain's texture size, not the cone's, matching the
                // offset used by Rectangle.
                spriteBatch.Draw(texture, position, null, Color, MathHelper.ToRadians(rotation), new Vector2(villain.texture.Width / 2, villain.texture.Height / 2), 1f, SpriteEffects.None, 0f);
            }
        }

        private void SetEvent(Sprite currenSprite)
        {
            if (currenSprite.GetType() == typeof(Player))
            {
                // The player is moved to (0, 0), and the quicktime state receives this cone before
                // being queued.
                currenSprite.position = Vector2.Zero;
                Game1.Instance.quickTimeEvent.View = this;
                Game1.Instance.quickTimeEvent.SetTexture();
                State.Instance.game.ChangeState(Game1.Instance.quickTimeEvent);
            }
            else if (currenSprite.GetType() == typeof(View) || currenSprite.GetType() == typeof(Villain))
            {
                // With Reset at zero, the villain's next movement leaves it at -1 and the one
                // after ends the walk.
                villain.Reset = 0;
            }
        }

        #endregion
    }
}
