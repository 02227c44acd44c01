/*
 * Code-behind for the instructions page: it shows or hides an ad control from the app's trial
 * flag, opens the score points list from a button, and sends the hardware Back key to the main
 * page.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using Microsoft.Phone.Controls;
using System.ComponentModel;
using System.Windows.Threading;
using ShakeGestures;



namespace cylaza.Phone.RoosterShooter
{
    public partial class InstructionPage : PhoneApplicationPage
    {
        public InstructionPage()
        {
            InitializeComponent();

            // Called after InitializeComponent because adControl1 exists only once the XAML has
            // been loaded.
            ShowAdvertisingWhenTrial();
 
        }

        private void ShowAdvertisingWhenTrial()
        {
            if ((Application.Current as App).IsTrialTest)
            {
                this.adControl1.Visibility = Visibility.Visible;
            }
            else
            {
                this.adControl1.Visibility = Visibility.Collapsed;
            }
        }





        private void BtnScorePoints_Click(object sender, RoutedEventArgs e)
        {
            // string.Format with no arguments returns the path unchanged, so this is a plain
            // relative navigation.
            this.NavigationService.Navigate(new Uri(string.Format("/ScorePointsListPage.xaml"), UriKind.Relative));
        }



        /// <summary>
        /// Clears the back stack one entry at a time and then navigates once to the main page,
        /// cancelling the back press.
        /// </summary>
        private void PhoneApplicationPage_BackKeyPress(object sender, CancelEventArgs e)
        {
            while (this.NavigationService.CanGoBack)
            {
                this.NavigationService.RemoveBackEntry();
            }
            this.NavigationService.Navigate(new Uri("/MainPage.xaml", UriKind.Relative));
            // Cancelling stops the default back navigation, so the Navigate call above is the only
            // page change.
            e.Cancel = true;


        }


    }
}
