/*
 * Defines a one-hit target worth 10 points that starts at the bottom of the play area and moves
 * upward only. Both direction animations use the same sprite sheet. Initialize runs the Target
 * setup, rolls a new scale, and only then computes the start position, because that position
 * depends on the scaled size. If the target escapes, it plays the metal sound, places four bullet
 * holes, vibrates the phone, takes two health from the player and adds 10 to the elapsed time.
 * Shooting it scores its points and subtracts 10 from the elapsed time.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Cylaza.Phone.GameEngine;
using Microsoft.Devices;

namespace cylaza.Phone.RoosterShooter
{
    public class RoosterThiefWhiteVertical : Target
    {
        public RoosterThiefWhiteVertical(Game game)
            : base(game)
        {
            this.Health = 1;
            this.ScoreValue = 10;
        }

        public RoosterThiefWhiteVertical() { this.Health = 1; 
            this.ScoreValue = 10;
        }

        protected override Dictionary<string, Animation2D> CreateAnimations()
        {
            Dictionary<string, Animation2D> result = base.CreateAnimations();

            Animation2D animation = new Animation2D(base.Game) { Texture = Game.ContentManager.Load<Microsoft.Xna.Framework.Graphics.Texture2D>("thief_white_ud"), FrameCount = 14, Height = 216, FrameTime = 30, Width = 146, Active = false };
            result.Add(Target.LeftOrUp, animation);

            animation = new Animation2D(base.Game) { Texture = Game.ContentManager.Load<Microsoft.Xna.Framework.Graphics.Texture2D>("thief_white_ud"), FrameCount = 14, Height = 216, FrameTime = 30, Width = 146, Active = false  };
            result.Add(Target.RightOrDown, animation);

            return result;
        }

        protected override Vector2 GetStartPositionVertical()
        {
            // X keeps a full scaled width of margin inside both sides. Y puts the top of the shape
            // half its scaled height above the bottom edge, using integer division, so the lower
            // half starts below the area.
            return new Vector2() { X = Game.Randomizer.Next(Game.GamePadBounds.Left + ScaledWidth, Game.GamePadBounds.Right - ScaledWidth), Y = Game.GamePadBounds.Bottom - ScaledHeight / 2 };
        }

        protected override Motivator CreateMotivator()
        {
            return new VerticalMovitvatorOnlyUp(Game, this);
        }

        public override void Initialize()
        {
            base.Initialize();
            // This overwrites the scale Target.Initialize already chose, with a value of at least
            // 0.5. The sizes and animation scales are reapplied to match the new value.
            Scale = Math.Max(0.5, Game.Randomizer.NextDouble());
            this.Width = ActiveAnimation.Width;
            this.Height = ActiveAnimation.Height;
            ActiveAnimation.Scale = Scale;
            DestroyAnimation.Scale = Scale;

            // The position is set only after the scale is final, because GetStartPositionVertical
            // reads ScaledWidth and ScaledHeight.
            Position = GetStartPositionVertical();

            this.Active = true;
        }

        protected override void FailedToDestroy()
        {
            SoundEffects[PoliceSound].Play();

            BulletHole bh1 = new BulletHole(Game);
            BulletHole bh2 = new BulletHole(Game);
            BulletHole bh3 = new BulletHole(Game);
            BulletHole bh4 = new BulletHole(Game);
            bh1.Initialize();
            bh2.Initialize();
            bh3.Initialize();
            bh4.Initialize();
            // The bullet-hole positions use fixed pixel ranges, not GamePadBounds.
            Vector2 position1 = new Vector2() { X = Game.Randomizer.Next(50, 730), Y = Game.Randomizer.Next(50, 350) };
            bh1.Position = position1;
            Vector2 position2 = new Vector2() { X = Game.Randomizer.Next(50, 730), Y = Game.Randomizer.Next(50, 350) };
            bh2.Position = position2;
            Vector2 position3 = new Vector2() { X = Game.Randomizer.Next(50, 730), Y = Game.Randomizer.Next(50, 350) };
            bh3.Position = position3;
            Vector2 position4 = new Vector2() { X = Game.Randomizer.Next(50, 730), Y = Game.Randomizer.Next(50, 350) };
            bh4.Position = position4;
            // The bullet holes are added to the current level's object list, where they live from
            // then on.
            Game.CurrentMode.Level.Objects.Add(bh1); 
            Game.CurrentMode.Level.Objects.Add(bh2);
            Game.CurrentMode.Level.Objects.Add(bh3);
            Game.CurrentMode.Level.Objects.Add(bh4);

            // The vibration lasts 1000 ms.
            VibrateController.Default.Start(TimeSpan.FromMilliseconds(1000));
            // Health is not clamped here; a player with 1 health ends at -1, and CheckPlayerLife
            // then hides every icon.
            Game.CurrentMode.Player.Health -= 2;
            Game.ElapsedTime += 10;
        }

        protected override void OnObjectDestroyed()
        {
            base.OnObjectDestroyed();
            // base.OnObjectDestroyed first plays the explosion and adds the 10 points, then the
            // elapsed time goes back by 10.
            Game.ElapsedTime-=10;
        }
    }
}
