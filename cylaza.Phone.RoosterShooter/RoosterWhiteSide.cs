/*
 * Defines a rooster target with health 1 and a score value of 2. It is drawn with left and right
 * side-view animations and is scaled up on initialization. Initialize picks a random vertical
 * start position on one side of the pad and places the rooster there, partly outside the left or
 * right edge. Its animations are added to the base set under the direction keys.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input.Touch;
using Cylaza.Phone.GameEngine;

namespace cylaza.Phone.RoosterShooter
{
    public sealed class RoosterWhiteSide : Target
    {
        #region Constants

        /// <summary>
        /// The number of pixels by which the rooster is pushed past the pad's left or right edge at
        /// spawn.
        /// </summary>
        private const int PixelToTheViewpointSide = 15;

        #endregion

        #region Constructors

        public RoosterWhiteSide(Game game)
            : base(game)
        {
            Health = 1;
            ScoreValue = 2;
        }

        /// <summary>
        /// The parameterless constructor sets the same health and score as the one that takes a
        /// game.
        /// </summary>
        public RoosterWhiteSide()
            :base()
        {
            Health = 1;
            ScoreValue = 2;
        }
        #endregion

        #region Methods	

        protected override Vector2 GetStartPositionHorizontal()
        {
            Vector2 vector;
            // The right-side start puts the sprite's right edge 15 pixels past the pad's right
            // edge. The other side starts 15 pixels left of the left edge.
            if (RandomStartPosition == StartRightOrAbove)
            {
                vector = new Vector2();
                vector.X = Game.GamePadBounds.Right - ScaledWidth + PixelToTheViewpointSide;
                // Y is drawn between Top and Bottom minus ScaledHeight, so the sprite's bottom
                // stays within the pad. For example, with Top 0, Bottom 480 and a scaled height of
                // 187, y falls between 0 and 293.
                vector.Y = Game.Randomizer.Next(Game.GamePadBounds.Top, Game.GamePadBounds.Bottom - ScaledHeight);
            }
            else
            {
                vector = new Vector2();
                vector.X = Game.GamePadBounds.Left - PixelToTheViewpointSide;
                vector.Y = Game.Randomizer.Next(Game.GamePadBounds.Top, Game.GamePadBounds.Bottom - ScaledHeight);
            }
            return vector;
        }



        protected override Dictionary<string, Animation2D> CreateAnimations()
        {
            // Both side animations are added to the base dictionary. If the base already held
            // LeftOrUp or RightOrDown, Add would throw.
            Dictionary<string, Animation2D> results = base.CreateAnimations();

            Animation2D leftAnimation = new Animation2D(Game);
            leftAnimation.Texture = Game.ContentManager.Load<Microsoft.Xna.Framework.Graphics.Texture2D>("rooster_white_sideL");
            // Each frame is 75 by 125. One pass of 27 frames at a FrameTime of 100 totals 2700,
            // and the animation does not loop.
            leftAnimation.FrameCount = 27;
            leftAnimation.Height = 125;
            leftAnimation.FrameTime = 100;
            leftAnimation.Width = 75;
            leftAnimation.Active = false;
            leftAnimation.Looping = false;
            results.Add(LeftOrUp, leftAnimation);


            Animation2D rightAnimation = new Animation2D(Game);
            rightAnimation.Texture = Game.ContentManager.Load<Microsoft.Xna.Framework.Graphics.Texture2D>("rooster_white_sideR");
            rightAnimation.FrameCount = 27;
            rightAnimation.Height = 125;
            rightAnimation.FrameTime = 100;
            rightAnimation.Width = 75;
            rightAnimation.Active = false;
            rightAnimation.Looping = false;
            results.Add(RightOrDown, rightAnimation);



            return results;
        }

        public override void Initialize()
        {
            base.Initialize();
            // Math.Max keeps the scale at 1.5 or more. A NextDouble value below 1 gives exactly
            // 1.5.
            Scale = Math.Max(1.5, Game.Randomizer.NextDouble());
            // Size is read from ActiveAnimation only after base.Initialize has run, and the shared
            // scale is then copied to both the active and the destroy animation.
            Width = ActiveAnimation.Width;
            Height = ActiveAnimation.Height;
            ActiveAnimation.Scale = Scale;
            DestroyAnimation.Scale = Scale;
            // The position is taken last, after size and scale are set, because the start position
            // reads ScaledWidth and ScaledHeight.
            Position = GetStartPositionHorizontal();
            this.Active = true;
        }
        #endregion

    }
}
