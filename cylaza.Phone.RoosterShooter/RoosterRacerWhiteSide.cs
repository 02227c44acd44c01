/*
 * A one-hit target worth 5 points. It enters from the left or right edge at a random height and
 * plays a 28-frame, non-looping animation. Whether it starts on the right depends on
 * RandomStartPosition equalling StartRightOrAbove, and the sprite starts with 15 pixels past that
 * edge. Initialize scales and sizes the target and both its animations before placing it, then
 * activates it.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Cylaza.Phone.GameEngine;
using System.Collections.Generic;
using System;

namespace cylaza.Phone.RoosterShooter
{
    public sealed class RoosterRacerWhiteSide : Target
    {
        /// <summary>
        /// The number of pixels the sprite overhangs the starting side edge.
        /// </summary>
        private const int PixelToTheViewpointSide = 15;
        public RoosterRacerWhiteSide(Game game)
            : base(game)
        {
            Health = 1;
            ScoreValue = 5;
        }

        public RoosterRacerWhiteSide()
        {
            Health = 1;
            ScoreValue = 5;
        }

        protected override Vector2 GetStartPositionHorizontal()
        {

            // A right start uses X = Right - ScaledWidth + 15, so Right 800 and ScaledWidth 110
            // give 705. A left start uses X = Left - 15. In both cases Y is random between Top and
            // Bottom - ScaledHeight.
            return RandomStartPosition == StartRightOrAbove ? new Vector2
            {
                X = Game.GamePadBounds.Right - ScaledWidth + PixelToTheViewpointSide,           
                Y = Game.Randomizer.Next(Game.GamePadBounds.Top, Game.GamePadBounds.Bottom - ScaledHeight)
            }

            : new Vector2
            {
                X = Game.GamePadBounds.Left - PixelToTheViewpointSide,               
                Y = Game.Randomizer.Next(Game.GamePadBounds.Top, Game.GamePadBounds.Bottom - ScaledHeight)
            };
        }

        protected override Dictionary<string, Animation2D> CreateAnimations()
        {
            var animations = base.CreateAnimations();

            Animation2D animation;

            // "SideL" goes under LeftOrUp and "SideR" under RightOrDown. 28 frames of 100 each
            // make a single 2800 pass.
            animation = new Animation2D(Game)
                                      {
                                          Texture = Game.ContentManager.Load<Microsoft.Xna.Framework.Graphics.Texture2D>("rooster_racer_white_SideL"),
                                          FrameCount = 28,
                                          Height = 146,
                                          FrameTime = 100,
                                          Width = 73,
                                          Active = false,
                                          Looping = false
                                      };
            animations.Add(LeftOrUp, animation);
      
                animation = new Animation2D(Game)
                                      {
                                          Texture = Game.ContentManager.Load<Microsoft.Xna.Framework.Graphics.Texture2D>("rooster_racer_white_SideR"),
                                          FrameCount = 28,
                                          Height = 146,
                                          FrameTime = 100,
                                          Width = 73,
                                          Active = false,
                                          Looping = false
                                      };
                animations.Add(RightOrDown, animation);
      
            return animations;
        }

        public override void Initialize()
        {
            base.Initialize();
            // Scale is at least 1.5 and is applied to ActiveAnimation and DestroyAnimation alike,
            // so the destroy sequence matches the moving sprite's size.
            Scale = Math.Max(1.5, Game.Randomizer.NextDouble());
            Width = ActiveAnimation.Width;
            Height = ActiveAnimation.Height;
            ActiveAnimation.Scale = Scale;
            DestroyAnimation.Scale = Scale;
            
            // Placed only after sizing, since the start position reads ScaledWidth and
            // ScaledHeight.
            Position = GetStartPositionHorizontal();

            Active = true;
        }
    }
}
