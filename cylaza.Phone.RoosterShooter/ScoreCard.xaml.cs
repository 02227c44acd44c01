/*
 * The page fills three score lists on construction, one each for the Time, Endless and Reload
 * modes, and shows the total triomen count read from app settings. Pressing the back key clears
 * the whole back stack and navigates to the main page instead of going back.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using Microsoft.Phone.Controls;
using System.IO.IsolatedStorage;
using Cylaza.Phone.Gaming.ScoreCard;

namespace cylaza.Phone.RoosterShooter
{
    public partial class ScoreCard : PhoneApplicationPage
    {
        private const string TRIOMEN_SETTINGS_NAME = "NumberOfTriomen";

        public ScoreCard()
        {
            InitializeComponent();
            BindScoreLists();
            AppSettings setting = new AppSettings();
            // 0L makes the default, and so the result, a long; 0 is shown when no value is saved
            // under NumberOfTriomen.
            long numberOfTriomen = setting.GetValueOrDefault(TRIOMEN_SETTINGS_NAME, 0L);
            txtTriomenTotal.Text = String.Format(AppResource.strTxtTotalTriomen, numberOfTriomen);
        }

        private void BindScoreLists()
        {
            // Enum.GetName returns the member name, for example "Time". That name is passed
            // through ScoreList.Bind to GetOrderedScores as the mode key.
            TimeScore.Bind(Enum.GetName(typeof(GameMode), GameMode.Time));
            EndlessScore.Bind(Enum.GetName(typeof(GameMode), GameMode.Endless));
            ReloadScore.Bind(Enum.GetName(typeof(GameMode), GameMode.Reload));
        }

        private void PhoneApplicationPage_BackKeyPress(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // Clears the back stack and goes to MainPage; the loop runs as long as a back entry is
            // left, and the navigation replaces the back press.
            while (NavigationService.CanGoBack)
            {
                NavigationService.RemoveBackEntry();
            }
            NavigationService.Navigate(new Uri("/MainPage.xaml", UriKind.Relative));
            e.Cancel = true;
        }
    }
}
