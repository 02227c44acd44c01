/*
 * Defines a white police rooster that crosses the pad horizontally: it starts fully outside the
 * left or right edge at a random height and is moved toward the other side. It is worth -10
 * points. When destroyed it plays the police sound, leaves a bullet hole, vibrates the phone and
 * takes one health point from the player.
 */
using System.Collections.Generic;
using Cylaza.Phone.GameEngine;
using Microsoft.Devices;
using Microsoft.Xna.Framework;
using System;

namespace cylaza.Phone.RoosterShooter
{
    public sealed class RoosterPoliceWhiteHorizontal : Target
    {
        public RoosterPoliceWhiteHorizontal(Game game)
            : base(game)
        {
            Health = 1;
            ScoreValue = -10;
        }

        /// <summary>
        /// Sets the same health and score as the other constructor, so an instance starts with 1
        /// health and -10 points however it was created.
        /// </summary>
        public RoosterPoliceWhiteHorizontal()
        {
            Health = 1;
            ScoreValue = -10;
        }

        protected override Dictionary<string, Animation2D> CreateAnimations()
        {
            var animations = base.CreateAnimations();
            Animation2D animation;

            // Both sprite sheets have 14 frames of 146 by 158 at a frame time of 30 and start
            // inactive; only the texture differs by direction.
            animation = new Animation2D(Game)
            {
                Texture = Game.ContentManager.Load<Microsoft.Xna.Framework.Graphics.Texture2D>("rooster_police_white_lr"),
                FrameCount = 14,
                Height = 158,
                FrameTime = 30,
                Width = 146,
                Active = false
            };
            // Added to the base dictionary; Dictionary.Add throws if the base already holds
            // LeftOrUp or RightOrDown.
            animations.Add(LeftOrUp, animation);

            animation = new Animation2D(Game)
            {
                Texture = Game.ContentManager.Load<Microsoft.Xna.Framework.Graphics.Texture2D>("rooster_police_white_rl"),
                FrameCount = 14,
                Height = 158,
                FrameTime = 30,
                Width = 146,
                Active = false
            };
            animations.Add(RightOrDown, animation);




            return animations;
        }
         

        protected override Vector2 GetStartPositionHorizontal()
        {
            Vector2 position;

            // Example: with pad bounds Left 0, Right 800, Top 0, Bottom 480 and a scaled size of
            // 146 by 158, a right start gives X 800 and a left start X -146, both just off the
            // pad, while Y lies between 0 and 322 so the whole sprite fits vertically.
            if (RandomStartPosition == StartRightOrAbove) // right of pad
            {
                position = new Vector2
                {
                    X = Game.GamePadBounds.Right,
                    Y = Game.Randomizer.Next(Game.GamePadBounds.Top, Game.GamePadBounds.Bottom - ScaledHeight)
                };
            }
            else
            {
                position = new Vector2
                {
                    X = Game.GamePadBounds.Left - ScaledWidth,
                    Y = Game.Randomizer.Next(Game.GamePadBounds.Top, Game.GamePadBounds.Bottom - ScaledHeight)
                };
            }
            return position;
        }

        protected override Motivator CreateMotivator()
        {
            // Uses the same StartRightOrAbove test as the start position, so the direction flag
            // matches the side the rooster starts on; the two must stay in step.
            return new HorizontalMovitvator(Game, this, RandomStartPosition == StartRightOrAbove);
        }

        protected override void OnObjectDestroyed()
        {
            base.OnObjectDestroyed();

            SoundEffects[PoliceSound].Play();
            var bulletHole = new BulletHole(Game);
            bulletHole.Initialize();
            // Set after Initialize so the hole lands at this target's position whatever Initialize
            // assigns.
            bulletHole.Position = Position;
            Game.CurrentMode.Level.Objects.Add(bulletHole);

            // The vibration lasts 1000 ms.
            VibrateController.Default.Start(TimeSpan.FromMilliseconds(1000));

            // Each destroyed police rooster lowers health by one; the modes' CheckGameOver stops
            // the game when it reads 0.
            Game.CurrentMode.Player.Health = Game.CurrentMode.Player.Health - 1;

        }

        public override void Initialize()
        {
            base.Initialize();

            // Computed after base.Initialize, so it uses whatever RandomStartPosition and scaled
            // size hold at that point.
            Position = GetStartPositionHorizontal();
            Active = true;
        }

    }



}
