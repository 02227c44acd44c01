/*
 * An abstract base for shootable targets. It supplies the shared explosion animation and the
 * explosion and metal sounds. It picks a random start side and scale, selects the direction
 * animation, adds the target's ScoreValue to the level on destruction, and accepts hits only from
 * taps, and in Reload mode only while the player has ammunition. Subclasses add their own
 * animations under the LeftOrUp and RightOrDown keys, and override the start position and
 * motivator.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Cylaza.Phone.GameEngine;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Devices;
using Microsoft.Xna.Framework.Input.Touch;

namespace cylaza.Phone.RoosterShooter
{
    public abstract class Target : DestroyableObject
    {
        /// <summary>
        /// Subclasses must register animations under both of these keys, because Initialize looks
        /// them up directly and a missing key throws.
        /// </summary>
        public const string LeftOrUp = "leftOrUp";
        public const string RightOrDown = "rightOrDown";
        public const string PoliceSound = "policeSound";
        private const string Explosion = "explosion";
        private const string BulletHole1 = "shoot_glas1";
        private const string BulletHole2 = "shoot_glas2";
        private const string BulletHole3 = "shoot_glas3";
        private const string BulletHole4 = "shoot_glas4";

        private const string ExplosionSound = "explosionSound";

        /// <summary>
        /// A RandomStartPosition equal to this value selects the RightOrDown animation; any other
        /// value selects LeftOrUp.
        /// </summary>
        protected const int StartRightOrAbove = 0;

        public int RandomStartPosition { get; private set; }

        public Target() { }
        public Target(Cylaza.Phone.GameEngine.Game game) : base(game) { }

        protected override Dictionary<string, Animation2D> CreateAnimations()
        {
            Dictionary<string, Animation2D> result = new Dictionary<string,Animation2D>();

            Animation2D animation = new Animation2D(base.Game) { Texture = Game.ContentManager.Load<Microsoft.Xna.Framework.Graphics.Texture2D>(Explosion), FrameCount = 12, Height=134, FrameTime = 45, Width=134, Active = false, Looping=false };
            result.Add(Target.Explosion, animation);

            return result;
        }

        protected override Dictionary<string, SoundEffect> CreateSoundEffects()
        {
            Dictionary<string, SoundEffect> result = new Dictionary<string, SoundEffect>();
            // AllowToPlay is taken from IsMute once, when the dictionary is built.
            SoundEffect soundEffect = new SoundEffect() { TheSoundEffect = base.Game.ContentManager.Load<Microsoft.Xna.Framework.Audio.SoundEffect>("sound/explosion"), AllowToPlay = !base.Game.IsMute };
            result.Add(Target.ExplosionSound, soundEffect);
            soundEffect = new SoundEffect() { TheSoundEffect = base.Game.ContentManager.Load<Microsoft.Xna.Framework.Audio.SoundEffect>("sound/metal"), AllowToPlay = !base.Game.IsMute };
            // The PoliceSound key holds the sound/metal clip, which a subclass plays when a target
            // escapes.
            result.Add(Target.PoliceSound, soundEffect);
            return result;
        }

        protected override Motivator CreateMotivator()
        {
            return null;
        }

        protected virtual Vector2 GetStartPositionVertical() { return new Vector2(); }

        protected virtual Vector2 GetStartPositionHorizontal() { return new Vector2(); }

        protected override void OnObjectDestroyed()
        {
            // This does not call the base method; subclasses that override it call this one to get
            // the explosion and scoring.
            base.SoundEffects[Target.ExplosionSound].Play();
            // Example: destroying a 10-point thief raises the current score by 10.
            base.Game.CurrentMode.Level.CurrentScore += ScoreValue;
        }

        protected override Rectangle GetShape()
        {
            // The hit box takes its top-left corner from Position, truncated to whole pixels, and
            // its size from the scaled width and height.
            return new Rectangle((int)Position.X, (int)Position.Y, ScaledWidth, ScaledHeight);
        }

        public override void Initialize()
        {
            // The start side is drawn before base.Initialize, and the animation choice below
            // depends on it.
            RandomStartPosition = base.Game.Randomizer.Next(StartRightOrAbove, 2);
            base.Initialize();
            // The explosion animation registered in CreateAnimations becomes the destroy
            // animation. It is kept inactive until the target is destroyed.
            DestroyAnimation = Animations[Target.Explosion];
            DestroyAnimation.Active = false;

            if (RandomStartPosition == StartRightOrAbove)
            {
                ActiveAnimation = this.Animations[Target.RightOrDown];
            }
            else
            {
                ActiveAnimation = this.Animations[Target.LeftOrUp];
            }

            // The scale is at least 0.5. Width and Height stay the unscaled frame size of the
            // animation, and the scale goes to both animations.
            this.Scale = Math.Max(0.5, Game.Randomizer.NextDouble());

            this.Width = ActiveAnimation.Width;
            this.Height = ActiveAnimation.Height;

            ActiveAnimation.Scale = Scale;
            DestroyAnimation.Scale = Scale;

            this.Active = true;
        }

        public override void Update(int gameTime)
        {
            base.Update(gameTime);
        }

        public override void Draw(int gameTime)
        {
            base.Draw(gameTime);
        }

        protected override void HandleCollisionDetectedInput()
        {
            // Only tap gestures count as hits; other gesture types on the target are ignored.
            if (Game.Gesture.GestureType == GestureType.Tap)
            {
                // Outside Reload mode a tap always passes through; in Reload mode it needs
                // Ammunition above zero.
                if (App.Game.Mode != GameMode.Reload || RoosterShooterPlayer.Ammunition > 0)
                {
                    base.HandleCollisionDetectedInput();
                }
            }
        }
    }
}
