/*
 * Hosts the running game on a phone page and ties its life to page navigation. Showing the page
 * puts a fresh ad control in grdAdPanel, gives the game a UIElementRenderer sized to its viewport,
 * subscribes to GameOver, then resumes or starts the game. Leaving the page removes the ad, pauses
 * a running game and drops the subscription. Game over and the hardware back key both lead to
 * GameOverPage with the current score in the query string, differing only in the IsGameOver value
 * they set, while layout passes keep the shared back buffer at the page's size.
 */
using System;
using System.Linq;
using System.Windows;
using Microsoft.Advertising.Mobile.UI;
using Microsoft.Phone.Controls;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using System.Windows.Controls;

namespace cylaza.Phone.RoosterShooter
{
    using System.ComponentModel;

    public partial class GamePage
    {
        /// <summary>
        /// Static, so it outlives this page instance: true when the game raised GameOver, false
        /// when the player left with the back key.
        /// </summary>
        public static bool IsGameOver { get; private set; }

        /// <summary>
        /// Replaced by a new control each time the page is shown and taken out of grdAdPanel when
        /// the page is left.
        /// </summary>
        public static AdControl _adcontrol;
        private UIElementRenderer _elementRenderer;

        public GamePage()
        {
            InitializeComponent();

            LayoutUpdated += GamePage_LayoutUpdated;
        }

        protected override void OnNavigatedTo(System.Windows.Navigation.NavigationEventArgs e)
        {
            AdControl ad = new AdControl("00000000-0000-0000-0000-000000000000", "00000", false)
            {
                Height = 50,
                Width = 300
            };
            _adcontrol = ad;
            if (!grdAdPanel.Children.Contains(_adcontrol))
            {
                grdAdPanel.Children.Add(_adcontrol);
            }
            // A new renderer is built on every visit, sized to the game's viewport rather than to
            // the page.
            App.Game.SilverlightRenderer = new UIElementRenderer(this, App.Game.Viewport.Width, App.Game.Viewport.Height);

            // The handler is attached while this page is shown and detached when it is left, so it
            // is never attached twice and a page that was left gets no later game over.
            App.Game.GameOver += GameGameOver;

            // A running game was only paused when the page was left, so it resumes; otherwise a
            // new game starts.
            if (App.Game.IsRunning)
            {
                App.Game.Resume();
            }
            else
            {
                App.Game.Start();
            }

            base.OnNavigatedTo(e);
        }

        protected override void OnNavigatedFrom(System.Windows.Navigation.NavigationEventArgs e)
        {
            grdAdPanel.Children.Remove(_adcontrol);
     
            if (App.Game.IsRunning)
            {
                App.Game.Pause();            
            }
            App.Game.GameOver -= GameGameOver;

            base.OnNavigatedFrom(e);
        }

        private void GameGameOver(object sender, EventArgs e)
        {
            IsGameOver = true;
            App.Game.ElapsedTime = 0;
            // The score goes into the query string, so a score of 250 gives
            // "/GameOverPage.xaml?Score=250".
            NavigationService.Navigate(new Uri(string.Format("/GameOverPage.xaml?Score={0}", App.Game.CurrentMode.Level.CurrentScore), UriKind.Relative));

        }

        private void GamePage_LayoutUpdated(object sender, EventArgs e)
        {
            // Before the first layout pass the actual size can be 0, so the back buffer is only
            // set once there is a real size; the casts truncate, so 480.6 becomes 480.
            if (this.ActualWidth > 0 && this.ActualHeight > 0)
            {
                SharedGraphicsDeviceManager.Current.PreferredBackBufferWidth = (int)this.ActualWidth;
                SharedGraphicsDeviceManager.Current.PreferredBackBufferHeight = (int)this.ActualHeight;
            }

            // Built once, with the preferred back-buffer size in effect at the first layout pass.
            if (this._elementRenderer == null)
            {
                _elementRenderer = new UIElementRenderer(this, SharedGraphicsDeviceManager.Current.PreferredBackBufferWidth, SharedGraphicsDeviceManager.Current.PreferredBackBufferHeight);

            }
        
        }

        private void PhoneApplicationPage_BackKeyPress(object sender, CancelEventArgs e)
        {
            IsGameOver = false;
            NavigationService.Navigate(new Uri("/GameOverPage.xaml?Score=" + App.Game.CurrentMode.Level.CurrentScore, UriKind.Relative));
            // Cancelling stops the default back navigation, so the player lands on GameOverPage
            // with the current score instead of the previous page.
            e.Cancel = true;
    }

   
        private void drawAd_ErrorOccurred(object sender, Microsoft.Advertising.AdErrorEventArgs e)
        {
    
        }

        private void drawAd_AdRefreshed(object sender, EventArgs e)
        {
         
        }

    }
}
