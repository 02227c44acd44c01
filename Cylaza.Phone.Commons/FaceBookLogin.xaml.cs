using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Navigation;
using Microsoft.Phone.Controls;
using Microsoft.Phone.Shell;
using Facebook;

namespace Cylaza.Phone.Commons
{
    public partial class FaceBookLogin : PhoneApplicationPage
    {
        public FaceBookLogin()
        {
            InitializeComponent();
            // The Facebook login pages need script enabled in the browser control.
            BrowserControl.IsScriptEnabled = true;

            BrowserControl.Navigated += BrowserControl_Navigated;

            Loaded += new RoutedEventHandler(FaceBookLogin_Loaded);
        }

        void FaceBookLogin_Loaded(object sender, RoutedEventArgs e)
        {
            // The AppId must be set before this page is shown, or loading it throws.
            if (string.IsNullOrWhiteSpace(FBClientInitializer.AppId)) throw new NotImplementedException("Need FB AppId");

            Uri loginUri;

            // Navigating here with a "logout" query key signs the user out and drops the stored
            // client; any other navigation signs them in.
            if (NavigationContext.QueryString.ContainsKey("logout")) { FBClientInitializer.FbClient = null; loginUri = GetFbLogoutUri(); }
            else { loginUri = GetFbLoginUri(); }

            BrowserControl.Navigate(loginUri);
        }

        /// <summary>
        /// Handles the URI the browser navigates to.
        /// Called when browser navigates to URLs.
        /// </summary>
        private void BrowserControl_Navigated(object sender, NavigationEventArgs e)
        {
            // This client is used only to parse the callback address, so it needs no token.
            FacebookClient loginClient = new FacebookClient();
            FacebookOAuthResult loginResult;

            // Pages that are not the OAuth callback fail to parse and are ignored, so the user can
            // keep moving through the login pages.
            if (loginClient.TryParseOAuthCallbackUrl(e.Uri, out loginResult))
            {
                // Only a successful callback carries a token; it replaces any earlier client, and
                // IsInitialized becomes true from here on. A denied login keeps the client as it was.
                if (loginResult.IsSuccess) FBClientInitializer.FbClient = new FacebookClient(loginResult.AccessToken);

                // Returning to the calling page ends the login flow there, whether it succeeded or not.
                if (NavigationService.CanGoBack) NavigationService.GoBack();
                // Handle the result here.
                return;
            }
        }

        private void AddPermissionParameter(Dictionary<string, object> parameters)
        {
             // The scope is added only when at least one permission is requested.
             if (FBClientInitializer.RequestedPermissions != null &&
                FBClientInitializer.RequestedPermissions.Length > 0)
            {
                var builder = new StringBuilder();
                foreach (string p in FBClientInitializer.RequestedPermissions)
                {
                    // For example, { "email", "publish_stream" } becomes "email,publish_stream,",
                    // and the trailing comma is then removed.
                    builder.Append(p);
                    builder.Append(',');
                }
                // remove last comma
                builder.Remove(builder.Length - 1, 1);

                parameters.Add("scope", builder.ToString());
            }
        }

        #region Fb Url Methods

        /// <summary>
        /// Returns the URI we need to send the user to So they can login :D
        /// </summary>
        private Uri GetFbLoginUri()
        {
            var oauth = new FacebookClient();
            var parameters = new Dictionary<string, object>();
            // this is a special URI you use to get the access token for desktop apps
            parameters.Add("client_id", FBClientInitializer.AppId);
            // This redirect target must match the one TryParseOAuthCallbackUrl expects, because
            // the token is read from that callback address.
            parameters.Add("redirect_uri", "http://www.facebook.com/connect/login_success.html");
            // "token" asks for the access token in the redirect address, which
            // BrowserControl_Navigated reads.
            parameters.Add("response_type", "token");
            parameters.Add("display", "touch");

            AddPermissionParameter(parameters);

            return oauth.GetLoginUrl(parameters);
        }

        /// <summary>
        /// Returns the URL for logout Facebook.
        /// Needed parameters aren't as documented.
        /// See: http://bit.ly/fbLogout
        /// </summary>
        private Uri GetFbLogoutUri()
        {
            var oauth = new FacebookClient();
            Dictionary<string, object> parameters = new Dictionary<string, object>();

            // this is a special URI you use to get the access token for desktop apps
            parameters.Add("client_id", FBClientInitializer.AppId);
            // These are the same values the login page uses.
            parameters.Add("redirect_uri", "http://www.facebook.com/connect/login_success.html");
            parameters.Add("response_type", "token");
            parameters.Add("display", "touch");

            return oauth.GetLogoutUrl(parameters);
        }

        #endregion
    }
}
