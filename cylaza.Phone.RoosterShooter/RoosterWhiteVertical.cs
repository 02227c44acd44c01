/*
 * A one-hit target worth 2 points that moves vertically. Both direction keys use the 14-frame
 * "rooster_white_ud" sheet, so it looks the same in either direction. It starts in a random
 * column, either at the bottom or just above the top of the play area. Its VerticalMovitvator
 * receives the same RandomStartPosition == 0 test that chose that edge. Initialize runs base
 * setup, then places and activates it.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Cylaza.Phone.GameEngine;

namespace cylaza.Phone.RoosterShooter
{
    public sealed class RoosterWhiteVertical : Target
    {
        public RoosterWhiteVertical(Game game) : base(game)
        {
            Health = 1;
            ScoreValue = 2;
        }

        public RoosterWhiteVertical()
        {
            Health = 1;
            ScoreValue = 2;
        }

        protected override Dictionary<string, Animation2D> CreateAnimations()
        {
            var animations = base.CreateAnimations();

            Animation2D animation;

            // Two separate instances of the same sheet. Each plays 14 frames of 30, or 420 per
            // cycle, and starts inactive.
            animation = new Animation2D(Game)
                                      {
                                          Texture = Game.ContentManager.Load<Microsoft.Xna.Framework.Graphics.Texture2D>("rooster_white_ud"),
                                          FrameCount = 14,
                                          Height = 216,
                                          FrameTime = 30,
                                          Width = 146,
                                          Active = false
                                      };
            animations.Add(LeftOrUp, animation);
         
                animation = new Animation2D(Game)
                                      {
                                          Texture = Game.ContentManager.Load<Microsoft.Xna.Framework.Graphics.Texture2D>("rooster_white_ud"),
                                          FrameCount = 14,
                                          Height = 216,
                                          FrameTime = 30,
                                          Width = 146,
                                          Active = false
                                      };
                animations.Add(RightOrDown, animation);
           
            return animations;
        }

        protected override Vector2 GetStartPositionVertical()
        {
            // X is random between Left + ScaledWidth and Right - ScaledWidth; Left 0, Right 800
            // and ScaledWidth 146 give a range starting at 146 and bounded by 654. When
            // RandomStartPosition is 0, the bottom edge sits on Bottom; otherwise the sprite ends
            // exactly at Top.
            return RandomStartPosition == 0 ? new Vector2
                                {
                                    X = Game.Randomizer.Next(Game.GamePadBounds.Left + ScaledWidth, Game.GamePadBounds.Right - ScaledWidth),
                                    Y = Game.GamePadBounds.Bottom - ScaledHeight
                                }
                                : new Vector2
                                {
                                    X = Game.Randomizer.Next(Game.GamePadBounds.Left + ScaledWidth, Game.GamePadBounds.Right - ScaledWidth),
                                    Y = Game.GamePadBounds.Top - ScaledHeight
                                };
        }

        protected override Motivator CreateMotivator()
        {
            // The flag repeats the test used for the start position, so the motivator gets the
            // same choice.
            return new VerticalMovitvator(Game, this, RandomStartPosition == 0);
        }

        public override void Initialize()
        {
            base.Initialize();

            Position = GetStartPositionVertical();
            // Set Active only after the start position is assigned.
            Active = true;            
        }
    }
}
