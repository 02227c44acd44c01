/*
 * Builds an information page whose look and extra content come from static settings that the app
 * sets before the page is created. The constructor records the page as CurrentInstance and turns
 * an XML string kept in isolated storage settings into extra pivot items. The Loaded handler then
 * applies the background image and the static styles. The buttons start phone launchers for a
 * marketplace search, a support mail and a review, and an InvalidOperationException from any of
 * them is swallowed.
 */
using System;
using System.IO.IsolatedStorage;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Windows.Navigation;
using System.Xml.Linq;
using Microsoft.Advertising.Mobile.UI;
using Microsoft.Phone.Controls;
using Microsoft.Phone.Tasks;

namespace Cylaza.Phone.Commons
{
    /// <summary>
    /// Represents the standard WP7 'About me' page.
    /// Shows application information, several hyper links to other Cylaza applications, the last release news and other common contents.
    /// Don't forget to set the application ID to this page within the Init method of the application class. 
    /// Typical returns:
    /// [copyright], [yourapplicationname]
    /// AboutUs.ApplicationID = "YOUR_APPLICATION_ID"; //replace this with your application ID.
    /// AboutUs.ImageSource = "/Cylaza.Commons.Images/PageBackgroundImage.png"; //optional path to an image as background
    /// AboutUs.AdditionalContent = "..."; //optional xml content as string (typically an xml structure).
    /// AboutUs.ImageOpacity = 0.3; //optional image opacity of the background image if defined (default = 0.3).
    /// </summary>
    public partial class AboutUs : PhoneApplicationPage
    {
        /// <summary>
        /// Key under which AdditionalContent is kept in the application's isolated storage
        /// settings.
        /// </summary>
        private const string ADDITIONAL_CONTENT_SETTINGS = "AdditionalContentSettingsName";

        private static string _applicationID = "YOUR_APPLICATION_ID";
        private static string _imageSource = "/Cylaza.Commons.Images/PageBackgroundImage.png";

        /// <summary>
        /// The default styles are read from the application resources once, when the class is first
        /// used, so those resources must be loaded by then; a missing key yields null.
        /// </summary>
        private static Style _buttonStyle = Application.Current.Resources["CylazaDefaultButtonStyle"] as Style;
        private static Style _textBlockStyle = Application.Current.Resources["CylazaDefaultTextBlockStyle"] as Style;
        private static Style _hyperLinkButtonStyle = Application.Current.Resources["CylazaDefaultHyperButtonStyle"] as Style;
        private static Style _stackPanelStyle = Application.Current.Resources["CylazaStackPanelDefaultStyle"] as Style;
        /// <summary>
        /// Null means not set; the ImageOpacity getter turns it into 0.3 on first read.
        /// </summary>
        private static double? _imageOpacity = null;

        private AdControl _adcontrol;

        public static string ApplicationID
        {
            get { return _applicationID; }
            set { _applicationID = value; }
        }

        public static string ImageSource
        {
            get { return _imageSource; }
            set { _imageSource = value; }
        }

        public static Style TextBlockStyle
        {
            get { return _textBlockStyle; }
            set { _textBlockStyle = value; }
        }

        public static Style ButtonStyle
        {
            get { return _buttonStyle; }
            set { _buttonStyle = value; }
        }

        public static Style HyperLinkStyle
        {
            get { return _hyperLinkButtonStyle; }
            set { _hyperLinkButtonStyle = value; }
        }

        public static Style StackPanelStyle
        {
            get { return _stackPanelStyle; }
            set { _stackPanelStyle = value; }
        }

        /// <summary>
        /// Contains the current AboutUs object. Used for get the values for databinding.
        /// </summary>
        public static AboutUs CurrentInstance { get; private set; }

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

        /// <summary>
        /// Provides additional content as pivot items on the about page (xml formated).
        /// </summary>
        public static string AdditionalContent
        {
            // Returns an empty string when nothing is stored, and null when the stored value is
            // not a string.
            get
            {
                var content = string.Empty;

                if (IsolatedStorageSettings.ApplicationSettings.Contains(ADDITIONAL_CONTENT_SETTINGS))
                {
                    content = IsolatedStorageSettings.ApplicationSettings[ADDITIONAL_CONTENT_SETTINGS] as string;
                }

                return content;
            }

            // Adds the key on first use and overwrites it afterwards, so every later AboutUs
            // instance reads the latest value from settings rather than from a field.
            set
            {
                if (IsolatedStorageSettings.ApplicationSettings.Contains(ADDITIONAL_CONTENT_SETTINGS))
                {
                    IsolatedStorageSettings.ApplicationSettings[ADDITIONAL_CONTENT_SETTINGS] = value;
                }
                else
                {
                    IsolatedStorageSettings.ApplicationSettings.Add(ADDITIONAL_CONTENT_SETTINGS, value);
                }
            } 
        }

        /// <summary>
        /// Extra content is parsed here, before the page loads, so AdditionalContent must be set
        /// before navigating to the page; XML that fails to parse throws from the constructor.
        /// </summary>
        public AboutUs()
        {
            InitializeComponent();

            // The most recently constructed page is exposed for binding; each new instance
            // replaces the previous one.
            AboutUs.CurrentInstance = this;

            //load content
            this.LoadAdditionalContent();

            //set control values
            this.Loaded += this.AboutUs_Loaded;
        }

        /// <summary>
        /// Styles are assigned from the static properties each time the page loads, so values set
        /// before navigation take effect; a null property leaves the control without an explicit
        /// style.
        /// </summary>
        private void AboutUs_Loaded(object sender, RoutedEventArgs e)
        {

            this.LoadBackground(AboutUs.ImageSource);

            //set styles
            this.btnApps.Style = ButtonStyle;
            this.btnMail.Style = ButtonStyle;
            this.btnReview.Style = ButtonStyle;
            this.txtBlkAboutUs.Style = TextBlockStyle;
            this.hplCylaza.Style = HyperLinkStyle;
        }

        private void btnApps_Click(object sender, RoutedEventArgs e)
        {
            var search = new MarketplaceSearchTask();
            search.ContentType = MarketplaceContentType.Applications;
            search.SearchTerms = "cylaza";

            // Show can throw InvalidOperationException, for example when a launcher is started
            // while another navigation is underway; it is swallowed so the page stays as it is.
            try
            {
                search.Show();
            }
            catch (InvalidOperationException) { }
        }

        private void btnMail_Click(object sender, RoutedEventArgs e)
        {
            var mailTask = new EmailComposeTask();

            mailTask.To = "support@company.example";
            // The running application's assembly full name (name, version, culture and public key
            // token) becomes the subject, so each mail shows which app and version sent it.
            mailTask.Subject = Application.Current.GetType().Assembly.FullName;

            try
            {
                mailTask.Show();
            }
            catch (InvalidOperationException) { }
        }

        private void btnReview_Click(object sender, RoutedEventArgs e)
        {
            var review = new MarketplaceReviewTask();
            try
            {
                review.Show();
            }
            catch (InvalidOperationException) { }
        }

        protected override void OnNavigatedTo(NavigationEventArgs e)
        {
            base.OnNavigatedTo(e);
        }

        protected override void OnNavigatingFrom(NavigatingCancelEventArgs e)
        {
            base.OnNavigatingFrom(e);
        }

        /// <summary>
        /// The path must be a relative URI like the default ImageSource; the image is stretched
        /// over the whole layout root at ImageOpacity and replaces any earlier background.
        /// </summary>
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

        /// <summary>
        /// Expects a root element whose direct page children each become one pivot item, with the
        /// title attribute as header and the element's text, wrapped, as content. Example:
        /// &lt;pages&gt;&lt;page title="News"&gt;Hello&lt;/page&gt;&lt;/pages&gt; adds one item
        /// headed News showing Hello.
        /// </summary>
        private void LoadAdditionalContent()
        {
            //load data from isolated storage
            if (!string.IsNullOrEmpty(AdditionalContent))
            {
                var element = XElement.Parse(AdditionalContent);
                var pages = element.Elements("page");

                foreach (var page in pages)
                {
                    // Each page element needs a title attribute; without one attr is null and
                    // reading its Value throws.
                    var attr = page.Attribute("title");
                    var pivot = new PivotItem();
                    pivot.Header = attr.Value;
                    var textBlock = new TextBlock();
                    textBlock.TextWrapping = TextWrapping.Wrap;
                    textBlock.Text = page.Value;
                    pivot.Content = textBlock;

                    this.pvtAboutUs.Items.Add(pivot);
                }
            }
        }
    }
}
