/*
 * Lets the player choose among the time, reload and endless game modes. Each button stores the
 * mode on the shared App.Game and then navigates to LevelPage. On load the ad control is shown
 * only in trial mode, and the back key returns to the main page.
 */
using Microsoft.Phone.Controls;
using Cylaza.Phone.GameEngine;
using System.Windows.Controls;
using System;
using System.ComponentModel;
using System.Windows;

namespace cylaza.Phone.RoosterShooter
{
    public partial class SelectGameModePage : PhoneApplicationPage
    {
        #region Constructors

        public SelectGameModePage()
        {
            this.InitializeComponent();
            this.Loaded += new RoutedEventHandler(SelectGameModePage_Loaded);
        }
        #endregion

        #region Private Methods

        private void ShowAdvertisingWhenTrial()
        {
            // Visibility is set in both branches on every load, so the value declared in XAML
            // never decides whether ads appear.
            if ((System.Windows.Application.Current as App).IsTrialTest)
            {
                adControl1.Visibility = Visibility.Visible;
            }
            else
            {
                adControl1.Visibility = Visibility.Collapsed;
            }
        }

        private void SelectGameModePage_Loaded(object sender, RoutedEventArgs e)
        {
            this.ShowAdvertisingWhenTrial();
        }

        private void BtnGameTimeShoot_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            // The mode is set before navigating, so it is already in place when LevelPage loads.
            // All three buttons go to the same page and differ only in this value.
            App.Game.Mode = GameMode.Time;
            this.NavigationService.Navigate(new Uri("/LevelPage.xaml", UriKind.Relative));
        }

        private void BtnReloadMode_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            App.Game.Mode = GameMode.Reload;
            this.NavigationService.Navigate(new Uri("/LevelPage.xaml", UriKind.Relative));
        }

        private void BtnGameEndlessShoot_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            App.Game.Mode = GameMode.Endless;
            this.NavigationService.Navigate(new Uri("/LevelPage.xaml", UriKind.Relative));
        }

        /// <summary>
        /// The back stack is cleared and then MainPage is requested, so pressing back from here
        /// leads to the main menu and not to earlier game pages.
        /// </summary>
        private void PhoneApplicationPage_BackKeyPress(object sender, CancelEventArgs e)
        {
            while (this.NavigationService.CanGoBack)
            {
                this.NavigationService.RemoveBackEntry();
            }
            this.NavigationService.Navigate(new Uri("/MainPage.xaml", UriKind.Relative));
            // Cancelling stops the default back action, which would otherwise run on top of the
            // explicit navigation to MainPage.
            e.Cancel = true;
        }

        #endregion
    }
}
