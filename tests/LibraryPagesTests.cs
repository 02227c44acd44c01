/*
 * Exercises the shared commons pages and helpers inside a launched PhoneSession. Pages are opened
 * by navigating the host frame to their component path; the test then checks the rendered screen
 * and the printed log of launched tasks, browser addresses and posts. Several tests change static
 * settings (news list, advertising flag, Facebook client and app id, current culture) and put them
 * back, because these persist across tests. The connection test runs queued callbacks by hand
 * while it polls.
 */
using System;
using System.Globalization;
using System.IO.IsolatedStorage;
using System.Linq;
using System.Net.NetworkInformation;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Imaging;
using Cylaza.Phone.Commons;
using Microsoft.Phone.Shell;
using PhoneStandIn;
using Xunit;

namespace Tests
{
    /// <summary>The commons' pages and helpers, with the test playing the calling app's part.</summary>
    public class LibraryPagesTests
    {
        private static void Open(PhoneSession phone, string page)
        {
            // Pages live in the commons assembly, so the relative URI names that component. The
            // "screen" command then renders the page, so phone.Screen reflects it.
            phone.Host.Frame.Navigate(new Uri("/Cylaza.Phone.Commons;component/" + page, UriKind.Relative));
            phone.Run("screen");
        }

        [Fact]
        public void NewsPageListsTheAppsOnceOpensTheirPagesAndBackClosesTheApp()
        {
            // The news list is static; clearing it makes this launch build a fresh one.
            NewsItemsList.CurrentList = null;
            using (var phone = PhoneSession.Launch())
            {
                Open(phone, "NewsPage.xaml");
                Assert.StartsWith("page NewsPage", phone.Screen);
                Assert.Contains("TextBlock \"Rooster Shooter\"", phone.Screen);
                Assert.Contains("Image \"Images/Wanted99x99.png\"", phone.Screen);
                Assert.Single(phone.Screen.Split('\n'), line => line.Contains("AdControl"));
                var list = NewsItemsList.CurrentList;

                // Tapping an app entry opens its marketplace detail task as an application.
                phone.Run("tap Makeup Mirror");
                Assert.Contains("task: MarketplaceDetailTask ContentIdentifier=75113357-fb6b-4b3c-8aec-00faf38a1aca, ContentType=Applications", phone.Printed);
                // Afterwards the same list object is still in use, with three entries and one ad
                // line, so nothing has been added twice.
                Assert.Same(list, NewsItemsList.CurrentList);
                Assert.Equal(3, NewsItemsList.CurrentList.Count);
                Assert.Single(phone.Screen.Split('\n'), line => line.Contains("AdControl"));

                phone.Run("tap BtnReview");
                Assert.Contains("task: MarketplaceReviewTask", phone.Printed);
                // Back from the news page closes the app.
                phone.Run("back");
                Assert.True(phone.Host.IsClosed);
            }
        }

        [Fact]
        public void NewsPageShowsNoAdWhenAdvertisingIsOff()
        {
            // The flag is static and would leak into later tests, hence the reset in finally.
            CommonsSettings.ShowAdvertising = false;
            try
            {
                using (var phone = PhoneSession.Launch())
                {
                    Open(phone, "NewsPage.xaml");
                    Assert.DoesNotContain("AdControl", phone.Screen);
                }
            }
            finally
            {
                CommonsSettings.ShowAdvertising = true;
            }
        }

        [Fact]
        public void FacebookLoginOpensTheLoginAddressAndTakesTheTokenFromTheRedirect()
        {
            // The app id and permissions feed the login address. Clearing FbClient through
            // reflection drops any client left by another test.
            FBClientInitializer.AppId = "4711";
            FBClientInitializer.RequestedPermissions = new[] { "email", "publish_stream" };
            typeof(FBClientInitializer).GetProperty("FbClient").SetValue(null, null);
            using (var phone = PhoneSession.Launch())
            {
                Open(phone, "FaceBookLogin.xaml");
                // The printed address carries the app id, the encoded success redirect, a token
                // response type, touch display, and the permissions joined by an encoded comma.
                Assert.Contains("browser: https://www.facebook.com/dialog/oauth?client_id=4711&redirect_uri=http%3A%2F%2Fwww.facebook.com%2Fconnect%2Flogin_success.html&response_type=token&display=touch&scope=email%2Cpublish_stream", phone.Printed);

                // A page that is not the success redirect leaves the login page open.
                phone.Run("browse https://www.facebook.com/login.php?next=1");
                Assert.StartsWith("page FaceBookLogin", phone.Screen);
                // A success redirect with an error in its query returns to the main page without
                // initializing the client.
                phone.Run("browse http://www.facebook.com/connect/login_success.html?error_reason=user_denied&error=access_denied");
                Assert.StartsWith("page MainPage", phone.Screen);
                Assert.False(FBClientInitializer.IsInitialized);

                Open(phone, "FaceBookLogin.xaml");
                // A token in the redirect's fragment initializes the client with that token.
                phone.Run("browse http://www.facebook.com/connect/login_success.html#access_token=AAAB123&expires_in=0");
                Assert.StartsWith("page MainPage", phone.Screen);
                Assert.True(FBClientInitializer.IsInitialized);
                Assert.Equal("AAAB123", FBClientInitializer.AuthenticationToken);

                // Posting an image sends it as a JPEG to the photos path with the stored token.
                // Only the start and end of the line are checked, because the test does not fix
                // the byte count in between.
                FBClientInitializer.SaveImageToFbAppLibrary(new WriteableBitmap(8, 6));
                string post = phone.Printed.Split('\n').Single(line => line.StartsWith("facebook post"));
                Assert.StartsWith("facebook post: /me/photos source=image/jpeg image.jpg (", post);
                Assert.EndsWith("bytes) token=AAAB123", post.TrimEnd());

                // The logout query opens the logout address with the same app id.
                Open(phone, "FaceBookLogin.xaml?logout=1");
                Assert.Contains("browser: https://www.facebook.com/logout.php?client_id=4711&redirect_uri=", phone.Printed);
            }
        }

        [Fact]
        public void FacebookNeedsItsAppIdAndALoginBeforeAPost()
        {
            typeof(FBClientInitializer).GetProperty("FbClient").SetValue(null, null);
            // Without a client, a post throws NotImplementedException.
            Assert.Throws<NotImplementedException>(() => FBClientInitializer.SaveImageToFbAppLibrary(new WriteableBitmap(2, 2)));

            // A blank app id sends the login page to the exception-mail page with the "Need FB
            // AppId" message.
            FBClientInitializer.AppId = " ";
            using (var phone = PhoneSession.Launch())
            {
                Open(phone, "FaceBookLogin.xaml");
                Assert.StartsWith("page SendExeptionMailHelper", phone.Screen);
                Assert.Contains("\"Need FB AppId\"", phone.Screen);
            }
        }

        [Fact]
        public void ConnectionCheckerShowsTheWarningCanvasOnlyWhileTheNetworkIsDown()
        {
            using (var phone = PhoneSession.Launch())
            {
                bool networkUp = NetworkInterface.GetIsNetworkAvailable();
                // Each canvas starts in the opposite state to the one expected, so the checks pass
                // only if the checker set them.
                var warning = new Canvas { Visibility = networkUp ? Visibility.Visible : Visibility.Collapsed };
                var content = new Canvas { Visibility = networkUp ? Visibility.Collapsed : Visibility.Visible };
                // The warning canvas is bound to show while the network is down. The content
                // canvas, bound with false, works the other way round.
                new ConnectionChecker().BindCanvas(warning, 0);
                new ConnectionChecker().BindCanvas(content, 0, false);

                // While the network is down, polls for up to 2 seconds (100 rounds of 20 ms),
                // running queued callbacks each round until the warning shows.
                for (int i = 0; i < 100 && !networkUp && warning.Visibility != Visibility.Visible; i++)
                {
                    Thread.Sleep(20);
                    StandInPhone.RunPending();
                }
                Assert.Equal(networkUp ? Visibility.Collapsed : Visibility.Visible, warning.Visibility);
                Assert.Equal(networkUp ? Visibility.Visible : Visibility.Collapsed, content.Visibility);
            }
        }

        [Fact]
        public void PhoneHelpersSetBarTextsCheckTheAdCultureKeepSettingsAndExit()
        {
            var bar = new ApplicationBar();
            bar.Buttons.Add(new ApplicationBarIconButton());
            bar.MenuItems.Add(new ApplicationBarMenuItem());
            PhoneAppHelper.SetAppBarBtnText(bar, 0, "play");
            PhoneAppHelper.SetAppBarMenuText(bar, 0, "about");
            Assert.Equal("play", ((ApplicationBarIconButton)bar.Buttons[0]).Text);
            Assert.Equal("about", ((ApplicationBarMenuItem)bar.MenuItems[0]).Text);
            // Index 1 is past the single button and menu item, so both setters throw
            // ArgumentOutOfRangeException; a null bar throws ArgumentNullException.
            Assert.Throws<ArgumentOutOfRangeException>(() => PhoneAppHelper.SetAppBarBtnText(bar, 1, "x"));
            Assert.Throws<ArgumentOutOfRangeException>(() => PhoneAppHelper.SetAppBarMenuText(bar, 1, "x"));
            Assert.Throws<ArgumentNullException>(() => PhoneAppHelper.SetAppBarBtnText(null, 0, "x"));

            var culture = CultureInfo.CurrentCulture;
            try
            {
                // A Swiss French culture counts as an ad country and an Australian English one
                // does not. The culture is restored in finally.
                CultureInfo.CurrentCulture = new CultureInfo("fr-CH");
                Assert.True(PhoneAppHelper.CheckCultureForAdEnabledCountry());
                CultureInfo.CurrentCulture = new CultureInfo("en-AU");
                Assert.False(PhoneAppHelper.CheckCultureForAdEnabledCountry());
            }
            finally
            {
                CultureInfo.CurrentCulture = culture;
            }

            using (var phone = PhoneSession.Launch())
            {
                PhoneAppHelper.SaveToIsoStore("Lives", 3);
                // Unloading the cached settings makes the read below come from storage, not
                // memory.
                IsolatedStorageSettings.Unload();
                Assert.Equal(3, PhoneAppHelper.GetFromIsoStore<int>("Lives"));
                // A missing key returns the given default, and a stored int read as a string
                // throws InvalidCastException.
                Assert.Equal("none", PhoneAppHelper.GetFromIsoStore<string>("Missing", "none"));
                Assert.Throws<InvalidCastException>(() => PhoneAppHelper.GetFromIsoStore<string>("Lives"));

                // ExitApp closes the host, which IsClosed then reports.
                PhoneAppHelper.ExitApp();
                Assert.True(phone.Host.IsClosed);
            }
        }
    }
}
