/*
 * Drives the game through a PhoneSession. Each test starts a mode from a menu button and a level
 * name, then feeds scripted commands ("wait", "tap", "tilt", "shake", "back"). It then checks the
 * rendered screen text, the printed log of sounds, vibrations and tasks, and the live state
 * reached through the app's static Game. Spawn and ShootAt act on that same shared Game, so they
 * only mean something inside an open session, after a wait has let the level start.
 */
using System.Linq;
using Cylaza.Phone.GameEngine;
using cylaza.Phone.RoosterShooter;
using Microsoft.Xna.Framework;
using Xunit;
using RoosterShooterApp = cylaza.Phone.RoosterShooter.App;

namespace Tests
{
    /// <summary>Playing the three modes on the host's clock, with taps, tilt and shakes.</summary>
    public class GamePlayTests
    {
        /// <summary>
        /// Read through the static Game on every use rather than kept, so it follows whatever mode
        /// is current when a step runs.
        /// </summary>
        private static Mode CurrentMode
        {
            get { return RoosterShooterApp.Game.CurrentMode; }
        }

        private static T Spawn<T>() where T : VisualObject, new()
        {
            // The game reference is set before Initialize runs. The object is then added to the
            // current level's list, where ShootAt and the tests' OfType lookups find it alongside
            // the level's own objects.
            var target = new T { Game = RoosterShooterApp.Game };
            target.Initialize();
            CurrentMode.Level.Objects.Add(target);
            return target;
        }

        /// <summary>Puts the target under the crosshair's centre and taps the game screen. The level's
        /// other objects are taken away first, so none that it spawned at random is hit as well.</summary>
        private static void ShootAt(PhoneSession phone, VisualObject target)
        {
            CurrentMode.Level.Objects.RemoveAll(other => other != target);
            var player = CurrentMode.Player;
            // The crosshair's centre is its position plus half its size. For a 40 by 40 player at
            // 400,240 it is 420,260.
            var centre = new Vector2(player.Position.X + player.Width / 2, player.Position.Y + player.Height / 2);
            // Centres the target's scaled box on that point. With the centre above, a 100 by 50
            // target goes to 370,235, so the hit point falls inside it whatever its size.
            target.Position = new Vector2(centre.X - target.ScaledWidth / 2, centre.Y - target.ScaledHeight / 2);
            phone.Run("tap");
        }

        [Fact]
        public void TimeGameShowsTheHudAndTiltMovesTheCrosshair()
        {
            using (var phone = PhoneSession.StartGame("BtnGameTimeShoot", "Level1"))
            {
                // One second lets the level start its clock, so the 60-second countdown reads 59.
                phone.Run("wait 1");
                string screen = phone.Screen;
                Assert.Contains("texture Hintergrund2 at 0,0", screen);
                Assert.Contains("texture fadenkreuz at 400,240", screen);
                Assert.Contains("texture rooster_white_", screen);
                Assert.Contains("text \"Punkte 0\"", screen);
                Assert.Contains("text \"Restzeit 59\"", screen);
                // Five hunter textures stand for the starting hearts; after a police hit the next
                // test sees four.
                Assert.Equal(5, phone.Drawn("hunter"));

                // A tilt with positive X and negative Y, held for a second, must move the
                // crosshair right of 400 and above 240, where it started.
                phone.Run("tilt 0.1 -0.2 -1", "wait 1");
                Assert.True(CurrentMode.Player.Position.X > 400);
                Assert.True(CurrentMode.Player.Position.Y < 240);
            }
        }

        [Fact]
        public void ShootingTargetsChangesScoreHeartsAndTime()
        {
            using (var phone = PhoneSession.StartGame("BtnGameTimeShoot", "Level1"))
            {
                phone.Run("wait 1");
                var rooster = CurrentMode.Level.Objects.OfType<RoosterWhiteHorizontal>().Single();
                // Giving the rooster its explosion animation as the destroy animation gives the
                // screen check below an explosion texture to find.
                rooster.DestroyAnimation = rooster.Animations["explosion"];
                ShootAt(phone, rooster);
                Assert.True(rooster.IsDestroyed);
                Assert.Contains("sound: sound/explosion", phone.Printed);
                Assert.Contains("texture explosion at", phone.Screen);
                // A white rooster is worth 2 points from a start of 0.
                Assert.Equal(2, CurrentMode.Level.CurrentScore);

                // Raising the score to 7 makes the police penalty measurable. The score falls from
                // 7 to 2, a loss of 5, and one heart goes (5 to 4), along with a metal sound, a
                // 1000 ms vibration and the broken-glass texture.
                CurrentMode.Level.CurrentScore = 7;
                phone.Run("wait 0.1");
                var police = CurrentMode.Level.Objects.OfType<RoosterPoliceHorizontal>().Single();
                ShootAt(phone, police);
                Assert.Equal(2, CurrentMode.Level.CurrentScore);
                Assert.Equal(4, CurrentMode.Player.Health);
                Assert.Contains("sound: sound/metal", phone.Printed);
                Assert.Contains("vibrate: 1000 ms", phone.Printed);
                Assert.Contains("texture shoot_glas", phone.Screen);
                Assert.Equal(4, phone.Drawn("hunter"));

                phone.Run("wait 20.5");
                // The elapsed count is taken just before the pig is shot, so its effect is
                // measured against it.
                int elapsed = RoosterShooterApp.Game.ElapsedTime;
                var pig = Spawn<FlyingPigHorizontal>();
                ShootAt(phone, pig);
                // The flying pig adds 15 points (2 to 17), gives back a heart (4 to 5) and takes
                // 15 seconds off the elapsed time. With 22 seconds elapsed, the HUD then shows 60
                // - 22 + 15 = 53.
                Assert.Equal(17, CurrentMode.Level.CurrentScore);
                Assert.Equal(5, CurrentMode.Player.Health);
                Assert.Equal(elapsed - 15, RoosterShooterApp.Game.ElapsedTime);
                Assert.Contains("text \"Restzeit " + (60 - elapsed + 15) + "\"", phone.Screen);
            }
        }

        [Fact]
        public void TimeGameEndsWhenTheHeartsAreGone()
        {
            using (var phone = PhoneSession.StartGame("BtnGameTimeShoot", "Level1"))
            {
                // One heart is left, so the single police hit below is the last one.
                CurrentMode.Player.Health = 1;
                phone.Run("wait 1");
                var police = Spawn<RoosterPoliceHorizontal>();
                ShootAt(phone, police);
                // The page change is checked a short wait after the hit, not on the tap itself.
                phone.Run("wait 0.1");
                Assert.StartsWith("page GameOverPage", phone.Screen);
            }
        }

        [Fact]
        public void EndlessGameCountsUpAndEndsOnlyWhenTheHeartsAreGone()
        {
            using (var phone = PhoneSession.StartGame("BtnGameEndlessShoot", "LevelEndless1"))
            {
                // Seventy seconds is past the 60-second limit of the time mode, yet the endless
                // game stays on its page and its counter has risen to 70 instead of falling.
                phone.Run("wait 70");
                Assert.StartsWith("page GamePage", phone.Screen);
                Assert.Contains("text \"Restzeit 70\"", phone.Screen);

                // The thief is left unshot. Over five seconds health ends at 3, four broken-glass
                // textures are drawn, and the counter reads 85 rather than the 75 that five plain
                // seconds would give.
                Spawn<RoosterThiefWhiteVertical>();
                phone.Run("wait 5");
                Assert.Equal(3, CurrentMode.Player.Health);
                Assert.Equal(4, phone.Drawn("shoot_glas"));
                Assert.Contains("text \"Restzeit 85\"", phone.Screen);

                // With two hearts left, a second unshot thief is enough to end the endless game.
                CurrentMode.Player.Health = 2;
                Spawn<RoosterThiefWhiteVertical>();
                phone.Run("wait 5");
                Assert.StartsWith("page GameOverPage", phone.Screen);
            }
        }

        [Fact]
        public void ReloadSpendsBulletsBlocksAtZeroAndRefillsOnAShake()
        {
            using (var phone = PhoneSession.StartGame("BtnReloadMode", "LevelReload1"))
            {
                phone.Run("wait 1");
                // The reload mode starts with five bullets and a 90-second clock, which reads 89
                // after one second.
                Assert.Equal(5, phone.Drawn("bullet_middle"));
                Assert.Contains("text \"Restzeit 89\"", phone.Screen);

                // Five taps spend all five bullets, leaving no bullet texture on screen.
                phone.Run("tap", "tap", "tap", "tap", "tap", "wait 0.1");
                Assert.DoesNotContain("texture bullet_middle", phone.Screen);
                // Twenty snapshots taken 0.04 seconds apart cover 0.8 seconds. The reload prompt
                // must be present in some and absent in others, which tells blinking apart from
                // steady text.
                string[] blinking = Enumerable.Range(0, 20).Select(i => phone.Run("wait 0.04").Screen).ToArray();
                Assert.Contains(blinking, screen => screen.Contains("text \"Neu laden\""));
                Assert.Contains(blinking, screen => !screen.Contains("text \"Neu laden\""));

                // With the magazine empty, a tap on a live target must leave it standing and play
                // the empty sound.
                var target = CurrentMode.Level.Objects.OfType<Target>().First(t => t.Active);
                ShootAt(phone, target);
                Assert.False(target.IsDestroyed);
                Assert.Contains("sound: sound/empty", phone.Printed);

                // A shake refills the magazine to five bullets and removes the prompt.
                phone.Run("shake", "wait 0.1");
                Assert.Contains("sound: sound/reload", phone.Printed);
                Assert.Equal(5, phone.Drawn("bullet_middle"));
                Assert.DoesNotContain("Neu laden", phone.Screen);

                // Back, retry and start open a fresh round. One shot and a shake there must again
                // end with five bullets on the game page.
                phone.Run("back", "tap BtnRetry", "tap BtnStartGame", "tap", "wait 0.1", "shake", "wait 0.1");
                Assert.StartsWith("page GamePage", phone.Screen);
                Assert.Equal(5, phone.Drawn("bullet_middle"));
            }
        }

        [Fact]
        public void HalloweenTargetJoinsEveryLevelOnlyInItsWindow()
        {
            using (var phone = PhoneSession.StartGame("BtnGameTimeShoot", "Level1"))
            {
                // Whether the window is open is read from the app itself, so the test holds
                // whatever day it runs and checks only the matching outcome.
                bool halloween = ((RoosterShooterApp)System.Windows.Application.Current).IsHalloweenTime;
                // Polls for up to 32 half-second waits (16 seconds) and stops as soon as a
                // Halloween target is in the level.
                for (int i = 0; i < 32 && !CurrentMode.Level.Objects.OfType<HalloweenTarget>().Any(); i++) phone.Run("wait 0.5");
                var pumpkins = CurrentMode.Level.Objects.OfType<HalloweenTarget>().ToList();
                // Inside the window exactly one joins the level; outside it none does.
                Assert.Equal(halloween ? 1 : 0, pumpkins.Count);
                if (halloween)
                {
                    phone.Run("wait 0.1");
                    // Once in the level, it is worth 1 point, is active and is drawn as target6.
                    Assert.Equal(1, pumpkins[0].ScoreValue);
                    Assert.True(pumpkins[0].Active);
                    Assert.Contains("texture target6", phone.Screen);
                }
            }
        }
    }
}
