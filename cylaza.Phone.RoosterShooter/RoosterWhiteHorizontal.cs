/*
 * Defines a one-hit target worth 2 points that crosses the play area sideways. The side it enters
 * from is the RandomStartPosition drawn in Target.Initialize, which also picks the matching
 * right-to-left or left-to-right sprite sheet.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Cylaza.Phone.GameEngine;

namespace cylaza.Phone.RoosterShooter
{
    public sealed class RoosterWhiteHorizontal : Target
    {
        public RoosterWhiteHorizontal(Game game)
            : base(game)
        {
            this.Health = 1;
            this.ScoreValue = 2;
        }

        public RoosterWhiteHorizontal() {  this.Health = 1;
            this.ScoreValue = 2;
        }

        protected override Dictionary<string, Animation2D> CreateAnimations()
        {
            Dictionary<string, Animation2D> result = base.CreateAnimations();

            Animation2D animation = new Animation2D(base.Game) { Texture = Game.ContentManager.Load<Microsoft.Xna.Framework.Graphics.Texture2D>("rooster_white_lr"), FrameCount = 14, Height = 216, FrameTime = 30, Width = 146, Active = false };
            result.Add(Target.LeftOrUp, animation);

            animation = new Animation2D(base.Game) { Texture = Game.ContentManager.Load<Microsoft.Xna.Framework.Graphics.Texture2D>("rooster_white_rl"), FrameCount = 14, Height = 216, FrameTime = 30, Width = 146, Active = false  };
            result.Add(Target.RightOrDown, animation);

            return result;
        }

        protected override Vector2 GetStartPositionHorizontal()
        {
            Vector2 position;

            // When the value equals StartRightOrAbove (0), the target starts at the right edge,
            // and Target.Initialize has chosen the RightOrDown animation, which here is the
            // rooster_white_rl sheet.
            if (RandomStartPosition == StartRightOrAbove)
            {
                // Y ranges from Top to Bottom minus the scaled height, so the whole shape fits
                // vertically.
                position = new Vector2() { X = Game.GamePadBounds.Right, Y = Game.Randomizer.Next(Game.GamePadBounds.Top, Game.GamePadBounds.Bottom - ScaledHeight) };
            }
            else
            {
                // X = Left - ScaledWidth puts the target just fully outside the left edge.
                position = new Vector2() { X = Game.GamePadBounds.Left - ScaledWidth, Y = Game.Randomizer.Next(Game.GamePadBounds.Top, Game.GamePadBounds.Bottom - ScaledHeight) };
            }

            return position;
        }

        protected override Motivator CreateMotivator()
        {
            // The flag is true when the target starts on the right, matching the start position
            // chosen in GetStartPositionHorizontal.
            return new HorizontalMovitvator(Game, this, RandomStartPosition == StartRightOrAbove);
        }

        public override void Initialize()
        {
            base.Initialize();
            // This runs after base.Initialize because the start position uses the scaled size that
            // call sets up.
            Position = GetStartPositionHorizontal();  
            this.Active = true;
        }
    }
}
