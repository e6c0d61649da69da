/*
 * Base for game characters. It stores texture, position, speed, velocity and key bindings, and
 * draws the texture rotated about its centre. The collision box is centred on position to match
 * that draw origin. Subclasses override Update, which receives the full sprite list so a sprite
 * can test itself against the others. The four Touching checks add the current velocity to one
 * edge to predict whether this frame's move crosses the matching edge of the other sprite.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using System.Collections.Generic;

namespace spread_love
{
    public class Sprite
    {
        //Initialize the variable to the class
        public Texture2D texture;
        /// <summary>
        /// Added to an edge in the Touching checks, so it must hold this frame's intended move
        /// before they run.
        /// </summary>
        public Vector2 velocity;
        public int speed;
        public Vector2 position;
        /// <summary>
        /// Null for sprites built without key bindings; nothing in this class reads it.
        /// </summary>
        public Input input;

        //Set a rectangle around the sprite, used for collisions
        public virtual Rectangle Rectangle
        {
            get
            {
                // Draw centres the texture on position, so the box is centred there too.
                return new Rectangle((int)position.X - texture.Width / 2, (int)position.Y - texture.Height / 2, texture.Width, texture.Height);
            }
        }

        //Use the rotation on the sprite
        public int rotation = 0;

        public Sprite(Texture2D inputTexture)
        {
            texture = inputTexture;
        }

        //Both the Update and the Draw method will be rewritten in other The classes
        public virtual void Update(GameTime gameTime, List<Sprite> sprites)
        {
        }

        public virtual void Draw(SpriteBatch spriteBatch)
        {
            // Rotation is kept in degrees and converted here; the centred origin makes position
            // the sprite's middle, drawn at scale 1 and depth 0.
            spriteBatch.Draw(texture, position, null, Color.White, MathHelper.ToRadians(rotation), new Vector2(texture.Width / 2, texture.Height / 2), 1, SpriteEffects.None, 0f);
        }

        //The methodes for the collisions, depending of what direction the Sprite is going in
        protected bool TouchingTop(Sprite sprite)
        {
            // True when this sprite sits above the other and adding velocity.Y moves an edge past
            // the other's top; the clauses cover either edge with horizontal overlap or
            // containment. Example: top 68, bottom 98, velocity.Y 5, other top 100, overlapping
            // horizontally: 103 > 100 and 68 < 100, so true.
            return (Rectangle.Top + velocity.Y > sprite.Rectangle.Top && Rectangle.Bottom < sprite.Rectangle.Top && Rectangle.Right < sprite.Rectangle.Right && Rectangle.Left > sprite.Rectangle.Left) ||
                (Rectangle.Bottom + velocity.Y > sprite.Rectangle.Top && Rectangle.Top < sprite.Rectangle.Top && Rectangle.Left < sprite.Rectangle.Right && Rectangle.Right > sprite.Rectangle.Left) ||
                (Rectangle.Top + velocity.Y > sprite.Rectangle.Top && Rectangle.Bottom < sprite.Rectangle.Top && Rectangle.Left < sprite.Rectangle.Right && Rectangle.Right > sprite.Rectangle.Left) ||
                (Rectangle.Bottom + velocity.Y > sprite.Rectangle.Top && Rectangle.Top < sprite.Rectangle.Top && Rectangle.Right < sprite.Rectangle.Right && Rectangle.Left > sprite.Rectangle.Left);
        }

        protected bool TouchingBottom(Sprite sprite)
        {
            // Mirror of TouchingTop: an edge moved by velocity.Y must end above the other's bottom
            // while this sprite starts lower down.
            return (Rectangle.Top + velocity.Y < sprite.Rectangle.Bottom && Rectangle.Bottom > sprite.Rectangle.Bottom && Rectangle.Left < sprite.Rectangle.Right && Rectangle.Right > sprite.Rectangle.Left) ||
                (Rectangle.Bottom + velocity.Y < sprite.Rectangle.Bottom && Rectangle.Top > sprite.Rectangle.Bottom && Rectangle.Right < sprite.Rectangle.Right && Rectangle.Left > sprite.Rectangle.Left) ||
                (Rectangle.Top + velocity.Y < sprite.Rectangle.Bottom && Rectangle.Bottom > sprite.Rectangle.Bottom && Rectangle.Right < sprite.Rectangle.Right && Rectangle.Left > sprite.Rectangle.Left) ||
                (Rectangle.Bottom + velocity.Y < sprite.Rectangle.Bottom && Rectangle.Top > sprite.Rectangle.Bottom && Rectangle.Left < sprite.Rectangle.Right && Rectangle.Right > sprite.Rectangle.Left);
        }

        protected bool TouchingLeft(Sprite sprite)
        {
            // Horizontal counterpart of TouchingTop: whether moving by velocity.X carries this
            // sprite, coming from the left, past the other's left edge.
            return (Rectangle.Left + velocity.X > sprite.Rectangle.Left && Rectangle.Right < sprite.Rectangle.Left && Rectangle.Top < sprite.Rectangle.Bottom && Rectangle.Bottom > sprite.Rectangle.Top) ||
                (Rectangle.Right + velocity.X > sprite.Rectangle.Left && Rectangle.Left < sprite.Rectangle.Left && Rectangle.Bottom < sprite.Rectangle.Bottom && Rectangle.Top > sprite.Rectangle.Top) ||
                (Rectangle.Left + velocity.X > sprite.Rectangle.Left && Rectangle.Right < sprite.Rectangle.Left && Rectangle.Bottom < sprite.Rectangle.Bottom && Rectangle.Top > sprite.Rectangle.Top) ||
                (Rectangle.Right + velocity.X > sprite.Rectangle.Left && Rectangle.Left < sprite.Rectangle.Left && Rectangle.Top < sprite.Rectangle.Bottom && Rectangle.Bottom > sprite.Rectangle.Top);
        }

        protected bool TouchingRight(Sprite sprite)
        {
            // Same test from the right against the other's right edge, so a crossing needs
            // velocity.X to be negative.
            return (Rectangle.Left + velocity.X < sprite.Rectangle.Right && Rectangle.Right > sprite.Rectangle.Right && Rectangle.Top < sprite.Rectangle.Bottom && Rectangle.Bottom > sprite.Rectangle.Top) ||
                (Rectangle.Left + velocity.X < sprite.Rectangle.Right && Rectangle.Right > sprite.Rectangle.Right && Rectangle.Bottom < sprite.Rectangle.Bottom && Rectangle.Top > sprite.Rectangle.Top) ||
                (Rectangle.Right + velocity.X < sprite.Rectangle.Right && Rectangle.Left > sprite.Rectangle.Right && Rectangle.Top < sprite.Rectangle.Bottom && Rectangle.Bottom > sprite.Rectangle.Top) ||
                (Rectangle.Right + velocity.X < sprite.Rectangle.Right && Rectangle.Left > sprite.Rectangle.Right && Rectangle.Bottom < sprite.Rectangle.Bottom && Rectangle.Top > sprite.Rectangle.Top);
        }
    }
}
