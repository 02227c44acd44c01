/*
 * Launches the whole app through PhoneSession and feeds it taps, backs, typed text and message-box
 * answers. It then checks the printed screen text, the log of message boxes, tasks, sounds and
 * browser requests, and the values left in IsolatedStorageSettings. Name/value pairs passed to
 * Launch are stored as settings that the app then reads. Static switches such as
 * MediaPlayer.OtherAppPlaysMusic and LicenseInformation.Trial are set before Launch so the app
 * sees them while starting. Screen renders each element as a text line such as "Button tag=Level2
 * (disabled)", so most checks match exact substrings of that rendering.
 */
using System;
using System.Globalization;
using System.IO.IsolatedStorage;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using cylaza.Phone.RoosterShooter;
using Cylaza.Phone.Gaming.ScoreCard;
using Microsoft.Phone.Marketplace;
using Microsoft.Xna.Framework.Media;
using Xunit;

namespace Tests
{
    /// <summary>The app's pages, launched in the stand-in host and driven by its commands.</summary>
    public class AppPagesTests
    {
        [Fact]
        public void LaunchShowsTheMainMenuWithTheAdAndStoresTheFullVersionFlag()
        {
            // No license is set here, yet the menu carries the ad control, which the paid launch
            // further down finds absent.
            using (var phone = PhoneSession.Launch())
            {
                Assert.StartsWith("page MainPage", phone.Screen);
                Assert.Contains("AdControl adControl1", phone.Screen);
                // The flag is already stored after a plain launch, so the direct cast works; the
                // settings indexer throws on a missing key.
                Assert.False((bool)IsolatedStorageSettings.ApplicationSettings["FullVersionCheat"]);
                // No other app plays music, so the background-music question is never asked.
                Assert.DoesNotContain("message box", phone.Printed);
            }
        }

        [Fact]
        public void BackgroundMusicCheckAsksOnceWhenAnotherAppPlaysAndStoresTheAnswer()
        {
            // The flag is read during launch, so it has to be set before Launch.
            MediaPlayer.OtherAppPlaysMusic = true;
            using (var phone = PhoneSession.Launch())
            {
                // The question shows up as a message box line. With no answer queued, the reply
                // leads to stopping the other music and storing true.
                Assert.Contains("message box: Um Hintergrund Musik abzustellen", phone.Printed);
                Assert.Contains("music stopped", phone.Printed);
                Assert.True((bool)IsolatedStorageSettings.ApplicationSettings["CheckBoxBackgroundSound"]);
                phone.Run("tap BtnSettings", "back");
                // Coming back to the menu from settings does not ask again: exactly one log line
                // starts with "message box".
                Assert.Single(phone.Printed.Split('\n'), line => line.StartsWith("message box"));
            }
        }

        [Fact]
        public void BackgroundMusicKeepsPlayingOnCancelAndStopsSilentlyWhenTheSettingIsOn()
        {
            MediaPlayer.OtherAppPlaysMusic = true;
            // The string argument queues a cancel answer for the message box shown during launch.
            using (var phone = PhoneSession.Launch("answer cancel"))
            {
                Assert.Contains("message box", phone.Printed);
                // Cancel leaves the other app in control of playback and stores false, so the
                // choice is remembered either way.
                Assert.False(MediaPlayer.GameHasControl);
                Assert.False((bool)IsolatedStorageSettings.ApplicationSettings["CheckBoxBackgroundSound"]);
            }

            MediaPlayer.OtherAppPlaysMusic = true;
            // With the stored choice already true, launch skips the question and takes control of
            // playback directly.
            using (var phone = PhoneSession.Launch(("CheckBoxBackgroundSound", true)))
            {
                Assert.DoesNotContain("message box", phone.Printed);
                Assert.True(MediaPlayer.GameHasControl);
            }
        }

        [Fact]
        public void MainMenuLeadsToEachPageAndBackOnItShowsTheBuyPageInTrial()
        {
            using (var phone = PhoneSession.Launch())
            {
                // Each menu button is paired with the page it must open, and back after each must
                // land on the menu again.
                phone.Run("tap BtnGameModes");
                Assert.StartsWith("page SelectGameModePage", phone.Screen);
                phone.Run("back", "tap BtnScore");
                Assert.StartsWith("page ScoreCard", phone.Screen);
                phone.Run("back", "tap BtnSettings");
                Assert.StartsWith("page SettingsPage", phone.Screen);
                phone.Run("back", "tap BtnInstruction");
                Assert.StartsWith("page InstructionPage", phone.Screen);
                phone.Run("back", "tap BtnAboutUs");
                Assert.StartsWith("page AboutUs", phone.Screen);
                phone.Run("back");
                Assert.StartsWith("page MainPage", phone.Screen);

                // In a trial, back on the menu replaces it with the buy page instead of leaving
                // the app, and no back entry remains that leads to the menu.
                phone.Run("back");
                Assert.StartsWith("page BuyAppPage", phone.Screen);
                Assert.False(phone.Host.Frame.CanGoBack);
            }
        }

        [Fact]
        public void BackOnTheMainMenuClosesThePaidApp()
        {
            // Set before launch so the license check at start sees a paid app.
            LicenseInformation.Trial = false;
            using (var phone = PhoneSession.Launch())
            {
                phone.Run("tap BtnGameModes", "back");
                // After a round trip through the mode page, the menu still shows no ad control.
                Assert.DoesNotContain("AdControl", phone.Screen);
                phone.Run("back");
                // Back on the menu closes the host instead of opening the buy page.
                Assert.True(phone.Host.IsClosed);
                Assert.DoesNotContain("BuyAppPage", phone.Printed);
            }
        }

        [Fact]
        public void LevelPageShowsTheModesLevelsInRowsOfThreeAndBackGoesToTheMenu()
        {
            using (var phone = PhoneSession.Launch())
            {
                // Time-shoot mode lists ten levels, three to a row, so the last row holds one: 3 +
                // 3 + 3 + 1.
                phone.Run("tap BtnGameModes", "tap BtnGameTimeShoot");
                var rows = RowsOfLevels(phone);
                Assert.Equal(new[] { 3, 3, 3, 1 }, rows);
                // The multiline anchor requires the Level1 line to end right after the tag,
                // meaning the button carries no disabled marker.
                Assert.Matches("(?m)Button tag=Level1$", phone.Screen);
                // With no stored best for Level1, Level2 stays disabled and Level1 shows 0 of 50.
                Assert.Contains("Button tag=Level2 (disabled)", phone.Screen);
                Assert.Contains("TextBlock \"0/50\"", phone.Screen);

                phone.Run("back");
                Assert.StartsWith("page SelectGameModePage", phone.Screen);
                // Reload mode has five levels, giving rows of 3 and 2.
                phone.Run("tap BtnReloadMode");
                Assert.Equal(new[] { 3, 2 }, RowsOfLevels(phone));
                phone.Run("back", "tap BtnGameEndlessShoot");
                Assert.Equal(new[] { 3, 3, 3, 1 }, RowsOfLevels(phone));
                // Two backs walk from the level page through the mode page to the menu.
                phone.Run("back", "back");
                Assert.StartsWith("page MainPage", phone.Screen);
            }
        }

        /// <summary>
        /// Reads the level grid straight from the visual tree. The children of stackVertical are
        /// row panels, and each row's child count is the number of level buttons in it. Cast throws
        /// if any child of stackVertical is not a StackPanel.
        /// </summary>
        private static int[] RowsOfLevels(PhoneSession phone)
        {
            var rows = (StackPanel)((FrameworkElement)phone.Host.Page).FindName("stackVertical");
            return rows.Children.Cast<StackPanel>().Select(row => row.Children.Count).ToArray();
        }

        [Fact]
        public void LevelUnlockRuleAndCupsFollowTheBestScores()
        {
            // Seeds bests for the first three levels, so each shows a score and a cup and the lock
            // follows them.
            using (var phone = PhoneSession.Launch(("Level1", 88), ("Level2", 90), ("Level3", 70)))
            {
                phone.Run("tap BtnGameModes", "tap BtnGameTimeShoot");
                string screen = phone.Screen;
                // The pairs 88/88, 90/105 and 70/98 come to 100 %, about 86 % and about 71 %, and
                // are expected with gold, silver and bronze cups in that order.
                Assert.Contains("TextBlock \"88/88\"", screen);
                Assert.Contains("cup_gold.png", screen);
                Assert.Contains("TextBlock \"90/105\"", screen);
                Assert.Contains("cup_silver.png", screen);
                Assert.Contains("TextBlock \"70/98\"", screen);
                Assert.Contains("cup_bronze.png", screen);
                // Level4 is open after Level3's stored best of 70, even though 70 is below 98.
                // Level5 follows a level with no stored best and stays disabled.
                Assert.Matches("(?m)Button tag=Level4$", screen);
                Assert.Contains("Button tag=Level5 (disabled)", screen);
            }
        }

        [Fact]
        public void TrialLimitsAreCheckedWhenALevelIsTapped()
        {
            // Seeds bests so the buttons for Level3, LevelReload2 and LevelEndless2 are enabled;
            // only the trial check made on the tap can stop them.
            using (var phone = PhoneSession.Launch(("Level1", 50), ("Level2", 60), ("LevelReload1", 100), ("LevelEndless1", 1000)))
            {
                // Level2 is still inside the trial limit for time-shoot mode and opens the start
                // page.
                phone.Run("tap BtnGameModes", "tap BtnGameTimeShoot", "tap Level2");
                Assert.StartsWith("page StartGame", phone.Screen);
                // Level3 is refused: the level page stays and the full-version message box is
                // logged.
                phone.Run("back", "tap Level3");
                Assert.StartsWith("page LevelPage", phone.Screen);
                Assert.Contains("message box: Alle Funktionen/die Vollversion freischalten", phone.Printed);

                // In reload mode the second level is already refused while the first opens.
                phone.Run("back", "tap BtnReloadMode", "tap LevelReload2");
                Assert.StartsWith("page LevelPage", phone.Screen);
                phone.Run("tap LevelReload1");
                Assert.StartsWith("page StartGame", phone.Screen);
                // Two backs lead from the start page through the level page to the mode page,
                // where the endless level 2 is then tried.
                phone.Run("back", "back", "tap BtnGameEndlessShoot", "tap LevelEndless2");
                Assert.StartsWith("page LevelPage", phone.Screen);
                // One message box per refused tap: Level3, LevelReload2 and LevelEndless2.
                Assert.Equal(3, phone.Printed.Split('\n').Count(line => line.StartsWith("message box")));
            }
        }

        [Fact]
        public void ReviewRaisesTheTrialMaximumAndHidesTheButton()
        {
            // MaximumLevelNumber is static and the test changes the process-wide culture, so the
            // caller's culture is kept here and restored in finally.
            var culture = CultureInfo.CurrentCulture;
            try
            {
                using (var phone = PhoneSession.Launch())
                {
                    // The culture is switched after launch, before the tap that raises the limit.
                    CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
                    phone.Run("tap BtnGameModes", "tap BtnGameTimeShoot", "tap ReviewMore");
                    Assert.Contains("task: MarketplaceReviewTask", phone.Printed);
                    // The first ReviewMore tap logs the MarketplaceReviewTask, lifts the trial
                    // limit to 3 and removes the button from the page.
                    Assert.Equal(3, LevelPage.MaximumLevelNumber);
                    Assert.DoesNotContain("ReviewMore", phone.Screen);
                }
                // The static value carries over into a second launch, where the tap under de-CH
                // raises it again, from 3 to 4.
                using (var phone = PhoneSession.Launch())
                {
                    CultureInfo.CurrentCulture = new CultureInfo("de-CH");
                    phone.Run("tap BtnGameModes", "tap BtnReloadMode", "tap ReviewMore");
                    Assert.Equal(4, LevelPage.MaximumLevelNumber);
                }
            }
            finally
            {
                // Runs even when an assertion fails, so later tests get the original culture back.
                CultureInfo.CurrentCulture = culture;
            }
        }

        [Fact]
        public void StartPageShowsTheLevelAndOpensTheGame()
        {
            using (var phone = PhoneSession.Launch())
            {
                phone.Run("tap BtnGameModes", "tap BtnGameTimeShoot", "tap Level1");
                // The start button's text ends with the level number, here 1, appended with no
                // space.
                Assert.Contains("Button BtnStartGame \"Drücke auf den dunklen Bildschirmbereich, um das Spiel zu beginnen1\"", phone.Screen);
                phone.Run("back");
                Assert.StartsWith("page LevelPage", phone.Screen);
                // Going back and tapping the level again opens the start page once more, and its
                // button leads into the game.
                phone.Run("tap Level1", "tap BtnStartGame");
                Assert.StartsWith("page GamePage", phone.Screen);
            }
        }

        [Fact]
        public void ScoreCardListsEachModesBestRoundsAndTheTotal()
        {
            // The total is seeded as a long and must appear unchanged in the TOTAL TRIOMEN line.
            using (var phone = PhoneSession.Launch(("NumberOfTriomen", 77L)))
            {
                // The card is edited after launch but before the score page opens, so the page
                // reads these rounds when it is shown.
                var card = IsolatedStorageManager.ReadScordCard("Rooster Shooter");
                // CreateItem adds the new score to the card's collection, so setting its fields is
                // enough before SaveScoreCard.
                foreach (var (mode, points) in new[] { ("Time", 12), ("Time", 40), ("Endless", 300), ("Time", 25) })
                {
                    var score = card.Scores.CreateItem();
                    score.Mode = mode;
                    score.Points = points;
                    score.Date = new DateTime(2012, 5, 3, 19, 48, 0);
                    score.Level = 1;
                }
                IsolatedStorageManager.SaveScoreCard(card);

                phone.Run("tap BtnScore");
                var page = (FrameworkElement)phone.Host.Page;
                // Each list shows up to five rounds of its own mode, best first, with blank text
                // in unused slots: Time's 12, 40 and 25 become 40, 25, 12 and two blanks.
                Assert.Equal(new[] { "40", "25", "12", "", "" }, Points(page, "TimeScore"));
                Assert.Equal(new[] { "300", "", "", "", "" }, Points(page, "EndlessScore"));
                // A mode with no rounds shows five blank slots.
                Assert.Equal(new[] { "", "", "", "", "" }, Points(page, "ReloadScore"));
                // Dates are shown in the current culture's short general pattern, so the
                // expectation is formatted the same way instead of fixed.
                Assert.Equal(new DateTime(2012, 5, 3, 19, 48, 0).ToString("g"), ((TextBlock)((FrameworkElement)page.FindName("TimeScore")).FindName("TxtBlkDate1")).Text);
                Assert.Contains("TextBlock txtTriomenTotal \"TOTAL TRIOMEN: 77\"", phone.Screen);
            }
        }

        /// <summary>
        /// Collects TxtBlkScore1 to TxtBlkScore5 from the named score list, in slot order.
        /// </summary>
        private static string[] Points(FrameworkElement page, string list)
        {
            var scoreList = (FrameworkElement)page.FindName(list);
            return Enumerable.Range(1, 5).Select(i => ((TextBlock)scoreList.FindName("TxtBlkScore" + i)).Text).ToArray();
        }

        [Fact]
        public void SettingsShowAndStoreTheSoundChoicesAndAWrongCodeDoesNothing()
        {
            // Only the background-sound choice is seeded, yet the sound box is shown checked as
            // well.
            using (var phone = PhoneSession.Launch(("CheckBoxBackgroundSound", true)))
            {
                phone.Run("tap BtnSettings");
                Assert.Contains("CheckBox checkBoxSound [x]", phone.Screen);
                Assert.Contains("CheckBox checkBoxBackgroundSound [x]", phone.Screen);
                // Each tap flips one box and writes the new value to settings at once.
                phone.Run("tap checkBoxSound", "tap checkBoxBackgroundSound");
                Assert.False((bool)IsolatedStorageSettings.ApplicationSettings["CheckBoxSound"]);
                Assert.False((bool)IsolatedStorageSettings.ApplicationSettings["CheckBoxBackgroundSound"]);

                // The code box stays hidden until btnCheat is tapped.
                Assert.DoesNotContain("txtBxCheat", phone.Screen);
                // A code that doesn't match leaves the typed text in place, shows no message and
                // keeps FullVersionCheat false.
                phone.Run("tap btnCheat", "type txtBxCheat 12345", "tap btnCheatSend");
                Assert.Contains("TextBox txtBxCheat \"12345\"", phone.Screen);
                Assert.DoesNotContain("message box", phone.Printed);
                Assert.False((bool)IsolatedStorageSettings.ApplicationSettings["FullVersionCheat"]);

                phone.Run("back");
                Assert.StartsWith("page MainPage", phone.Screen);
            }
        }

        [Fact]
        public void BackWithNoHistoryStillLeadsToThePageAbove()
        {
            using (var phone = PhoneSession.Launch())
            {
                // Each page is paired with the page its back should reach.
                foreach (var (page, above) in new[] { ("InstructionPage", "MainPage"), ("ScorePointsListPage", "InstructionPage"), ("ScoreCard", "MainPage"), ("SelectGameModePage", "MainPage"), ("LevelPage", "SelectGameModePage"), ("StartGame", "LevelPage") })
                {
                    // Opening each page directly by URI and then emptying the back stack means
                    // back has to be handled by the page itself, not by frame history.
                    phone.Host.Frame.Navigate(new Uri("/" + page + ".xaml", UriKind.Relative));
                    // Running the screen command lets the pending navigation finish, so the new
                    // page is the one whose history gets cleared.
                    phone.Run("screen");
                    while (phone.Host.Frame.CanGoBack) phone.Host.Frame.RemoveBackEntry();
                    phone.Run("back");
                    // The target follows the menu tree: StartGame goes back to LevelPage, and
                    // ScorePointsListPage goes back to InstructionPage.
                    Assert.StartsWith("page " + above, phone.Screen);
                }
            }
        }

        [Fact]
        public void InstructionsLeadToTheScorePointsPageAndBackToTheMenu()
        {
            using (var phone = PhoneSession.Launch())
            {
                // ScorePointsListPage is reached from the instructions, and back walks one page at
                // a time to the menu.
                phone.Run("tap BtnInstruction", "tap BtnScorePoints");
                Assert.StartsWith("page ScorePointsListPage", phone.Screen);
                phone.Run("back");
                Assert.StartsWith("page InstructionPage", phone.Screen);
                phone.Run("back");
                Assert.StartsWith("page MainPage", phone.Screen);
            }
        }

        [Fact]
        public void AboutShowsTheStoredPagesAndOpensReviewAppsAndMail()
        {
            // The seeded XML holds two page elements whose texts must appear on the about page.
            using (var phone = PhoneSession.Launch(("AdditionalContentSettingsName", "<content><page title=\"news\">New levels</page><page title=\"help\">Tilt to aim</page></content>")))
            {
                phone.Run("tap BtnAboutUs");
                string screen = phone.Screen;
                Assert.Contains("PivotItem pviCylaza", screen);
                Assert.Contains("TextBlock \"New levels\"", screen);
                Assert.Contains("TextBlock \"Tilt to aim\"", screen);

                // Four taps, each logging one launched task or browser request.
                phone.Run("tap btnReview", "tap btnApps", "tap btnMail", "tap hplCylaza");
                Assert.Contains("task: MarketplaceReviewTask", phone.Printed);
                // The apps button searches Marketplace applications by a fixed term.
                Assert.Contains("task: MarketplaceSearchTask ContentType=Applications, SearchTerms=cylaza", phone.Printed);
                // Only the start of the mail line is matched; whatever follows Version= is not
                // checked.
                Assert.Contains("task: EmailComposeTask To=support@company.example, Subject=cylaza.Phone.RoosterShooter, Version=", phone.Printed);
                Assert.Contains("browser: http://www.company.example", phone.Printed);
            }
        }

        [Fact]
        public void BuyPageListsTheOtherAppsAndOpensTheirMarketplacePages()
        {
            using (var phone = PhoneSession.Launch())
            {
                // In a trial, back from the menu opens the buy page.
                phone.Run("back");
                string screen = phone.Screen;
                Assert.Contains("TextBlock \"Makeup Mirror\"", screen);
                Assert.Contains("TextBlock \"Wanted!\"", screen);
                Assert.Contains("TextBlock \"Egg Timer\"", screen);
                // The list of other apps leaves out this app's own tile.
                Assert.DoesNotContain("RoosterShooter99x99", screen);

                phone.Run("tap Wanted!");
                // Tapping an app logs a MarketplaceDetailTask with that app's content identifier
                // and the application type.
                Assert.Contains("task: MarketplaceDetailTask ContentIdentifier=c0dbc28b-0f0d-4857-a093-0653dd1d0a39, ContentType=Applications", phone.Printed);
                phone.Run("tap BtnBuyApp", "tap btnReview");
                // The buy button logs a detail task with both fields empty.
                Assert.Contains("task: MarketplaceDetailTask ContentIdentifier=, ContentType=", phone.Printed);
                Assert.Contains("task: MarketplaceReviewTask", phone.Printed);
                phone.Run("tap BtnQuit");
                // Quit closes the host from the buy page.
                Assert.True(phone.Host.IsClosed);
            }
        }

        [Fact]
        public void AnUnhandledExceptionOpensTheCrashPageWhichMailsEveryInnerException()
        {
            using (var phone = PhoneSession.Launch())
            {
                // The exception, with an inner cause, is thrown on the frame's dispatcher, so it
                // reaches the app's unhandled-exception handling rather than the test. The screen
                // command below lets the queued call run.
                phone.Host.Frame.Dispatcher.BeginInvoke(() => throw new InvalidOperationException("outer failure", new ArgumentException("inner cause")));
                phone.Run("screen");
                Assert.StartsWith("page SendExeptionMailHelper", phone.Screen);
                Assert.Contains("TextBlock txtBlkExeptionMessage \"outer failure\"", phone.Screen);

                phone.Run("tap btnSendExeption");
                // Only the log from the mail task onwards is searched, so the earlier screen text
                // with the outer message can't satisfy the checks.
                string mail = phone.Printed.Substring(phone.Printed.IndexOf("task: EmailComposeTask", StringComparison.Ordinal));
                Assert.Contains("outer failure", mail);
                // The mail labels and includes the inner exception's message, not only the outer
                // one.
                Assert.Contains("Inner exception:", mail);
                Assert.Contains("inner cause", mail);
                phone.Run("tap btnQuit");
                // Quit on the crash page closes the host.
                Assert.True(phone.Host.IsClosed);
            }
        }
    }
}
