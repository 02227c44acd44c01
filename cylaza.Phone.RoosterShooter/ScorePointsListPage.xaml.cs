using System;
using System.Windows;
using System.Windows.Controls;

namespace cylaza.Phone.RoosterShooter
{
    using System.ComponentModel;

    using Microsoft.Phone;
    using Microsoft.Phone.Controls;
    using Microsoft.Phone.Shell;

    using Cylaza.Phone.Commons;

    public partial class ScorePointsListPage
    {
        public ScorePointsListPage()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Back key handler: clears the back stack and goes to the instruction page instead of
        /// returning to earlier pages.
        /// </summary>
        private void PhoneApplicationPage_BackKeyPress(object sender, CancelEventArgs e)
        {
            // CanGoBack is checked again after each removal, so the loop runs once per back-stack
            // entry; the navigation then happens once, instead of the back press.
            while (NavigationService.CanGoBack)
            {
                NavigationService.RemoveBackEntry();
            }
            NavigationService.Navigate(new Uri("/InstructionPage.xaml", UriKind.Relative));
            e.Cancel = true;
        }
    }
}
