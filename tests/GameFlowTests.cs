/*
 * Plays rounds through PhoneSession.StartGame, advances game time with wait commands, then reads
 * the stored score card to see which rounds were saved. Backing out of a round pauses it on
 * GameOverPage without saving. Quitting from there, or running out of time, saves one round and
 * updates the level's stored best and the total. The page then offers resume, retry or next level
 * depending on how the round ended.
 */
using System.IO.IsolatedStorage;
using System.Linq;
using Cylaza.Phone.Gaming.ScoreCard;
using Xunit;
using RoosterShooterApp = cylaza.Phone.RoosterShooter.App;

namespace Tests
{
    /// <summary>Pausing, resuming and ending a game, through the launched app.</summary>
    public class GameFlowTests
    {
        /// <summary>
        /// Counts the stored rounds of one mode.
        /// </summary>
        private static int RoundsSaved(string mode)
        {
            return IsolatedStorageManager.ReadScordCard("Rooster Shooter").Scores.Count(score => score.Mode == mode);
        }

        [Fact]
        public void BackPausesTheGameAndResumeGoesOnWithTheSameGame()
        {
            using (var phone = PhoneSession.StartGame("BtnGameTimeShoot", "Level1"))
            {
                phone.Run("wait 5");
                // The countdown starts at 60, so it shows 55 after 5.
                Assert.Contains("text \"Restzeit 55\"", phone.Screen);
                var page = phone.Host.Page;

                phone.Run("back");
                Assert.StartsWith("page GameOverPage", phone.Screen);
                Assert.Contains("Button BtnResume", phone.Screen);
                // Pausing saves nothing.
                Assert.Equal(0, RoundsSaved("Time"));
                // Time waited while paused is not counted.
                phone.Run("wait 3");

                phone.Run("tap BtnResume", "wait 2");
                Assert.Same(page, phone.Host.Page);
                // Resume returns to the same page object, and 5 + 2 played units give 53, with the
                // 3 paused ones left out.
                Assert.Contains("text \"Restzeit 53\"", phone.Screen);

                phone.Run("back", "tap BtnQuit");
                Assert.StartsWith("page MainPage", phone.Screen);
                // Quitting from the pause saves the round and returns to the menu.
                Assert.Equal(1, RoundsSaved("Time"));
            }
        }

        [Fact]
        public void RetryFromThePauseOpensTheStartPage()
        {
            using (var phone = PhoneSession.StartGame("BtnGameTimeShoot", "Level1"))
            {
                phone.Run("wait 1", "back", "tap BtnRetry");
                Assert.StartsWith("page StartGame", phone.Screen);
                Assert.Equal(0, RoundsSaved("Time"));

                // Kept to check that starting again drops the earlier mode's level.
                var earlier = RoosterShooterApp.Game.CurrentMode;
                phone.Run("tap BtnStartGame", "wait 1");
                Assert.Null(earlier.Level);
                // The new round's timer starts over: 59 after one unit.
                Assert.Contains("text \"Restzeit 59\"", phone.Screen);
            }
        }

        [Fact]
        public void GameOverSavesTheRoundTheTotalAndTheBestAndOffersTheNextLevel()
        {
            using (var phone = PhoneSession.StartGame("BtnGameTimeShoot", "Level1", ("NumberOfTriomen", 20L)))
            {
                // The score is set mid-round, and 30 + 31 passes the 60-unit limit.
                phone.Run("wait 30");
                RoosterShooterApp.Game.CurrentMode.Level.CurrentScore = 55;
                phone.Run("wait 31");

                Assert.StartsWith("page GameOverPage", phone.Screen);
                Assert.Contains("TextBlock txtBlkScore \"Score: 55/50\"", phone.Screen);
                // The total adds the round to the seeded 20: 20 + 55 = 75.
                Assert.Contains("TextBlock txtTriomenTotal \"TOTAL TRIOMEN: 75\"", phone.Screen);
                // A round ended by time offers no resume.
                Assert.DoesNotContain("BtnResume", phone.Screen);
                Assert.Equal(1, RoundsSaved("Time"));
                Assert.Equal(55, IsolatedStorageManager.RetrieveOrDefault("Level1"));
                Assert.Contains("sound: sound/cashRegister", phone.Printed);

                phone.Run("tap BtnNextLevel");
                // The next start page carries level 2.
                Assert.Contains("beginnen2\"", phone.Screen);
            }
        }

        [Fact]
        public void ALowerScoreKeepsTheBestAndBackAfterGameOverGoesToTheMenu()
        {
            using (var phone = PhoneSession.StartGame("BtnGameTimeShoot", "Level1", ("Level1", 40)))
            {
                // 30 doesn't beat the stored 40, which stays, and no next level is offered.
                RoosterShooterApp.Game.CurrentMode.Level.CurrentScore = 30;
                phone.Run("wait 61");
                Assert.Equal(40, IsolatedStorageManager.RetrieveOrDefault("Level1"));
                Assert.DoesNotContain("BtnNextLevel", phone.Screen);

                while (phone.Host.Frame.CanGoBack) phone.Host.Frame.RemoveBackEntry();
                // With the history cleared, back on the game-over page still goes to the menu.
                phone.Run("back");
                Assert.StartsWith("page MainPage", phone.Screen);
            }
        }

        [Fact]
        public void EachModeKeepsOnlyItsFiveBestRounds()
        {
            using (var phone = PhoneSession.StartGame("BtnGameTimeShoot", "Level1"))
            {
                var card = IsolatedStorageManager.ReadScordCard("Rooster Shooter");
                // Five Time rounds and two Endless rounds are stored before the round ends.
                foreach (var (mode, points) in new[] { ("Time", 10), ("Time", 20), ("Time", 30), ("Time", 40), ("Time", 50), ("Endless", 5), ("Endless", 1) })
                {
                    var score = card.Scores.CreateItem();
                    score.Mode = mode;
                    score.Points = points;
                    score.Date = System.DateTime.Now;
                }
                IsolatedStorageManager.SaveScoreCard(card);

                RoosterShooterApp.Game.CurrentMode.Level.CurrentScore = 25;
                // Quitting from the pause saves a Time round of 25.
                phone.Run("back", "tap BtnQuit");

                var saved = IsolatedStorageManager.ReadScordCard("Rooster Shooter");
                // The 25 takes fourth place and the lowest, 10, is dropped, keeping five.
                Assert.Equal(new[] { 50, 40, 30, 25, 20 }, saved.GetOrderedScores("Time", false).Select(score => score.Points));
                // Other modes keep their rounds untouched.
                Assert.Equal(2, RoundsSaved("Endless"));
            }
        }

        [Theory]
        [InlineData(true, "BtnGameTimeShoot", "Level2", false)]
        [InlineData(true, "BtnReloadMode", "LevelReload1", false)]
        [InlineData(false, "BtnReloadMode", "LevelReload1", true)]
        public void NextLevelFollowsTheTrialMaximum(bool trial, string mode, string level, bool offered)
        {
            // Set before StartGame so the trial check sees it.
            Microsoft.Phone.Marketplace.LicenseInformation.Trial = trial;
            // The stored best for Level1 keeps Level2 open for the first case.
            using (var phone = PhoneSession.StartGame(mode, level, ("Level1", 50)))
            {
                // Reaching the finishing score earns the next level, so only the trial limit
                // decides whether it is offered.
                RoosterShooterApp.Game.CurrentMode.Level.CurrentScore = RoosterShooterApp.Game.CurrentMode.Level.FinishingScore;
                // Waiting 91 units ends the round in each mode used here.
                phone.Run("wait 91");
                Assert.StartsWith("page GameOverPage", phone.Screen);
                Assert.Equal(offered, phone.Screen.Contains("BtnNextLevel"));
            }
        }
    }
}
