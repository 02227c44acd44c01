/*
 * Builds the level-selection screen for the game mode App.Game is in. On load it creates that
 * mode's level objects, lays their buttons out in rows of three, and marks each with a cup and
 * score taken from saved data. Buttons unlock in list order: each is enabled only while every
 * earlier level has reached its finishing score. A click turns the button's tag back into
 * App.Game.LevelNumber and navigates to StartGame.xaml, but in a trial without the Cheat flag only
 * some level numbers are let through. Cheat, ReviewStatus and MaximumLevelNumber live in isolated
 * storage, so they persist between runs.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using Microsoft.Phone.Controls;
using System.Windows.Navigation;
using cylaza.Phone.RoosterShooter;
using Cylaza.Phone.Commons;

namespace cylaza.Phone.RoosterShooter
{
    public partial class LevelPage : PhoneApplicationPage
    {
        /// <summary>
        /// Only the list for the current mode is filled, and it is rebuilt on every Loaded event;
        /// the other two are left as they were.
        /// </summary>
        private List<RoosterShooterLevel> levelsTimeMode;
        private List<RoosterShooterLevel> levelsEndlessMode;
        private List<RoosterShooterLevel> levelsReloadMode;

        // Cheat status
        public static bool Cheat
        {
            get
            {
                // Defaults to false when nothing is stored. When true, the trial checks in
                // BtnLevel_Click are skipped and the review button stays hidden.
                return PhoneAppHelper.GetFromIsoStore<bool>("FullVersionCheat", false);
            }

            set
            {
                PhoneAppHelper.SaveToIsoStore("FullVersionCheat", value);
            }
        }

        // Review status 
        public static bool ReviewStatus
        {
            get
            {
                // ReviewMore_Click sets this to true, which keeps the review button collapsed on
                // every later load.
                return PhoneAppHelper.GetFromIsoStore<bool>("ReviewStatusStorage", false);
            }

            set
            {
                PhoneAppHelper.SaveToIsoStore("ReviewStatusStorage", value);
            }
        }

        // Maximum level number for a trial player
        public static int MaximumLevelNumber
        {
            get
            {
                // Defaults to 2 when unset. Time-mode trial players may open levels up to this
                // number, while Endless and Reload trial players may open only level
                // MaximumLevelNumber - 1, which is level 1 by default.
                return PhoneAppHelper.GetFromIsoStore<int>("MaximumLevelNumber", 2);
            }

            set
            {
                PhoneAppHelper.SaveToIsoStore("MaximumLevelNumber", value);
            }

        }

        public LevelPage()
        {
            this.InitializeComponent();
            // Content is built on Loaded rather than here, so it is rebuilt each time the page is
            // shown.
            this.Loaded += new RoutedEventHandler(LevelPage_Loaded);
        }

        /// <summary>
        /// Loads the level page content.
        /// </summary>
        /// <param name="list">The list.</param>
        private void LoadLevelPageContent(List<RoosterShooterLevel> list)
        {
            // This flag is passed by ref to every CreateLevelButton call. It starts true and is
            // switched off after the first level whose best score is below its finishing score,
            // which disables every later button.
            bool isFullVersion = true;

            // Steps three levels per row, and the branches below add two, one or no more buttons
            // so the last row holds whatever is left. With 10 levels the rows hold 3, 3, 3 and 1;
            // with 5 they hold 3 and 2.
            for (int i = 0; i < list.Count; i += 3)
            {
                // define stack panel
                StackPanel sp = new StackPanel();
                sp.Orientation = System.Windows.Controls.Orientation.Horizontal;
                sp.HorizontalAlignment = HorizontalAlignment.Center;

                Button btnFirst = CreateLevelButton(list[i],ref isFullVersion);
                sp.Children.Add(btnFirst);

                // The second and third buttons must be created in list order after the first,
                // because each call can change isFullVersion for the buttons that follow.
                if (i + 2 < list.Count)
                {
                    Button btnSecond = CreateLevelButton(list[i + 1], ref isFullVersion);
                    Button btnThird = CreateLevelButton(list[i + 2], ref isFullVersion);
                    sp.Children.Add(btnSecond);
                    sp.Children.Add(btnThird);
                }
                else if (i + 1 < list.Count)
                {
                    Button btnSecond = CreateLevelButton(list[i + 1], ref isFullVersion);
                    sp.Children.Add(btnSecond);
                }
               
                stackVertical.Children.Add(sp);
            }
        }

        /// <summary>
        /// Creates the level button.
        /// </summary>
        /// <param name="level">The level.</param>
        /// <param name="allowedToPlay">if set to <c>true</c>, gaming for all level is allowed .</param>
        /// <returns></returns>
        private Button CreateLevelButton(RoosterShooterLevel level, ref bool allowedToPlay)
        {
            Button btnLevel = new Button();
            btnLevel.HorizontalAlignment = HorizontalAlignment.Center;
            btnLevel.Click += new RoutedEventHandler(BtnLevel_Click);
            btnLevel.Height = 150;
            btnLevel.Width = 150;
            // BtnLevel_Click strips the mode prefix from this tag to get the level number, so
            // LevelName must be that prefix followed by digits only.
            btnLevel.Tag = level.LevelName;
            btnLevel.BorderThickness = new Thickness(0);
            ImageBrush imgBackground = new ImageBrush();
            imgBackground.ImageSource = new BitmapImage(new Uri("/Images/Backgrounds/button_level.png", UriKind.Relative));
            btnLevel.Background = imgBackground;
            btnLevel.Opacity = 0.8;

            TextBlock txtBlkScore = new TextBlock();
            txtBlkScore.MaxWidth = 140;
            txtBlkScore.Height = 40;
            txtBlkScore.TextAlignment = TextAlignment.Left;
            txtBlkScore.VerticalAlignment = VerticalAlignment.Center;
            txtBlkScore.FontSize = 22;

            // Writes the score text into txtBlkScore as a side effect, so the text block must
            // exist before this call.
            Image imgCup = CreateCupImageAndScoreOverview(level.MaximumAchievedScore, level.FinishingScore, txtBlkScore);

            StackPanel sp = new StackPanel();
            sp.Orientation = System.Windows.Controls.Orientation.Horizontal;

            sp.Children.Add(txtBlkScore);
            sp.Children.Add(imgCup);

            btnLevel.Content = sp;

            // The flag is applied as it arrives, before this level is checked, so the first
            // unfinished level stays playable and only the levels after it are disabled.
            btnLevel.IsEnabled = allowedToPlay;

            if (level.MaximumAchievedScore < level.FinishingScore)
            {
                allowedToPlay = false;
            }

            return btnLevel;
        }

        /// <summary>
        /// Creates the cup image and score overview.
        /// </summary>
        /// <param name="achievedScore">The achieved score.</param>
        /// <param name="finishingScore">The finishing score.</param>
        /// <param name="txtBlkScore">The text BLK score.</param>
        /// <returns></returns>
        private static Image CreateCupImageAndScoreOverview(int achievedScore, int finishingScore, TextBlock txtBlkScore)
        {
            Image imgCup;
            // Thresholds are 1, 1.5 and 1.75 times the finishing score, checked from highest down.
            // The text shows the best score over the next cup's threshold, and gold shows its own
            // threshold. For a finishing score of 800, a best of 1300 gets silver and reads
            // 1300/1400.
            if (achievedScore >= (finishingScore * 1.75))
            {
                imgCup = CreateImageFromPath("/Images/Backgrounds/cup_gold.png");
                txtBlkScore.Text = string.Format("{0}/{1}", achievedScore, (int)Math.Round(finishingScore * 1.75));
            }
            else if (achievedScore >= (finishingScore * 1.5))
            {
                imgCup = CreateImageFromPath("/Images/Backgrounds/cup_silver.png");
                txtBlkScore.Text = string.Format("{0}/{1}", achievedScore, (int)Math.Round(finishingScore * 1.75));
            }
            else if (achievedScore >= finishingScore)
            {
                imgCup = CreateImageFromPath("/Images/Backgrounds/cup_bronze.png");
                txtBlkScore.Text = string.Format("{0}/{1}", achievedScore, (int)Math.Round(finishingScore * 1.5));
            }
            else
            {
                // Below the finishing score, the cup_sw image is shown at half opacity and the
                // text measures against the finishing score itself.
                imgCup = CreateImageFromPath("/Images/Backgrounds/cup_sw.png");
                imgCup.Opacity = 0.5;
                txtBlkScore.Text = string.Format("{0}/{1}", achievedScore, finishingScore);
            }
            return imgCup;
        }

        /// <summary>
        /// Creates the image from path.
        /// </summary>
        /// <param name="imagePath">The image path.</param>
        /// <returns></returns>
        private static Image CreateImageFromPath(string imagePath)
        {
             Image imgCup = new Image();
             imgCup.Source = new BitmapImage(new Uri(imagePath, UriKind.Relative));
             // Stretch.None draws the bitmap at its own pixel size instead of scaling it to the
             // layout slot.
             imgCup.Stretch = System.Windows.Media.Stretch.None;
             imgCup.HorizontalAlignment = HorizontalAlignment.Center;
            return imgCup;
        }

        /// <summary>
        /// Shows the advertising when trial test is active
        /// </summary>
        private void ShowAdvertisingWhenTrial()
        {
            App application = System.Windows.Application.Current as App;
            // If Application.Current is not an App, the as-cast gives null and the ad is hidden.
            if (application != null && application.IsTrialTest)
                this.adControl1.Visibility = System.Windows.Visibility.Visible;
            else
                this.adControl1.Visibility = System.Windows.Visibility.Collapsed;
        }

        /// <summary>
        /// Reviews the button visibility.
        /// </summary>
        private void ReviewButtonVisibility()
        {
            App application = System.Windows.Application.Current as App;
            // Shown only in a trial where neither Cheat nor ReviewStatus is set, so one tap on
            // review keeps it collapsed from then on.
            if (application != null && application.IsTrialTest && !Cheat && !ReviewStatus)
            {
                ReviewMore.Visibility = Visibility.Visible;
            }
            else
            {
                ReviewMore.Visibility = Visibility.Collapsed;
            }
        }

        private void LevelPage_Loaded(object sender, RoutedEventArgs e)
        {
            ShowAdvertisingWhenTrial();
            ReviewButtonVisibility();
            // Loaded can fire again when the user returns to this page, so old rows are cleared
            // first to avoid duplicate buttons.
            stackVertical.Children.Clear();
            // Each branch adds its mode's levels in order, and that order matters because
            // unlocking in CreateLevelButton follows list position. Any other mode leaves the page
            // empty.
            if (App.Game.Mode == GameMode.Time)
            {
                levelsTimeMode = new List<RoosterShooterLevel>();
                levelsTimeMode.Add(new Level1(App.Game));
                levelsTimeMode.Add(new Level2(App.Game));
                levelsTimeMode.Add(new Level3(App.Game));
                levelsTimeMode.Add(new Level4(App.Game));
                levelsTimeMode.Add(new Level5(App.Game));
                levelsTimeMode.Add(new Level6(App.Game));
                levelsTimeMode.Add(new Level7(App.Game));
                levelsTimeMode.Add(new Level8(App.Game));
                levelsTimeMode.Add(new Level9(App.Game));
                levelsTimeMode.Add(new Level10(App.Game));

                LoadLevelPageContent(levelsTimeMode);
            }
            else if (App.Game.Mode == GameMode.Endless)
            {
                levelsEndlessMode = new List<RoosterShooterLevel>();
                levelsEndlessMode.Add(new LevelEndless1(App.Game));
                levelsEndlessMode.Add(new LevelEndless2(App.Game));
                levelsEndlessMode.Add(new LevelEndless3(App.Game));
                levelsEndlessMode.Add(new LevelEndless4(App.Game));
                levelsEndlessMode.Add(new LevelEndless5(App.Game));
                levelsEndlessMode.Add(new LevelEndless6(App.Game));
                levelsEndlessMode.Add(new LevelEndless7(App.Game));
                levelsEndlessMode.Add(new LevelEndless8(App.Game));
                levelsEndlessMode.Add(new LevelEndless9(App.Game));
                levelsEndlessMode.Add(new LevelEndless10(App.Game));

                LoadLevelPageContent(levelsEndlessMode);
            }
            else if (App.Game.Mode == GameMode.Reload)
            {
                levelsReloadMode = new List<RoosterShooterLevel>();
                levelsReloadMode.Add(new LevelReload1(App.Game));
                levelsReloadMode.Add(new LevelReload2(App.Game));
                levelsReloadMode.Add(new LevelReload3(App.Game));
                levelsReloadMode.Add(new LevelReload4(App.Game));
                levelsReloadMode.Add(new LevelReload5(App.Game));
                LoadLevelPageContent(levelsReloadMode);
            }


        }

        /// <summary>
        /// Handles the Click event of the BtnLevel control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.Windows.RoutedEventArgs"/> instance containing the event data.</param>
        private void BtnLevel_Click(object sender, RoutedEventArgs e)
        {
            App applicationReference = System.Windows.Application.Current as App;

            if (App.Game.Mode == GameMode.Time)
            {
                // The tag is the level name, so Level3 becomes 3 here and LevelEndless7 becomes 7
                // in the next branch.
                App.Game.LevelNumber = int.Parse(((Button)sender).Tag.ToString().Replace("Level", ""));
            }
            else if (App.Game.Mode == GameMode.Endless)
            {
                App.Game.LevelNumber = int.Parse(((Button)sender).Tag.ToString().Replace("LevelEndless", ""));
            }
            else if (App.Game.Mode == GameMode.Reload)
            {
                App.Game.LevelNumber = int.Parse(((Button)sender).Tag.ToString().Replace("LevelReload", ""));
            }

            // With no App instance, outside a trial, or with Cheat set, any enabled level starts
            // directly.
            if (applicationReference != null && applicationReference.IsTrialTest && !Cheat)
            {
                // With the default MaximumLevelNumber of 2, Time mode allows levels 1 and 2 while
                // Endless and Reload allow exactly level 1. After a review the value becomes 4 or
                // 3, which moves the single Endless or Reload level to 3 or 2.
                if (App.Game.Mode == GameMode.Time && App.Game.LevelNumber <= MaximumLevelNumber)
                {
                    NavigationService.Navigate(new Uri(string.Format("/StartGame.xaml"), UriKind.Relative));
                }
                else if (App.Game.Mode == GameMode.Reload && App.Game.LevelNumber == MaximumLevelNumber - 1)
                {
                    NavigationService.Navigate(new Uri(string.Format("/StartGame.xaml"), UriKind.Relative));
                }
                else if (App.Game.Mode == GameMode.Endless && App.Game.LevelNumber == MaximumLevelNumber - 1)
                {
                    NavigationService.Navigate(new Uri(string.Format("/StartGame.xaml"), UriKind.Relative));
                }
                else
                    MessageBox.Show(AppResource.strBuyFullVersion);
            }
            else
            {
                NavigationService.Navigate(new Uri(string.Format("/StartGame.xaml"), UriKind.Relative));
            }

        }

        /// <summary>
        /// Overrides the Back event to level Select Mode Page.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.ComponentModel.CancelEventArgs"/> instance containing the event data.</param>
        private void PhoneApplicationPage_BackKeyPress(object sender, CancelEventArgs e)
        {
            // delete the page history for clean back navigation
            while (NavigationService.CanGoBack)
            {
                try
                {
                    NavigationService.RemoveBackEntry();
                }
                catch (System.SystemException)
                {
                    // Since it might be dangerous to remove all back entries, the SystemException is suppressed.
                }
            }
            // Navigates forward to SelectGameModePage instead of going back. Setting e.Cancel
            // suppresses the default back action so that only this navigation runs.
            NavigationService.Navigate(new Uri("/SelectGameModePage.xaml", UriKind.Relative));
            e.Cancel = true;
        }

        /// <summary>
        /// Handles the Click event of the ReviewMore control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.Windows.RoutedEventArgs"/> instance containing the event data.</param>
        private void ReviewMore_Click(object sender, RoutedEventArgs e) {
            // ReviewStatus is set before the store review opens, so the new limit applies whether
            // or not a rating is left. The limit is 4 when CheckCultureForAdEnabledCountry returns
            // true, and 3 otherwise.
            ReviewStatus = true;
            if (PhoneAppHelper.CheckCultureForAdEnabledCountry()) {
                MaximumLevelNumber = 4;
            } else {
                MaximumLevelNumber = 3;
            }
            Microsoft.Phone.Tasks.MarketplaceReviewTask marketPlaceReviewTask = new Microsoft.Phone.Tasks.MarketplaceReviewTask();
            marketPlaceReviewTask.Show();
        }

    }
}
