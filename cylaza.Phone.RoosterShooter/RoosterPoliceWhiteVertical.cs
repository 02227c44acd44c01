/*
 * Defines a white police rooster that moves vertically across the pad: it starts on the bottom
 * edge or above the top edge at a random horizontal spot and is moved in the matching direction.
 * It is worth -10 points. When destroyed it plays the police sound, leaves a bullet hole, vibrates
 * for one second and takes one health point from the player.
 */
using System;
using System.Collections.Generic;
using Cylaza.Phone.GameEngine;
using Microsoft.Xna.Framework;
using Microsoft.Devices;

namespace cylaza.Phone.RoosterShooter
{
    public class RoosterPoliceWhiteVertical : Target
    {
        public RoosterPoliceWhiteVertical(Game game)
            : base(game)
        {
            Health = 1;
            ScoreValue = -10;
        }

        /// <summary>
        /// Sets the same health and score as the other constructor, so both ways of creating it
        /// start with 1 health and -10 points.
        /// </summary>
        public RoosterPoliceWhiteVertical()
        {
            Health = 1;
            ScoreValue = -10;
        }

        protected override Dictionary<string, Animation2D> CreateAnimations()
        {
            var animations = base.CreateAnimations();
            Animation2D animation;

            // Both directions load the same "rooster_police_white_ud" sheet: 14 frames of 146 by
            // 216 at frame time 30, inactive at first.
            animation = new Animation2D(Game)
            {
                Texture = Game.ContentManager.Load<Microsoft.Xna.Framework.Graphics.Texture2D>("rooster_police_white_ud"),
                FrameCount = 14,
                Height = 216,
                FrameTime = 30,
                Width = 146,
                Active = false
            };
            // Dictionary.Add throws if the base dictionary already holds LeftOrUp or RightOrDown.
            animations.Add(LeftOrUp, animation);

            animation = new Animation2D(Game)
            {
                Texture = Game.ContentManager.Load<Microsoft.Xna.Framework.Graphics.Texture2D>("rooster_police_white_ud"),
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
            Vector2 position;

            // Example: with pad bounds Left 0, Right 800, Top 0, Bottom 480 and a scaled size of
            // 146 by 216, X lies between 146 and 654, leaving a sprite-width margin on both sides.
            // A start value of 0 gives Y 264, resting on the bottom edge inside the pad; any other
            // value gives Y -216, fully above it.
            if (RandomStartPosition == 0) // on bottom of pad
            {
                position = new Vector2
                {
                    X = Game.Randomizer.Next(Game.GamePadBounds.Left + ScaledWidth, Game.GamePadBounds.Right - ScaledWidth),
                    Y = Game.GamePadBounds.Bottom - ScaledHeight
                };
            }
            else
            {
                position = new Vector2
                {
                    X = Game.Randomizer.Next(Game.GamePadBounds.Left + ScaledWidth, Game.GamePadBounds.Right - ScaledWidth),
                    Y = Game.GamePadBounds.Top - ScaledHeight
                };
            }

            return position;
        }

        protected override Motivator CreateMotivator()
        {
            // Passes true for the same RandomStartPosition == 0 case, so the movement direction
            // matches the start edge.
            return new VerticalMovitvator(Game, this, RandomStartPosition == 0);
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

            // The vibration lasts 1000 ms, one second.
            VibrateController.Default.Start(TimeSpan.FromMilliseconds(1000));

            // Each destroyed police rooster lowers health by one; the modes' CheckGameOver stops
            // the game when it reads 0.
            Game.CurrentMode.Player.Health = Game.CurrentMode.Player.Health - 1;

        }


        public override void Initialize()
        {
            base.Initialize();

            // Computed after base.Initialize, so it uses the RandomStartPosition and scaled size
            // set by then.
            Position = GetStartPositionVertical();
            Active = true;
        }

    }



}
