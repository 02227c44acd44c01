/*
 * The player's crosshair: health of five, a single-frame crosshair sprite, acceleration-driven
 * movement that begins at the screen center, and a 3-by-3 hit box at the sprite's middle. After
 * each base update it checks for a tap. If that tap left no destroyed object in the level, it
 * plays a failure sound, except in Reload mode with no ammunition left.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input.Touch;
using Cylaza.Phone.GameEngine;

namespace cylaza.Phone.RoosterShooter
{
    sealed class RoosterShooterPlayer : Player
    {
        /// <summary>
        /// Static, so a single ammunition count is shared by every player instance.
        /// </summary>
        public static int Ammunition { get; set; }
        private SoundEffect soundEffectFailed;
        
        public RoosterShooterPlayer(Cylaza.Phone.GameEngine.Game game)
            : base(game)
        {
            Health = 5;
            // AllowToPlay is computed from IsMute once, at construction, so muting later does not
            // change it.
            soundEffectFailed = new SoundEffect {TheSoundEffect = Game.ContentManager.Load<Microsoft.Xna.Framework.Audio.SoundEffect>("sound/failed"), AllowToPlay = !Game.IsMute};
        }

        protected override Dictionary<string, Animation2D> CreateAnimations()
        {
            Animation2D animation;
            animation = new Animation2D(Game)
                            {
                                Texture = Game.ContentManager.Load<Microsoft.Xna.Framework.Graphics.Texture2D>("fadenkreuz"),
                                FrameCount = 1,
                                Height = 176,
                                FrameTime = 1000,
                                Width = 254,
                                Scale = Scale,
                            };
            return new Dictionary<string, Animation2D>(1)
                       {
                           {ActiveAnimationName, animation}
                       };
        }

        protected override Motivator CreateMotivator()
        {
            // Creating the motivator also moves the player to the screen center, so the crosshair
            // starts there.
            Position = Game.GetCenterPosition();

            return new AccelerationMotivator(Game, this);
        }

        protected override Rectangle GetShape()
        {
            // With Position (100, 50), Width 254 and Height 176, the box starts at (227, 138) and
            // reaches 3 pixels right and down from the sprite's center.
            int x = (int)Position.X + Width / 2;
            int y = (int)Position.Y + Height / 2;
            return new Rectangle(x, y, 3, 3);
        }

        public override void Update(int gameTime)
        {
            base.Update(gameTime);
            PlayFailedSound();
        }
        /// <summary>
        /// Reset to true on each tap and cleared as soon as a destroyed object is found.
        /// </summary>
        private bool _playFailedSound = true;
        private void PlayFailedSound()
        {
            if (App.Game.Gesture.GestureType == GestureType.Tap)
            {
                _playFailedSound = true;

                // Any DestroyableObject already flagged IsDestroyed counts as a hit and suppresses
                // the sound; objects of other types are skipped.
                foreach (var obj in Game.CurrentMode.Level.Objects)
                {
                    var destroyable = obj as DestroyableObject;
                    if (destroyable != null && destroyable.IsDestroyed)
                    {
                        _playFailedSound = false;
                        break;
                    }
                }

                if (_playFailedSound)
                {
                    // In Reload mode with Ammunition at 0 or below, a missed tap stays silent.
                    if (!(App.Game.Mode == GameMode.Reload && Ammunition <= 0))
                    {
                        soundEffectFailed.Play(); 
                    }
                }
            }
        }
    }
}
