/*
 * Defines the basic brown rooster target: one hit point, one score point, two 14-frame animations
 * of 146 by 195 pixels keyed by direction, and horizontal movement. Initialize places it just past
 * the right edge or fully left of the left edge, at a random height inside the play area, and then
 * activates it. The motivator is told whether it started on the right. Unlike FlyingPigHorizontal,
 * it does no scaling in Initialize.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Cylaza.Phone.GameEngine;

namespace cylaza.Phone.RoosterShooter
{
    public class RoosterBrownHorizontal : Target
    {
        #region Constructors

        public RoosterBrownHorizontal(Cylaza.Phone.GameEngine.Game game) : base(game)
        {
            this.Health = 1;
            this.ScoreValue = 1;
        }

        public RoosterBrownHorizontal()
        {
            this.Health = 1;
            this.ScoreValue = 1;
        }

        #endregion

        #region Overridden Methods

        protected override Dictionary<string, Animation2D> CreateAnimations()
        {
            // Entries are added to the base dictionary, so the base must not already hold LeftOrUp
            // or RightOrDown, or Add throws.
            Dictionary<string, Animation2D> animations = base.CreateAnimations();
            Animation2D animation;

            animation = new Animation2D(this.Game)
            {
                Texture = this.Game.ContentManager.Load<Microsoft.Xna.Framework.Graphics.Texture2D>("rooster_brown_lr"),
                FrameCount = 14,
                Height = 195, 
                FrameTime = 30, 
                Width = 146, 
                Active=false
            };
            animations.Add(LeftOrUp, animation);

            animation = new Animation2D(this.Game)
            {
                Texture = this.Game.ContentManager.Load<Microsoft.Xna.Framework.Graphics.Texture2D>("rooster_brown_rl"),
                FrameCount = 14,
                Height = 195, 
                FrameTime = 30, 
                Width = 146,
                Active = false
            };
            animations.Add(RightOrDown, animation);

            return animations;
        }

        protected override Vector2 GetStartPositionHorizontal()
        {
            if (this.RandomStartPosition == StartRightOrAbove)
            {
                // x = Right places the sprite just past the right edge. y is drawn from Top up to
                // but not including Bottom minus ScaledHeight, so the whole sprite stays within
                // the vertical bounds.
                return new Vector2(this.Game.GamePadBounds.Right,
                    this.Game.Randomizer.Next(this.Game.GamePadBounds.Top, this.Game.GamePadBounds.Bottom - this.ScaledHeight));
            }
            else
            {
                return new Vector2(this.Game.GamePadBounds.Left - this.ScaledWidth,
                    this.Game.Randomizer.Next(this.Game.GamePadBounds.Top, this.Game.GamePadBounds.Bottom - this.ScaledHeight));
            }
        }

        protected override Motivator CreateMotivator()
        {
            return new HorizontalMovitvator(this.Game, this, this.RandomStartPosition == StartRightOrAbove);
        }

        public override void Initialize()
        {
            base.Initialize();
            // The start position is computed after base.Initialize has run and before the target
            // is made active.
            this.Position = GetStartPositionHorizontal();
            this.Active = true;
        }
        #endregion
    }
}
