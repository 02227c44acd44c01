/*
 * Defines a vertically moving police target with Health 1 and a score value of minus five. It
 * chooses a start edge from RandomStartPosition, places itself on that edge at a random column,
 * and passes the same choice to its motivator as the direction flag. When destroyed it plays the
 * police sound, leaves a bullet hole, vibrates the phone for one second and takes one from the
 * player's health.
 */
using System;
using System.Collections.Generic;
using System.IO.IsolatedStorage;
using System.Windows;
using System.Windows.Controls;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input.Touch;
using Timer = System.Threading.Timer;
using Cylaza.Phone.GameEngine;
using System.Threading;

namespace cylaza.Phone.RoosterShooter
{
    /// <summary>
    /// brown police rooster
    /// </summary>
    public class RoosterPoliceBrownVertical : Target
    {
        public RoosterPoliceBrownVertical(Game game)
            : base(game)
        {
            // Both constructors set the same Health and ScoreValue, so a change to one must be
            // copied to the other.
            Health = 1;
            ScoreValue = -5;
        }

        public RoosterPoliceBrownVertical()
        {
            Health = 1;
            ScoreValue = -5;
        }

        protected override Dictionary<string, Animation2D> CreateAnimations()
        {
            Dictionary<string, Animation2D> animations = base.CreateAnimations();

            // Up and down use the same texture and size, 14 frames of 146 by 216, so one strip
            // plays in both directions; both start inactive.
            Animation2D up = new Animation2D(Game)
                {
                    Texture = Game.ContentManager.Load<Microsoft.Xna.Framework.Graphics.Texture2D>("rooster_police_brown_ud"),
                    FrameCount = 14,
                    Height = 216,
                    FrameTime = 30,
                    Width = 146,
                    Active = false
                };

            animations.Add(LeftOrUp, up);


            Animation2D down = new Animation2D(Game)
                {
                    Texture = Game.ContentManager.Load<Microsoft.Xna.Framework.Graphics.Texture2D>("rooster_police_brown_ud"),
                    FrameCount = 14,
                    Height = 216,
                    FrameTime = 30,
                    Width = 146,
                    Active = false
                };

            animations.Add(RightOrDown, down);

            return animations;
        }


        protected override Vector2 GetStartPositionVertical()
        {
            // X is drawn so the sprite keeps a ScaledWidth margin from both sides, and Random.Next
            // excludes its upper bound. When RandomStartPosition is 0 the target starts just
            // inside the bottom edge; otherwise it starts wholly above the top edge.
            if (RandomStartPosition == 0)
            {
                return new Vector2
                    {
                        X = Game.Randomizer.Next(Game.GamePadBounds.Left + ScaledWidth,
                            Game.GamePadBounds.Right - ScaledWidth),
                        Y = Game.GamePadBounds.Bottom  - ScaledHeight
                    };
            }
            else
            {
                return new Vector2
                    {
                        X = Game.Randomizer.Next(Game.GamePadBounds.Left + ScaledWidth,
                            Game.GamePadBounds.Right - ScaledWidth),
                        Y = Game.GamePadBounds.Top - ScaledHeight
                    };
            }
        }

        protected override Motivator CreateMotivator()
        {
            // Passes true exactly when the start is at the bottom, matching the test in
            // GetStartPositionVertical, so the two tests must stay in step.
            return new VerticalMovitvator(Game, this, RandomStartPosition == 0);
        }

        protected override void OnObjectDestroyed()
        {
            base.OnObjectDestroyed();

            SoundEffects[PoliceSound].Play();
            // Add bullet hole
            BulletHole bulletHole = new BulletHole(Game);
            bulletHole.Initialize();
            // The bullet hole is initialized first, then takes the target's last position and
            // joins the current level's object list.
            bulletHole.Position = Position;
            Game.CurrentMode.Level.Objects.Add(bulletHole);

            // Vibration when hitting a police
            Microsoft.Devices.VibrateController.Default.Start(TimeSpan.FromMilliseconds(1000));


            //Remove one life from player
            Game.CurrentMode.Player.Health = Game.CurrentMode.Player.Health - 1;

        }

        public override void Initialize()
        {
            base.Initialize();
            // Position is set after base.Initialize, so it replaces any position the base class
            // assigned.
            Position = GetStartPositionVertical();
            Active = true;
        }
    }
}
