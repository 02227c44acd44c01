/*
 * Defines a horizontally flying target worth 15 points with one hit point, drawn from two 20-frame
 * animations keyed by direction. Initialize scales the sprite, copies its size from the active
 * animation, places it just outside the left or right edge of the play area and activates it. The
 * motivator is told which side it started on. Destroying it adds one to the player's health and
 * takes 15 off the game's elapsed time.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework.Graphics;
using Cylaza.Phone.GameEngine;
using Microsoft.Xna.Framework;

namespace cylaza.Phone.RoosterShooter
{
    public sealed class FlyingPigHorizontal : Target
    {
        #region Constructors

        /// <summary>
        /// Both constructors set the same health and score, so a change to either value has to be
        /// made in both.
        /// </summary>
        public FlyingPigHorizontal(Cylaza.Phone.GameEngine.Game game) : base(game)
        {
            this.Health = 1;
            this.ScoreValue = 15;
        }

        public FlyingPigHorizontal()
        {
            this.Health = 1;
            this.ScoreValue = 15;
        }

        #endregion

        #region Overridden Methods

        protected override Dictionary<string, Animation2D> CreateAnimations()
        {
            // Entries are added to the dictionary from the base, and Dictionary.Add throws on a
            // key already present, so the base must not use LeftOrUp or RightOrDown.
            Dictionary<string, Animation2D> animations = base.CreateAnimations();
            Animation2D animation;

            animation = new Animation2D(this.Game)
            {
                Texture = this.Game.ContentManager.Load<Microsoft.Xna.Framework.Graphics.Texture2D>("flying_pig_lr"),
                FrameCount = 20,
                Height = 91, 
                FrameTime = 40, 
                Width = 102, 
                Active=false
            };
            animations.Add(LeftOrUp, animation);

            animation = new Animation2D(this.Game)
            {
                Texture = this.Game.ContentManager.Load<Microsoft.Xna.Framework.Graphics.Texture2D>("flying_pig_rl"),
                FrameCount = 20,
                Height = 91, 
                FrameTime = 40, 
                Width = 102,
                Active = false
            };
            animations.Add(RightOrDown, animation);

            return animations;
        }

        protected override void OnObjectDestroyed()
        {
            base.OnObjectDestroyed();
            this.Game.CurrentMode.Player.Health += 1;
            this.Game.ElapsedTime -= 15;
        }

        protected override Vector2 GetStartPositionHorizontal()
        {
            if (this.RandomStartPosition == StartRightOrAbove)
            {
                return new Vector2(this.Game.GamePadBounds.Right,
                    this.Game.Randomizer.Next(this.Game.GamePadBounds.Top, this.Game.GamePadBounds.Bottom - this.ScaledHeight));
            }
            else
            {
                // Left minus the scaled width puts the sprite wholly beyond the left edge, for
                // example Left 0 and ScaledWidth 153 give x = -153. Random.Next excludes its upper
                // bound, so y runs from Top to just below Bottom minus the scaled height, and it
                // throws if that bound is below Top.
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
            this.Scale = Math.Max(1.5, Game.Randomizer.NextDouble());
            // Width and Height come from the active animation's 102 by 91 frames, and both
            // animations get the scale before the start position is computed.
            this.Width = this.ActiveAnimation.Width;
            this.Height = this.ActiveAnimation.Height;
            this.ActiveAnimation.Scale = this.Scale;
            this.DestroyAnimation.Scale = this.Scale;
            this.Position = GetStartPositionHorizontal();
            this.Active = true;
        }

        #endregion
    }
}
