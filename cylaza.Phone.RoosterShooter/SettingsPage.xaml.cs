/*
 * Handles the settings page. It shows the ad control only in trial mode and reveals a code-entry
 * field when asked. When the typed text matches a fixed code, it stores a flag in the
 * application's isolated-storage settings. The Back key always leads to the main page with an
 * empty navigation history.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using Microsoft.Phone.Controls;
using System.IO.IsolatedStorage;

namespace cylaza.Phone.RoosterShooter
{
    public partial class SettingsPage : PhoneApplicationPage
    {

      private const string FULL_VERSION_CHEATNAME_STORAGE = "FullVersionCheat";
      private const string FULL_VERSION_CHEAT = "63ebh1j";

      public SettingsPage()
        {
            InitializeComponent();

            ShowAdvertisingWhenTrial();
      }

      private void ShowAdvertisingWhenTrial()
      {
        var app = Application.Current as App;
        // Ad visibility is decided once, from the constructor.
        if (app.IsTrialTest)
        {
          adControl1.Visibility = Visibility.Visible;
        }
        else
        {
          adControl1.Visibility = Visibility.Collapsed;
        }
      }

      private void BtnCheat_Click(object sender, RoutedEventArgs e)
      {
        txtBxCheat.Visibility = Visibility.Visible;
        btnCheatSend.Visibility = Visibility.Visible;}

      private void btnCheatSend_Click(object sender, RoutedEventArgs e)
      {
        var inputValue = txtBxCheat.Text;

        // This is an exact, case-sensitive comparison. A mismatch does nothing and leaves the
        // entry field visible.
        if (inputValue == FULL_VERSION_CHEAT)
        { 
          MessageBox.Show(AppResource.strCheat);

          var settings = IsolatedStorageSettings.ApplicationSettings;
          // The flag is written into the shared ApplicationSettings under
          // FULL_VERSION_CHEATNAME_STORAGE.
          settings[FULL_VERSION_CHEATNAME_STORAGE] = true;

          txtBxCheat.Visibility = Visibility.Collapsed;
          btnCheatSend.Visibility = Visibility.Collapsed;
        }
      }

      private void PhoneApplicationPage_BackKeyPress(object sender, System.ComponentModel.CancelEventArgs e)
      {
          //remove all navigation ...
          while (NavigationService.CanGoBack)
              NavigationService.RemoveBackEntry();

          //... and navigate manually to the main page
          NavigationService.Navigate(new Uri("/MainPage.xaml", UriKind.Relative));
          // Cancelling stops the default back step. The page has already emptied the back stack
          // and navigated to MainPage, so no earlier page stays reachable.
          e.Cancel = true;
      }
    }
}
