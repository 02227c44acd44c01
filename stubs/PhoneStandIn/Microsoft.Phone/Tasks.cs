// Stand-in for Microsoft.Phone.Tasks and Microsoft.Phone.Marketplace: a task is printed by the host
// with its fields, then the user comes back to the app (Deactivated, Activated, the page shown again).
// The licence answers "trial" (unpaid); only a test's own call may switch it.
using System;
using System.Linq;
using System.Windows;
using Microsoft.Phone.Controls;
using PhoneStandIn;

namespace Microsoft.Phone.Tasks
{
    public enum MarketplaceContentType
    {
        Applications = 1,
        Music = 2
    }

    public abstract class PhoneTask
    {
        public void Show()
        {
            var fields = GetType().GetProperties()
                .Select(property => property.Name + "=" + property.GetValue(this));
            StandInPhone.Print("task: " + GetType().Name + " " + string.Join(", ", fields));
            var frame = PhoneApplicationFrame.Main;
            if (frame != null) frame.Dispatcher.BeginInvoke(frame.LeaveAndReturn);
        }
    }

    public class MarketplaceDetailTask : PhoneTask
    {
        public string ContentIdentifier { get; set; }
        public MarketplaceContentType ContentType { get; set; }
    }

    public class MarketplaceReviewTask : PhoneTask
    {
    }

    public class MarketplaceSearchTask : PhoneTask
    {
        public MarketplaceContentType ContentType { get; set; }
        public string SearchTerms { get; set; }
    }

    public class EmailComposeTask : PhoneTask
    {
        public string To { get; set; }
        public string Subject { get; set; }
        public string Body { get; set; }
    }
}

namespace Microsoft.Phone.Marketplace
{
    public sealed class LicenseInformation
    {
        /// <summary>Unpaid unless a test's own call says otherwise.</summary>
        internal static bool Trial = true;

        public bool IsTrial()
        {
            return Trial;
        }
    }
}
