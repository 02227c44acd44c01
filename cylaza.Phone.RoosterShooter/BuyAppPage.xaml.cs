/*
 * Shows a "buy the app" page that also lists other apps to open in the Marketplace, plus buttons
 * to buy, review or quit. When the page loads, it rebuilds the shared NewsItemsList.CurrentList
 * from the defaults, adds an egg timer entry, swaps in image paths and binds the list to
 * LstAppsNews. A news item button's bound NewsItem supplies the content identifier that
 * ShowMarketPlaceDetailTask opens.
 */
using System.Windows;
using System.Windows.Controls;
using Microsoft.Advertising.Mobile.UI;
using Microsoft.Phone.Controls;
using Microsoft.Phone.Tasks;
using Cylaza.Phone.Commons;
using Cylaza.Phone.Gaming.ScoreCard;
using Microsoft.Xna.Framework.Audio;
using MarketplaceDetailTask = Microsoft.Phone.Tasks.MarketplaceDetailTask;

namespace cylaza.Phone.RoosterShooter
{
    public partial class BuyAppPage : PhoneApplicationPage
    {
        
        public BuyAppPage()
        {  
            InitializeComponent();
            // The list is built in Loaded, not here, so the back entry can be removed once the
            // page's NavigationService is in use.
            Loaded += BuyAppPage_Loaded;
        }
     
        private void BuyAppPage_Loaded(object sender, RoutedEventArgs e)
        {
            // CurrentList is static and shared, so it is rebuilt from fresh defaults on every load
            // rather than changed further each time Loaded fires.
            NewsItemsList.CurrentList = new NewsItemsList().CreateDefaultNewsItems();
            NewsItemsList.CurrentList.RemoveAt(0);

            //create egg timer
            NewsItem eggTimer = new NewsItem();
            eggTimer.AppName = "Egg Timer";
            eggTimer.ContentIdentifier = "YOUR_EGG_TIMER_CONTENT_ID"; //egg timer id
            eggTimer.ImagePath = "/Images/EggTimer99x99.png";
            NewsItemsList.CurrentList.Add(eggTimer);

            //create MMM and Wanted
            NewsItemsList.CurrentList[0].ImagePath = "/Cylaza.Phone.Commons;component/Images/MakeUpMirror99x99.png";
            // Indexes 0 and 1 are the two defaults left after RemoveAt(0) only if the default list
            // had at least three items. With exactly two, index 1 would be the egg timer and its
            // image would be overwritten; with fewer, this line throws.
            NewsItemsList.CurrentList[1].ImagePath = "/Cylaza.Phone.Commons;component/Images/Wanted99x99.png";
            LstAppsNews.ItemsSource = NewsItemsList.CurrentList; //set items to the list
            
            if (NavigationService.CanGoBack)
            {
               // Removing the previous page means the Back key leaves this page instead of
               // returning to it.
               NavigationService.RemoveBackEntry();
            }
        }

        #region Marketplace Task Utility Methods

       
        /// <summary>
        /// Opens the Marketplace details page of the application with the given content identifier.
        /// </summary>
        private void ShowMarketPlaceDetailTask(string contentIdentifier)
        {
            var marketplaceDetails = new MarketplaceDetailTask();
            marketplaceDetails.ContentIdentifier = contentIdentifier;
            marketplaceDetails.ContentType = MarketplaceContentType.Applications;
            marketplaceDetails.Show();
        }
        
        #endregion

        private void BtnBuyApp_Click(object sender, RoutedEventArgs e)
        {
            // Unlike ShowMarketPlaceDetailTask, this leaves ContentIdentifier and ContentType
            // unset.
            var marketplaceDetails = new MarketplaceDetailTask();
            marketplaceDetails.Show();
        }

        private void BtnQuit_Click(object sender, RoutedEventArgs e)
        {
            // Removes the previous page from the back stack before calling Exit on a new XNA Game
            // object.
            NavigationService.RemoveBackEntry();
           
            var game = new Microsoft.Xna.Framework.Game();
            game.Exit();
        }

        private void btnReview_Click(object sender, RoutedEventArgs e)
        {
            var marketplaceReviews = new MarketplaceReviewTask();
            marketplaceReviews.Show();
        }

        /// <summary>
        /// BtnNewsItem_Click user clicks the button of a news item in the list. 
        /// </summary>
        private void BtnNewsItem_Click(object sender, RoutedEventArgs e)
        {
            // Each list row's button inherits the NewsItem it is bound to as its DataContext, so
            // the clicked item is read from there; `as` gives null for any other DataContext, and
            // the check skips it.
            var selectedNewsItem = (sender as Button).DataContext as NewsItem;
            if(selectedNewsItem != null)
            { 
              ShowMarketPlaceDetailTask(selectedNewsItem.ContentIdentifier); //MarketplaceDetailTask task for the app connected to the selected item
            }
        }
    }
}
