using System;
using System.Collections.Generic;
using Cylaza.Phone.GameEngine;
using Microsoft.Xna.Framework;
using Microsoft.Devices;

namespace cylaza.Phone.RoosterShooter
{
    /// <summary>
    /// RoosterPoliceHorizontal represents <see cref="Target"/> that is a police which looks horizontal and should not be shoot.
    /// </summary>
    /// <include file="IncludeComments.xml" path="Comments/Members[@name='RoosterPoliceHorizontal']/*" />
    public sealed class RoosterPoliceHorizontal : Target
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="RoosterPoliceHorizontal"/> class.
        /// </summary>
        /// <param name="game"> The game object the game component should be associated with.</param>
        /// <include file="IncludeComments.xml" path="Comments/Members[@name='RoosterPoliceHorizontal']/Constructors/Constructor[@name='0']/*" />
        public RoosterPoliceHorizontal(Game game)
            : base(game)
        {
            Health = 1;
            // A negative score value means that hitting a police bird costs 5 points instead of
            // adding them.
            ScoreValue = -5;
        }


        /// <summary>
        /// Initializes a new instance of the <see cref="RoosterPoliceHorizontal"/> class when no Game parameter is given.
        /// </summary>
        /// <include file="IncludeComments.xml" path="Comments/Members[@name='RoosterPoliceHorizontal']/Constructors/Constructor[@name='1']/*" />
        public RoosterPoliceHorizontal()
        {
            Health = 1;
            ScoreValue = -5;
        }

        /// <summary>
        /// Override in derived class to create the animations the component should use. It is called immediately before <see cref="DrawableGameComponent.LoadContent"/> is executed
        /// </summary>
        /// <include file="IncludeComments.xml" path="Comments/Members[@name='RoosterPoliceHorizontal']/CreateAnimations/*" />
        protected override Dictionary<string, Animation2D> CreateAnimations()
        {
           // FrameTime is shared by both facing animations, so they stay in step.
           var frameTime = 30;

            Dictionary<string, Animation2D> animations =  base.CreateAnimations();

            Animation2D animation = new Animation2D(Game)
            {
                Texture = Game.ContentManager.Load<Microsoft.Xna.Framework.Graphics.Texture2D>("rooster_police_rl"),
                FrameCount = 15,
                Height = 152,
                FrameTime = frameTime,
                Width = 136,
                Active = false
            };

            // The LeftOrUp and RightOrDown keys must not already be in the base dictionary, or Add
            // throws.
            animations.Add(LeftOrUp, animation);

            animation = new Animation2D(Game)
            {
                Texture = Game.ContentManager.Load<Microsoft.Xna.Framework.Graphics.Texture2D>("rooster_police_lr"),
                FrameCount = 15,
                Height = 152,
                FrameTime = frameTime,
                Width = 136,
                Active = false
            };

            animations.Add(RightOrDown, animation);

            return animations;
        }

        /// <summary>
        /// Gets the start position.
        /// </summary>
        /// <returns></returns>
        protected override Vector2 GetStartPositionHorizontal()
        {
            Vector2 StartPosition;
            // A value of 0 starts the bird just off the right edge; any other value starts it at
            // the left edge minus its width, so it enters fully unseen. The Y range stops the
            // sprite from extending below the bottom.
            if (RandomStartPosition == StartRightOrAbove)
            {
                StartPosition = new Vector2(Game.GamePadBounds.Right, Game.Randomizer.Next(Game.GamePadBounds.Top, Game.GamePadBounds.Bottom - ScaledHeight));
            }
            else
            {
                StartPosition = new Vector2(Game.GamePadBounds.Left - ScaledWidth, Game.Randomizer.Next(Game.GamePadBounds.Top, Game.GamePadBounds.Bottom - ScaledHeight));
            }
            return StartPosition;
        }

        protected override Motivator CreateMotivator()
        {
            // The direction flag must match the start side chosen in GetStartPositionHorizontal,
            // so the bird moves across the screen rather than away from it.
            return new HorizontalMovitvator(Game, this, RandomStartPosition == StartRightOrAbove);
        }

        /// <summary>
        /// Called when rooster police is destroyed.
        /// </summary>
        protected override void OnObjectDestroyed()
        {
            base.OnObjectDestroyed();

            SoundEffects[PoliceSound].Play();

            var bulletHole = new BulletHole(Game);
            bulletHole.Initialize();
            bulletHole.Position = Position;
            Game.CurrentMode.Level.Objects.Add(bulletHole);
            // The vibration lasts 1000 ms.
            VibrateController.Default.Start(TimeSpan.FromMilliseconds(1000));
            // Shooting a police bird costs the player one health point, on top of the negative
            // score.
            Game.CurrentMode.Player.Health -= 1;
        }

        public override void Initialize()
        {
            base.Initialize();

            Position = GetStartPositionHorizontal();

            Active = true;
        }
    }
}
