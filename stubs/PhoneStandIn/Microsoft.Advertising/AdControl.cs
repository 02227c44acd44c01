// Stand-in for the Microsoft Advertising SDK (an ad service: only a plain control): AdControl keeps
// its ids and visibility; Refresh shows nothing.
using System;
using System.Windows.Controls;

namespace Microsoft.Advertising
{
    public class AdErrorEventArgs : EventArgs
    {
        public Exception Error { get; set; }
    }
}

namespace Microsoft.Advertising.Mobile.UI
{
    public class AdControl : Control
    {
        public AdControl()
        {
        }

        public AdControl(string applicationId, string adUnitId, bool isAutoRefreshEnabled)
        {
            ApplicationId = applicationId;
            AdUnitId = adUnitId;
            IsAutoRefreshEnabled = isAutoRefreshEnabled;
        }

        public string ApplicationId { get; set; }
        public string AdUnitId { get; set; }
        public bool IsAutoRefreshEnabled { get; set; }

        public void Refresh()
        {
        }
    }
}
