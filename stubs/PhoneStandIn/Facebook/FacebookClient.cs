// Small working replacement of the outside Facebook C# SDK, written from its callers here. The
// Facebook server is a sign-in service and is not rebuilt: login and logout addresses are built from
// the given parameters, the access token is read from the redirect address, and a post is handed to
// the host, which prints it.
using System;
using System.Collections.Generic;
using System.Linq;
using PhoneStandIn;

namespace Facebook
{
    public class FacebookOAuthResult
    {
        public string AccessToken { get; internal set; }

        public bool IsSuccess
        {
            get { return !string.IsNullOrEmpty(AccessToken); }
        }
    }

    public class FacebookMediaObject
    {
        private byte[] _value;

        public string ContentType { get; set; }

        public string FileName { get; set; }

        public FacebookMediaObject SetValue(byte[] value)
        {
            _value = value;
            return this;
        }

        public byte[] GetValue()
        {
            return _value;
        }

        public override string ToString()
        {
            return string.Format("{0} {1} ({2} bytes)", ContentType, FileName, _value == null ? 0 : _value.Length);
        }
    }

    public class FacebookClient
    {
        private const string LoginAddress = "https://www.facebook.com/dialog/oauth";
        private const string LogoutAddress = "https://www.facebook.com/logout.php";

        public FacebookClient()
        {
        }

        public FacebookClient(string accessToken)
        {
            AccessToken = accessToken;
        }

        public string AccessToken { get; set; }

        public Uri GetLoginUrl(IDictionary<string, object> parameters)
        {
            return new Uri(LoginAddress + "?" + Query(parameters));
        }

        public Uri GetLogoutUrl(IDictionary<string, object> parameters)
        {
            return new Uri(LogoutAddress + "?" + Query(parameters));
        }

        /// <summary>
        /// True when the address carries an access_token (a success) or an error (a denied login,
        /// no token) in its fragment or query.
        /// </summary>
        public bool TryParseOAuthCallbackUrl(Uri url, out FacebookOAuthResult facebookOAuthResult)
        {
            facebookOAuthResult = null;
            if (url == null || !url.IsAbsoluteUri) return false;
            foreach (string part in new[] { url.Fragment, url.Query })
            {
                foreach (string pair in part.TrimStart('#', '?').Split('&'))
                {
                    int equals = pair.IndexOf('=');
                    string key = equals > 0 ? pair.Substring(0, equals) : null;
                    if ((key == "access_token" || key == "error") && equals < pair.Length - 1)
                    {
                        facebookOAuthResult = new FacebookOAuthResult();
                        if (key == "access_token") facebookOAuthResult.AccessToken = Uri.UnescapeDataString(pair.Substring(equals + 1));
                        return true;
                    }
                }
            }
            return false;
        }

        public void PostAsync(string path, IDictionary<string, object> parameters)
        {
            StandInPhone.Print("facebook post: " + path + " " + string.Join(", ", parameters.Select(pair => pair.Key + "=" + pair.Value))
                + " token=" + AccessToken);
        }

        private static string Query(IDictionary<string, object> parameters)
        {
            return string.Join("&", parameters.Select(pair =>
                Uri.EscapeDataString(pair.Key) + "=" + Uri.EscapeDataString(Convert.ToString(pair.Value))));
        }
    }
}
