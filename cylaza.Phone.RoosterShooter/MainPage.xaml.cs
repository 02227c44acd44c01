/*
 * Runs the main menu page. It sets the UI culture, builds the page and starts a timer that keeps
 * the XNA framework dispatcher pumped. On load it checks background music and shows or hides the
 * ad control by the trial flag. Buttons navigate to the settings, instruction, score, game mode
 * and about pages. The back key empties the back stack and, in trial mode, opens the purchase page
 * instead of leaving.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using Microsoft.Phone.Controls;
using System.Windows.Threading;
using Microsoft.Xna.Framework;
using Cylaza.Phone.GameEngine;
using System.Windows.Navigation;
using System.IO.IsolatedStorage;
using System.Xml.Serialization;
using System.Threading;
using System.Globalization;
using System.Resources;
using Cylaza.Phone.Commons;

namespace cylaza.Phone.RoosterShooter
{
    public partial class MainPage : PhoneApplicationPage
    {
        #region Fields

        /// <summary>
        /// Timer that calls FrameworkDispatcher.Update about 30 times a second. It is started in
        /// the constructor and never stopped in this class.
        /// </summary>
        DispatcherTimer simulateDispatcher;

        #endregion

        #region Constructors

        public MainPage()
        {
            // The UI culture is set before InitializeComponent, so resources looked up while the
            // page is built use the current culture.
            this.ChangeLanguage();
            InitializeComponent();
            simulateDispatcher = new DispatcherTimer();
            // 333,333 ticks of 100 ns is about 33 ms, roughly 30 updates a second. One Update call
            // is also made before the timer starts, so XNA is serviced at once.
            simulateDispatcher.Interval = TimeSpan.FromTicks(333333);
            simulateDispatcher.Tick += new EventHandler(simulateDispatcher_Tick);
            FrameworkDispatcher.Update();
            simulateDispatcher.Start();
            this.Loaded += new RoutedEventHandler(MainPage_Loaded);
        }

        #endregion

        #region Private Methods

        private void MainPage_Loaded(object sender, RoutedEventArgs e)
        {
            App.CheckBackgroundMusic();

            this.ShowAdvertisingWhenTrial();
        }

        void simulateDispatcher_Tick(object sender, EventArgs e)
        {
            FrameworkDispatcher.Update();
        }

        private void BtnSettings_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            this.NavigationService.Navigate(new Uri("/SettingsPage.xaml", UriKind.Relative));
        }

        private void BtnInstruction_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            this.NavigationService.Navigate(new Uri("/InstructionPage.xaml", UriKind.Relative));
        }

        private void BtnScore_Click(object sender, RoutedEventArgs e)
        {
            this.NavigationService.Navigate(new Uri("/ScoreCard.xaml", UriKind.Relative));
        }

        private void BtnGameModes_Click(object sender, RoutedEventArgs e)
        {
            this.NavigationService.Navigate(new Uri("/SelectGameModePage.xaml", UriKind.Relative));
        }

        private void PhoneApplicationPage_BackKeyPress(object sender, CancelEventArgs e)
        {
            // With the stack emptied and the press not cancelled, the default back action leaves
            // the app rather than returning to an earlier page.
            while (this.NavigationService.CanGoBack)
            {
                this.NavigationService.RemoveBackEntry();
            }

            //je to demoverzia ukaz zakupnu stranu ako hru ukoncit
            if ((System.Windows.Application.Current as App).IsTrialTest)
            {
                this.NavigationService.Navigate(new Uri("/BuyAppPage.xaml", UriKind.Relative));
                e.Cancel = true;
            }
        }

        private void BtnAboutUs_Click(object sender, RoutedEventArgs e)
        {
            // The component path loads a page from the Cylaza.Phone.Commons assembly rather than
            // from this one.
            this.NavigationService.Navigate(new Uri("/Cylaza.Phone.Commons;component/AboutUs.xaml", UriKind.RelativeOrAbsolute));
        }

        private void ShowAdvertisingWhenTrial()
        {
            if ((System.Windows.Application.Current as App).IsTrialTest)
            {
                adControl1.Visibility = Visibility.Visible;
            }
            else
            {
                adControl1.Visibility = Visibility.Collapsed;
            }
        }

        private void ChangeLanguage()
        {
            Thread.CurrentThread.CurrentUICulture = CultureInfo.CurrentCulture;
        }

        #endregion
    }
}
