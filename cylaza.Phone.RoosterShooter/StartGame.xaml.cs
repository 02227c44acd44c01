/*
 * Start screen shown before a level. In trial mode it shows the ad control, and it labels the
 * button with the start message followed by the current level number. A tap on the button
 * navigates to the game page, while Back clears the history and opens the level page instead.
 */
using System;
using System.ComponentModel;
using System.Windows;
using Microsoft.Phone.Controls;

namespace cylaza.Phone.RoosterShooter
{
    public partial class StartGame : PhoneApplicationPage
    {
        public StartGame()
        {
            InitializeComponent();
            ShowAdvertisingWhenTrial();
            // AppResource.StartGameMessage is concatenated with App.Game.LevelNumber, with no
            // separator added.
            BtnStartGame.Content = AppResource.StartGameMessage + App.Game.LevelNumber;
        }

        void BtnStartGame_Click(object sender, RoutedEventArgs e)
        {
            NavigationService.Navigate(new System.Uri("/Game/GamePage.xaml", UriKind.Relative));
        }

        /// <summary>
        /// Если пробная версия игры - показывать рекламу.
        /// </summary>
        private void ShowAdvertisingWhenTrial()
        {
            if ((Application.Current as App).IsTrialTest)
            {
                adControl1.Visibility = Visibility.Visible;
            }
            else
            {
                adControl1.Visibility = Visibility.Collapsed;
            }
        }

        protected override void OnNavigatedTo(System.Windows.Navigation.NavigationEventArgs e)
        {
            base.OnNavigatedTo(e);
        }

        private void PhoneApplicationPage_BackKeyPress(object sender, CancelEventArgs e)
        {
            // Every back entry is removed before the navigation below.
            while (NavigationService.CanGoBack)
            {
                NavigationService.RemoveBackEntry();
            }
            NavigationService.Navigate(new Uri("/LevelPage.xaml", UriKind.Relative));
            // Cancelling stops the default back action, so only the LevelPage navigation takes
            // effect.
            e.Cancel = true;
        }
    }
}
