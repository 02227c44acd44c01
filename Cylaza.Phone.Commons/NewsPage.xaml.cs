/*
 * Shows a list of other apps over the shared background image, with an ad that appears only while
 * this page is current. Loading fills the static CurrentList with default entries if nothing has
 * set it, then binds the list to it; tapping an entry opens its marketplace details. The ad
 * control is created once per page, added to the ad panel on each arrival and removed on each
 * departure. Pressing Back ends the application.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Windows.Navigation;
using Microsoft.Advertising.Mobile.UI;
using Microsoft.Phone.Controls;
using Microsoft.Phone.Tasks;

namespace Cylaza.Phone.Commons
{
    public partial class NewsPage : PhoneApplicationPage
    {
        /// <summary>
        /// Kept apart from AboutUs.ImageOpacity; it also defaults to 0.3 on first read.
        /// </summary>
        private static double? _imageOpacity = null;

        public static double ImageOpacity
        {
            get 
            {
                if (_imageOpacity == null)
                    _imageOpacity = 0.3;
                return _imageOpacity.Value; 
            }
            set 
            { 
                _imageOpacity = value; 
            }
        }

        private AdControl _adcontrol;

        public NewsPage()
        {
            InitializeComponent();
            Loaded += new RoutedEventHandler(NewsPage_Loaded);
            CreateAd();
        }

        void NewsPage_Loaded(object sender, RoutedEventArgs e)
        {
            LoadBackground(AboutUs.ImageSource);

            if (NewsItemsList.CurrentList == null)
                NewsItemsList.CurrentList = new NewsItemsList().CreateDefaultNewsItems();

            this.LstAppsNews.ItemsSource = NewsItemsList.CurrentList;
        }

        private void PhoneApplicationPage_BackKeyPress(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // Back exits the whole application instead of returning to an earlier page.
            PhoneAppHelper.ExitApp();    
        }

        private void BtnNewsItem_Click(object sender, RoutedEventArgs e)
        {
            // The button's DataContext is expected to be a NewsItem; any other sender or context
            // is ignored.
            var element = sender as Button;
            if (element == null) return;
            
            var item = element.DataContext as NewsItem;

            if (item == null) return;

            ShowMarketPlaceDetailTask(item.ContentIdentifier);
            
        }

        private void BtnReview_Click(object sender, RoutedEventArgs e)
        {
            var review = new MarketplaceReviewTask();
            review.Show();
        }

        protected override void OnNavigatedTo(NavigationEventArgs e)
        {
            base.OnNavigatedTo(e);

            //show advertising
            if (CommonsSettings.ShowAdvertising && _adcontrol != null)
            {
                // ShowAdvertising is read on every arrival, so turning it off hides the ad from
                // the next visit on.
                this.grdAdPanel.Children.Add(this._adcontrol);
            }
        }

        /// <summary>
        /// Clearing the panel detaches the ad so it can be added again on the next arrival, since
        /// an element already in a panel cannot be added a second time.
        /// </summary>
        protected override void OnNavigatingFrom(NavigatingCancelEventArgs e)
        {
            base.OnNavigatingFrom(e);

            //remove advertising
            this.grdAdPanel.Children.Clear();
        }

        private void ShowMarketPlaceDetailTask(string contentIdentifier)
        {
            var detailTask = new MarketplaceDetailTask();
            detailTask.ContentIdentifier = contentIdentifier;
            detailTask.ContentType = MarketplaceContentType.Applications;
            detailTask.Show();
        }

        private void CreateAd()
        {
            // Uses AboutUs.ApplicationID, so that value must be set before this page is
            // constructed.
            this._adcontrol = new AdControl(AboutUs.ApplicationID, "YOUR_AD_UNIT_ID", true)
                                {
                                    Height = 50,
                                    Width = 300
                                };

        }

        private void LoadBackground(string path)
        {
            var image = new BitmapImage(new Uri(path, UriKind.Relative));
            var brush = new ImageBrush
                            {
                                Opacity = ImageOpacity,
                                Stretch = Stretch.Fill,
                                ImageSource = image
                            };

            this.LayoutRoot.Background = brush;
        }
        
    }
}
