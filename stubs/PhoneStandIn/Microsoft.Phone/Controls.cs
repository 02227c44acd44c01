// Stand-in for Microsoft.Phone.Controls: the page, the frame and its navigation (asynchronous, the
// back stack keeps page instances, the back key), Pivot and WebBrowser. The host prints each
// navigation and the browser's addresses.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Navigation;
using Microsoft.Phone.Shell;
using PhoneStandIn;

namespace Microsoft.Phone.Controls
{
    public enum PageOrientation
    {
        None = 0,
        Portrait = 1,
        Landscape = 2,
        PortraitUp = 5,
        PortraitDown = 9,
        LandscapeLeft = 18,
        LandscapeRight = 34
    }

    public enum SupportedPageOrientation
    {
        Portrait = 1,
        Landscape = 2,
        PortraitOrLandscape = 3
    }

    public class OrientationChangedEventArgs : EventArgs
    {
        public OrientationChangedEventArgs(PageOrientation orientation)
        {
            Orientation = orientation;
        }

        public PageOrientation Orientation { get; private set; }
    }

    public class PhoneApplicationPage : Page
    {
        public SupportedPageOrientation SupportedOrientations { get; set; }

        public PageOrientation Orientation { get; set; }

        public IApplicationBar ApplicationBar { get; set; }

        public event EventHandler<CancelEventArgs> BackKeyPress;

        internal void RaiseBackKeyPress(CancelEventArgs e)
        {
            var handler = BackKeyPress;
            if (handler != null) handler(this, e);
        }
    }

    public class PhoneApplicationFrame : Frame
    {
        private readonly List<KeyValuePair<Uri, PhoneApplicationPage>> _backStack = new List<KeyValuePair<Uri, PhoneApplicationPage>>();
        private Uri _pendingUri;
        private bool _pendingBack;
        private bool _scheduled;

        public PhoneApplicationFrame()
        {
            Main = this;
        }

        /// <summary>The frame the app created: the one the host drives.</summary>
        internal static PhoneApplicationFrame Main { get; set; }

        public Uri CurrentSource { get; private set; }

        public bool CanGoBack
        {
            get { return _backStack.Count > 0; }
        }

        internal bool HasPendingNavigation
        {
            get { return _scheduled; }
        }

        public event NavigatedEventHandler Navigated;

        public event NavigationFailedEventHandler NavigationFailed;

        /// <summary>The stand-in phone is held in one landscape orientation, so this is never raised.</summary>
        public event EventHandler<OrientationChangedEventArgs> OrientationChanged;

        /// <summary>Happens on the next dispatcher turn; a second call before then replaces the first.</summary>
        public bool Navigate(Uri source)
        {
            _pendingUri = source;
            _pendingBack = false;
            Schedule();
            return true;
        }

        public void GoBack()
        {
            if (!CanGoBack) throw new InvalidOperationException("There is no page to go back to.");
            _pendingUri = null;
            _pendingBack = true;
            Schedule();
        }

        public JournalEntry RemoveBackEntry()
        {
            if (!CanGoBack) throw new InvalidOperationException("The back stack is empty.");
            var entry = _backStack[_backStack.Count - 1];
            _backStack.RemoveAt(_backStack.Count - 1);
            return new JournalEntry(entry.Key);
        }

        private void Schedule()
        {
            if (_scheduled) return;
            _scheduled = true;
            Dispatcher.BeginInvoke(NavigateNow);
        }

        private void NavigateNow()
        {
            _scheduled = false;
            bool back = _pendingBack;
            Uri uri = back ? _backStack[_backStack.Count - 1].Key : _pendingUri;
            _pendingBack = false;
            _pendingUri = null;
            if (uri == null) return;

            var mode = back ? NavigationMode.Back : NavigationMode.New;
            var oldPage = Content as PhoneApplicationPage;
            if (oldPage != null)
            {
                var navigating = new NavigatingCancelEventArgs(uri, mode);
                oldPage.RaiseNavigatingFrom(navigating);
                if (navigating.Cancel) return;
            }

            PhoneApplicationPage page;
            if (back)
            {
                page = _backStack[_backStack.Count - 1].Value;
                _backStack.RemoveAt(_backStack.Count - 1);
            }
            else
            {
                Type pageType = XamlLoader.FindComponentType(uri);
                if (pageType == null)
                {
                    var failed = new NavigationFailedEventArgs(uri, new InvalidOperationException("No page at " + uri));
                    StandInPhone.Print("navigation failed: " + uri.OriginalString);
                    if (NavigationFailed != null) NavigationFailed(this, failed);
                    return;
                }
                page = (PhoneApplicationPage)Activator.CreateInstance(pageType);
                page.NavigationContext = new NavigationContext { QueryString = ParseQuery(uri) };
            }

            var args = new NavigationEventArgs(page, uri) { NavigationMode = mode };
            if (oldPage != null)
            {
                oldPage.RaiseNavigatedFrom(args);
                if (!back) _backStack.Add(new KeyValuePair<Uri, PhoneApplicationPage>(CurrentSource, oldPage));
            }

            Content = page;
            CurrentSource = uri;
            page.NavigationService = new NavigationService(this);
            StandInPhone.Print("navigated to " + uri.OriginalString + " (" + page.GetType().Name + ")");
            page.RaiseNavigatedTo(args);
            page.RaiseLoaded();
            if (Navigated != null) Navigated(this, args);
        }

        private static Dictionary<string, string> ParseQuery(Uri uri)
        {
            var query = new Dictionary<string, string>();
            string text = uri.OriginalString;
            int start = text.IndexOf('?');
            if (start < 0) return query;
            foreach (string pair in text.Substring(start + 1).Split(new[] { '&' }, StringSplitOptions.RemoveEmptyEntries))
            {
                int equals = pair.IndexOf('=');
                string key = Uri.UnescapeDataString(equals < 0 ? pair : pair.Substring(0, equals));
                query[key] = equals < 0 ? string.Empty : Uri.UnescapeDataString(pair.Substring(equals + 1));
            }
            return query;
        }

        /// <summary>The hardware back key: the page's BackKeyPress first; unless it cancelled or
        /// asked for a navigation, the frame goes back, or the app closes on an empty back stack.</summary>
        internal void PressBack()
        {
            var page = Content as PhoneApplicationPage;
            var e = new CancelEventArgs();
            if (page != null) page.RaiseBackKeyPress(e);
            if (e.Cancel || _scheduled) return;
            if (CanGoBack) GoBack();
            else StandInPhone.Close();
        }

        /// <summary>The user left the app for a task and came back: the page is shown again.</summary>
        internal void LeaveAndReturn()
        {
            var page = Content as PhoneApplicationPage;
            var service = PhoneApplicationService.Current;
            if (page != null) page.RaiseNavigatingFrom(new NavigatingCancelEventArgs(null, NavigationMode.New));
            if (page != null) page.RaiseNavigatedFrom(new NavigationEventArgs(null, null) { NavigationMode = NavigationMode.New });
            if (service != null) service.RaiseDeactivated();
            if (service != null) service.RaiseActivated();
            if (page == null) return;
            page.RaiseNavigatedTo(new NavigationEventArgs(page, CurrentSource) { NavigationMode = NavigationMode.Back });
            page.RaiseLoaded();
        }
    }

    public class Pivot : ItemsControl
    {
        public object Title { get; set; }
    }

    public class PivotItem : ContentControl
    {
        public object Header { get; set; }
    }

    /// <summary>The host prints each address the browser is sent to; its browse command lets the
    /// browser arrive at an address, which raises Navigated.</summary>
    public class WebBrowser : Control
    {
        internal static WebBrowser LastShown;

        public bool IsScriptEnabled { get; set; }

        public event EventHandler<NavigationEventArgs> Navigated;

        /// <summary>
        /// Nothing is fetched and no event is raised here, unlike the real control, which loads the
        /// page and raises Navigated once it arrives; here Navigated comes only through Arrive.
        /// </summary>
        public void Navigate(Uri uri)
        {
            LastShown = this;
            StandInPhone.Print("browser: " + uri.OriginalString);
        }

        internal void Arrive(Uri uri)
        {
            if (Navigated != null) Navigated(this, new NavigationEventArgs(null, uri));
        }
    }
}
