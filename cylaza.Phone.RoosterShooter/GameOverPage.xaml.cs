/*
 * Shows the end-of-round screen, reading the round's score from the "Score" query string in
 * OnNavigatedTo. When GamePage.IsGameOver is set, it saves the score and the running "triomen"
 * total, records the level's best score and decides whether to show the next-level button. It then
 * fills in the score and total texts. The _isScoreAlreadySaved flag is shared between
 * OnNavigatedTo and BtnQuit_Click so that a round is saved at most once per page instance. The
 * buttons stop the game and go to StartGame.xaml or MainPage.xaml, or go back to resume a paused
 * game.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Microsoft.Advertising.Mobile.UI;
using Microsoft.Phone.Controls;
using Cylaza.Phone.Gaming.ScoreCard;
using Microsoft.Xna.Framework.Audio;

namespace cylaza.Phone.RoosterShooter
{
    public partial class GameOverPage : PhoneApplicationPage
    {
        /// <summary>
        /// Key in AppSettings under which the cumulative score total across all rounds is stored as
        /// a long.
        /// </summary>
        private const string TRIOMEN_SETTINGS_NAME = "NumberOfTriomen";
        /// <summary>
        /// AppSettings key of a boolean that lets a trial install unlock levels as a full version
        /// would.
        /// </summary>
        private const string FULL_VERSION_CHEATNAME_STORAGE = "FullVersionCheat";
        private int _score;
        /// <summary>
        /// Set by SaveScore and read by BtnQuit_Click and UpdateTriomen, so a quit after game over
        /// does not add the same round twice.
        /// </summary>
        private bool _isScoreAlreadySaved;
        private long _totalTriomen;
        
        public GameOverPage()
        {  
            InitializeComponent();

            // Trial installs show the ad control and full versions hide it.
            ShowAdvertisingWhenTrial();
        }

       
        /// <summary>
        /// Adds one entry to the score card with the given mode, the current time and level 1,
        /// keeps at most five entries for that mode, and saves the card. It then adds this round to
        /// the stored total, for example a stored total of 120 plus a score of 35 gives 155. The
        /// flag is set even when nothing was saved, so later calls do nothing.
        /// </summary>
        private void SaveScore(string mode)
        {
            if (!_isScoreAlreadySaved)
            {
                var scorecard = IsolatedStorageManager.ReadScordCard(App.GameName);
                var score = scorecard.Scores.CreateItem();
                score.Date = DateTime.Now;
                score.Mode = mode;
                score.Points = _score;
                //could be adapated for different levels later
                score.Level = 1;
                TrimScoreLengthToMaximum(mode, scorecard);
               
                IsolatedStorageManager.SaveScoreCard(scorecard);

                //save or update triomen
                var appSettings = new AppSettings();
                _totalTriomen = appSettings.GetValueOrDefault<long>(TRIOMEN_SETTINGS_NAME, 0);
                _totalTriomen += _score;
                appSettings.AddOrUpdateValue(TRIOMEN_SETTINGS_NAME, _totalTriomen);
            }

            _isScoreAlreadySaved = true;
        }

        /// <summary>
        /// Deletes the first Count - 5 entries in the order GetOrderedScores returns for the mode.
        /// For example, 8 entries lose indexes 0 to 2. The count stays fixed during the loop
        /// because scores is a separate list built by ToList.
        /// </summary>
        private static void TrimScoreLengthToMaximum(string mode, ScordCard scoreCard)
        {
            var scores = scoreCard.GetOrderedScores(mode, true).ToList();
            //this is very stupid, but i couldnt find any typed protected collection for the scoreCard.Scores
            //which i can iterate over with foreach if i am not using a typed collection itself (scores in this case)
            if (scores.Count > 5)
            {
                for (int i = 0; i < (scores.Count - 5); i++)
                {
                    scores[i].RemoveSelf();
                }
            }
        }

        private void ShowAdvertisingWhenTrial()
        {
            var app = Application.Current as App;
            if (app.IsTrialTest)
            {
                adControl1.Visibility = Visibility.Visible;
            }
            else
            {
                adControl1.Visibility = Visibility.Collapsed;
            }
        }

        /// <summary>
        /// Reveals the current and total panels and fills them from _score and _totalTriomen. The
        /// sound plays only when sound is enabled in settings.
        /// </summary>
        private void UpdateTriomen()
        {
            var appSettings = new AppSettings();
            stkTriomenCurrent.Visibility = Visibility.Visible;
            stkTriomenTotal.Visibility = Visibility.Visible;
            txtBlkScore.Text = String.Format(AppResource.strTxtBlkScore, _score);
            txtTriomenTotal.Text = String.Format(AppResource.strTxtTotalTriomen, _totalTriomen);
            if (appSettings.CheckBoxSound)
            {
                // The sound plays once SaveScore has added the round to the total.
                if (_isScoreAlreadySaved)
                {
                    var sound = App.Game.ContentManager.Load<SoundEffect>("sound/cashRegister");
                    sound.Play();
                }
            }

       
        }

        /// <summary>
        /// when the "Full Version" has a cheat activated check for
        /// completed levels and allow to play levels that are activated
        /// when not in trial, no cheats needed, all levels are running from the start
        /// </summary>
        private void AllowToPlayNextLevel()
        {
            // Without the App instance, the trial state cannot be checked, so the button is left
            // as it is.
            var app = Application.Current as App;
            if (app ==null)
            {
                return;
            }
            var appSettings = new AppSettings();
            var isCheatsActivated = appSettings.ContainsKey(FULL_VERSION_CHEATNAME_STORAGE)
                ? appSettings.GetValueOrDefault(FULL_VERSION_CHEATNAME_STORAGE, false)
                : false;

            // The level counts as finished once its best score reaches FinishingScore; for Level1
            // that means 50 or more.
            if (App.Game.CurrentMode.Level.MaximumAchievedScore >= App.Game.CurrentMode.Level.FinishingScore)
            {
                // A trial without the cheat unlocks fewer levels. In Time mode it allows up to
                // MaximumLevelNumber - 1, and in Reload and Endless up to MaximumLevelNumber - 2.
                if (app.IsTrialTest && !isCheatsActivated)
                {
                    if (App.Game.Mode == GameMode.Time
                        && App.Game.LevelNumber < LevelPage.MaximumLevelNumber)
                    {
                        BtnNextLevel.Visibility = Visibility.Visible;
                    }
                    else if (App.Game.Mode == GameMode.Reload
                        && App.Game.LevelNumber < LevelPage.MaximumLevelNumber - 1)
                    {
                        BtnNextLevel.Visibility = Visibility.Visible;
                    }
                    else if (App.Game.Mode == GameMode.Endless
                        && App.Game.LevelNumber < LevelPage.MaximumLevelNumber - 1)
                    {
                        BtnNextLevel.Visibility = Visibility.Visible;
                    }
                    else
                    {
                        BtnNextLevel.Visibility = Visibility.Collapsed;
                    }
                }
                else
                {
                    // In the full version or with the cheat, the next level is offered below level
                    // 10 in Time and Endless and below level 5 in Reload. This branch never
                    // collapses the button.
                    if ((App.Game.Mode == GameMode.Time && App.Game.LevelNumber < 10)
                    || (App.Game.Mode == GameMode.Reload && App.Game.LevelNumber < 5)
                    || (App.Game.Mode == GameMode.Endless && App.Game.LevelNumber < 10))
                    {
                        BtnNextLevel.Visibility = Visibility.Visible;
                    }
                }
            }
        }


        protected override void OnNavigatedTo(System.Windows.Navigation.NavigationEventArgs e)
        {
            const string scoreKeyName = "Score";
            string scoreString = NavigationContext.QueryString.ContainsKey(scoreKeyName)
                             ? NavigationContext.QueryString[scoreKeyName]
                             : "0";
            // Convert.ToInt32 throws if the Score value is not a number; a missing key counts as
            // 0.
            _score = Convert.ToInt32(scoreString);
            if (GamePage.IsGameOver)
            {
                SaveScore(App.GameModeName);

                // A finished game cannot be resumed, so Resume is hidden.
                BtnResume.Visibility = Visibility.Collapsed;

                //set the maximum achieved score for this level
                App.Game.CurrentMode.Level.MaximumAchievedScore = _score;

                // Runs after the best score has been set, so the finishing check sees this round's
                // score.
                AllowToPlayNextLevel();

                //update to current and total triomen
                UpdateTriomen();
            }
            // Replaces the score text set by UpdateTriomen with "score/finishing score", for
            // example 35/50.
            txtBlkScore.Text = String.Format(AppResource.strTxtBlkScore + " {0}/{1}", _score, App.Game.CurrentMode.Level.FinishingScore);

            base.OnNavigatedTo(e);
        }

        private void BtnRetry_Click(object sender, RoutedEventArgs e)
        {
            App.Game.Stop();
            this.NavigationService.Navigate(new Uri("/StartGame.xaml", UriKind.Relative));
        }

        private void BtnQuit_Click(object sender, RoutedEventArgs e)
        {
            App.Game.Stop();
            // When quitting from a paused game, OnNavigatedTo did not save, so the score of the
            // unfinished round is saved here.
            if (!_isScoreAlreadySaved)
            {
                SaveScore(App.GameModeName);
            }
            this.NavigationService.Navigate(new Uri("/MainPage.xaml", UriKind.Relative));
        }

        private void BtnResume_Click(object sender, RoutedEventArgs e)
        {
            NavigationService.GoBack();
        }

        private void PhoneApplicationPage_BackKeyPress(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // While the game is only paused, Back works normally and returns to the game page.
            if (GamePage.IsGameOver)
            {
                //dont go back to the gamepage, this would crash because the game is not running anymore
                while (NavigationService.CanGoBack)
                {
                    NavigationService.RemoveBackEntry();
                }
                this.NavigationService.Navigate(new Uri("/MainPage.xaml", UriKind.Relative));
                // Cancelling stops the default back navigation, since the page has already
                // navigated to MainPage.xaml itself.
                e.Cancel = true;
            }
        }

        private void BtnNextLevel_Click(object sender, RoutedEventArgs e)
        {
            if (App.Game.Mode == GameMode.Time)
            {
                // The next level number comes from the current level's name, for example "Level1"
                // becomes 1 and then 2. Endless and Reload strip their own prefixes, and any other
                // mode leaves LevelNumber unchanged.
                App.Game.LevelNumber = 1 + int.Parse(App.Game.CurrentMode.Level.LevelName.Replace("Level", ""));
            }
            else if (App.Game.Mode == GameMode.Endless)
            {
                App.Game.LevelNumber = 1 + int.Parse(App.Game.CurrentMode.Level.LevelName.Replace("LevelEndless", ""));
            }
            else if (App.Game.Mode == GameMode.Reload)
            {
                App.Game.LevelNumber = 1 + int.Parse(App.Game.CurrentMode.Level.LevelName.Replace("LevelReload", ""));
            }

            // StartGame.xaml reads the updated App.Game.LevelNumber to begin the next level.
            this.NavigationService.Navigate(new Uri(String.Format("/StartGame.xaml"), UriKind.Relative));
        }
    }
}
