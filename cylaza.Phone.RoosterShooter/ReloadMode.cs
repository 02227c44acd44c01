/*
 * Runs the reload game mode: a 90-unit time limit, five shots per clip, and a shake of the device
 * to reload. Each Update decrements ammunition on a tap, hides the spent bullet icons and shows a
 * blinking reload prompt at zero. A shake on the Z axis refills the clip and re-shows the icons.
 * CreateGameInfos must create the icons "ammunition_0" to "ammunition_4" and "reload", because the
 * update and shake code index them by these keys.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input.Touch;
using Cylaza.Phone.GameEngine;
using ShakeGestures;




namespace cylaza.Phone.RoosterShooter
{
    public class ReloadMode : RoosterShooterMode
    {
        #region Constants

        /// <summary>
        /// This is the clip size. It is used for the starting ammunition, for the upper bound when
        /// icons are hidden, and for the refill value.
        /// </summary>
        private const int PLAYER_AMMUNITION = 5;

        #endregion

        #region Fields

        private ShakeGesturesHelper _shakeGesture;
        private Cylaza.Phone.GameEngine.SoundEffect soundEffectReload;
        private Cylaza.Phone.GameEngine.SoundEffect soundEffectNoAmmunition;
        #endregion

        #region Constructors

        public ReloadMode(Game game)
            : base(game)
        {
            // CheckGameOver compares the elapsed time to this value with equality.
            EndTime = 90;
            // The shake helper is one shared instance, so the handler added here is taken off again
            // in Clean, when this mode is released.
            _shakeGesture = ShakeGesturesHelper.Instance;
            // Two moves are enough to count as a shake. The handler is subscribed before the
            // helper is turned on.
            _shakeGesture.MinimumRequiredMovesForShake = 2;
            _shakeGesture.ShakeGesture += new EventHandler<ShakeGestures.ShakeGestureEventArgs>(_shakeGesture_ShakeGesture);
            _shakeGesture.Active = true;
            RoosterShooterPlayer.Ammunition = PLAYER_AMMUNITION;
            // AllowToPlay takes the mute state as it is at construction, so changing the mute
            // setting later does not affect these two sounds.
            soundEffectReload = new Cylaza.Phone.GameEngine.SoundEffect
            {
                TheSoundEffect = Game.ContentManager.Load<Microsoft.Xna.Framework.Audio.SoundEffect>("sound/reload"),
                AllowToPlay = !this.Game.IsMute
            };
            soundEffectNoAmmunition = new Cylaza.Phone.GameEngine.SoundEffect
            {
                TheSoundEffect = Game.ContentManager.Load<Microsoft.Xna.Framework.Audio.SoundEffect>("sound/empty"),
                AllowToPlay = !this.Game.IsMute
            };
        }

        #endregion



        #region Methods

        protected override void Clean()
        {
            _shakeGesture.ShakeGesture -= _shakeGesture_ShakeGesture;
            base.Clean();
        }

        protected override Level CreateLevel()
        {
            // Only level numbers 1 to 5 are mapped. Any other number throws
            // InvalidOperationException, for example LevelNumber 6.
            int level = ((Game)Game).LevelNumber;

            switch (level)
            {
                case 1:
                    return new LevelReload1(Game);
                case 2:
                    return new LevelReload2(Game);
                case 3:
                    return new LevelReload3(Game);
                case 4:
                    return new LevelReload4(Game);
                case 5:
                    return new LevelReload5(Game);
                default:
                    throw new InvalidOperationException(String.Format("The level {0} is not supported.", level));
            }
        }

        protected override void CheckGameOver()
        {
            // The game stops when health reaches 0 or when the elapsed time equals EndTime
            // exactly.
            if (Player.Health == 0 || Game.ElapsedTime == EndTime)
            {
                Game.Stop();
            }
        }

        protected override Dictionary<string, GameInfo> CreateGameInfos()
        {
            // The reload entries are added beside the base entries such as "time".
            Dictionary<string, GameInfo> results = base.CreateGameInfos();
            // The icons start from the pad's left edge plus 395, and then 25 more before the loop.
            // Each icon adds 15, so with Left 0 the five bullets sit at x 435, 450, 465, 480 and
            // 495.
            int xposition = Game.GamePadBounds.Left + 395;


            SpriteFont gameFont = Game.ContentManager.Load<SpriteFont>("gameFontReload");
            Cylaza.Phone.GameEngine.Texture2D texture = Game.ContentManager.Load<Microsoft.Xna.Framework.Graphics.Texture2D>("bullet_middle");
            // The reload prompt starts hidden. UpdateAmmunition shows it at zero ammunition, and
            // the shake handler hides it again.
            GameInfo gameInfoReload = new GameInfo(Game)
            {
                Font = gameFont,
                Text = AppResource.strGameAmmunitionReload,
                Position = new Vector2(125, 130),
                DynamicText = new string[] { string.Empty },
                Blink = true,
                Color = Microsoft.Xna.Framework.Color.Red,
                Active = false
            };
            results.Add("reload", gameInfoReload);



            xposition += 25;
            // One icon is created per round currently held. Because the constructor sets the count
            // to 5, this yields keys "ammunition_0" to "ammunition_4".
            for (int i = 0; i < RoosterShooterPlayer.Ammunition; i++)
            {
                xposition += 15;
                GameInfo gameInfo = new GameInfo(Game)
                 {
                     Texture2D = texture,
                     Position = new Vector2(xposition, Game.GamePadBounds.Height + 10)
                 };

                results.Add(String.Format("ammunition_{0}", i), gameInfo);
            }
            return results;
        }


        public override void Update(int gameTime)
        {
            base.Update(gameTime);
            // Shows the remaining time. For example, EndTime 90 with 30 elapsed displays "60".
            GameInfos["time"].DynamicText[0] = (App.Game.CurrentMode.EndTime - Game.ElapsedTime).ToString();
            UpdateAmmunition(PLAYER_AMMUNITION);
            // This check runs after UpdateAmmunition has already decremented the count for the
            // tap. A tap at 0 rounds therefore leaves -1 and plays the empty sound in the same
            // frame.
            if (App.Game.Gesture.GestureType == GestureType.Tap)
                if (RoosterShooterPlayer.Ammunition < 0)
                {
                    soundEffectNoAmmunition.Play();
                }
        }

        private void UpdateAmmunition(int ammunition)
        {
            // Hides the icons from the current count up to the clip size. For example, with 3
            // rounds left, icons 3 and 4 are hidden.
            for (int i = RoosterShooterPlayer.Ammunition; i < ammunition; i++)
            {
                // With a negative count the loop starts at index -1, so this guard skips the
                // lookup of a key that does not exist.
                if (RoosterShooterPlayer.Ammunition >= 0)
                {
                    GameInfos[String.Format("ammunition_{0}", i)].Active = false;
                    if (RoosterShooterPlayer.Ammunition == 0)
                    {
                        GameInfos["reload"].Active = true;
                    }

                }
            }
            // Each tap removes one round, and the count can go below zero. The next frame then
            // hides the icons for the new count.
            if (App.Game.Gesture.GestureType == GestureType.Tap)
            {
                RoosterShooterPlayer.Ammunition--;
            }
        }



        private void DeactivateReloadText()
        {
            if (GameInfos.ContainsKey("reload"))
            {
                GameInfos["reload"].Active = false;
            }
        }

        private void RefillAmmunition()
        {
            // Re-shows the icons from 0 up to the current count. After a Z-axis reload this means
            // all five.
            for (int i = 0; i < RoosterShooterPlayer.Ammunition; i++)
            {

                if (GameInfos.ContainsKey(String.Format("ammunition_{0}", i)))
                {
                    GameInfos[String.Format("ammunition_{0}", i)].Active = true;
                }
            }
        }

        #endregion

        #region Events

        void _shakeGesture_ShakeGesture(object sender, ShakeGestureEventArgs e)
        {
            // Only a Z-axis shake refills the clip, and only when it is not already full. In that
            // case the reload sound plays.
            if (e.ShakeType == ShakeType.Z)
            {
                if (RoosterShooterPlayer.Ammunition < PLAYER_AMMUNITION)
                {
                    RoosterShooterPlayer.Ammunition = PLAYER_AMMUNITION;

                    soundEffectReload.Play();
                }
            }


            // The icon refresh and the hiding of the prompt run on every shake, whatever its type.
            RefillAmmunition();
            DeactivateReloadText();
        }

        #endregion
    }
}
