/*
 * A penalty target that is destroyed by one hit. Destroying it plays the police sound, leaves a
 * bullet hole where it stood, vibrates the phone for a second and takes one point of player
 * health. It enters from the left or right edge at a random height, with 15 pixels of sprite
 * hanging past that edge, and plays a non-looping 27-frame animation. Initialize must size and
 * scale the target before computing its start position, because that position depends on
 * ScaledWidth and ScaledHeight.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Cylaza.Phone.GameEngine;
using Microsoft.Devices;

namespace cylaza.Phone.RoosterShooter
{
    public sealed class RoosterPoliceBrownSide : Target
    {
        /// <summary>
        /// The number of pixels the sprite hangs past the side edge it starts from.
        /// </summary>
        private const int PixelToTheViewpointSide = 15;

        public RoosterPoliceBrownSide(Game game) : base(game)
        {
            Health = 1;
            // A negative value, unlike the positive ScoreValue of the ordinary roosters.
            ScoreValue = -5;
        }

        public RoosterPoliceBrownSide()
        {
            Health = 1;
            ScoreValue = -5;
        }

        protected override Vector2 GetStartPositionHorizontal()
        {
            // Y is random from Top to Bottom - ScaledHeight, so the sprite fits vertically. From
            // the right, X = Right - ScaledWidth + 15: with Right 800 and ScaledWidth 112 that
            // gives 703, leaving 15 pixels past the edge. From the left, X = Left - 15.
            return RandomStartPosition == StartRightOrAbove ? new Vector2
                                 {
                                     X = Game.GamePadBounds.Right - ScaledWidth + PixelToTheViewpointSide,
                                     Y = Game.Randomizer.Next(Game.GamePadBounds.Top,
                                                              Game.GamePadBounds.Bottom - ScaledHeight)
                                 }
                                 : new Vector2
                                 {
                                     X = Game.GamePadBounds.Left - PixelToTheViewpointSide,
                                     Y = Game.Randomizer.Next(Game.GamePadBounds.Top,
                                                              Game.GamePadBounds.Bottom - ScaledHeight)
                                 };
        }

        protected override Dictionary<string, Animation2D> CreateAnimations()
        {
            var animations = base.CreateAnimations();

            Animation2D animation;

            // The LeftOrUp key gets the "sideR" sheet and RightOrDown gets the "sideL" sheet. Each
            // plays 27 frames of 100 once, 2700 in total, with no loop.
            animation = new Animation2D(Game)
                                      {
                                          Texture = Game.ContentManager.Load<Microsoft.Xna.Framework.Graphics.Texture2D>("rooster_police_brown_sideR"),
                                          FrameCount = 27,
                                          Height = 150,
                                          FrameTime = 100,
                                          Width = 75,
                                          Active = false,
                                          Looping = false
                                      };
            animations.Add(LeftOrUp, animation);
                animation = new Animation2D(Game)
                                      {
                                          Texture = Game.ContentManager.Load<Microsoft.Xna.Framework.Graphics.Texture2D>("rooster_police_brown_sideL"),
                                          FrameCount = 27,
                                          Height = 150,
                                          FrameTime = 100,
                                          Width = 75,
                                          Active = false,
                                          Looping = false
                                      };
                animations.Add(RightOrDown, animation);

            return animations;
        }

        public override void Initialize()
        {
            base.Initialize();
            // Math.Max keeps Scale at 1.5 or above. The same Scale is copied into both the active
            // and the destroy animation, so the sprite keeps its size when it is destroyed.
            Scale = Math.Max(1.5, Game.Randomizer.NextDouble());
            Width = ActiveAnimation.Width;
            Height = ActiveAnimation.Height;
            ActiveAnimation.Scale = Scale;
            DestroyAnimation.Scale = Scale;

            // Computed only after Scale, Width and Height are set, because the start position
            // reads ScaledWidth and ScaledHeight.
            Position = GetStartPositionHorizontal();

            Active = true;
        }

        protected override void OnObjectDestroyed()
        {
            base.OnObjectDestroyed();
            SoundEffects[PoliceSound].Play();
            var bulletHole = new BulletHole(Game);
            bulletHole.Initialize();
            // Position is assigned after Initialize, so the hole lands on the target's position
            // whatever Initialize set.
            bulletHole.Position = Position;
            Game.CurrentMode.Level.Objects.Add(bulletHole);
            // The vibration lasts 1000 ms.
            VibrateController.Default.Start(TimeSpan.FromMilliseconds(1000));

            // The player starts with Health 5 in RoosterShooterPlayer, so five such hits bring it
            // to 0.
            Game.CurrentMode.Player.Health -= 1;
        }
    }
}
