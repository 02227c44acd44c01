// Stand-in for Silverlight's System.Windows.Navigation: the page's view of the frame
// (NavigationService), the query string (NavigationContext) and the navigation event arguments.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using Microsoft.Phone.Controls;

namespace System.Windows.Navigation
{
    public enum NavigationMode
    {
        New,
        Back,
        Forward,
        Refresh,
        Reset
    }

    public class NavigationEventArgs : EventArgs
    {
        public NavigationEventArgs(object content, Uri uri)
        {
            Content = content;
            Uri = uri;
        }

        public object Content { get; private set; }

        public Uri Uri { get; private set; }

        public NavigationMode NavigationMode { get; internal set; }
    }

    public class NavigatingCancelEventArgs : CancelEventArgs
    {
        public NavigatingCancelEventArgs(Uri uri, NavigationMode mode)
        {
            Uri = uri;
            NavigationMode = mode;
        }

        public Uri Uri { get; private set; }

        public NavigationMode NavigationMode { get; private set; }
    }

    public class NavigationFailedEventArgs : EventArgs
    {
        public NavigationFailedEventArgs(Uri uri, Exception exception)
        {
            Uri = uri;
            Exception = exception;
        }

        public Uri Uri { get; private set; }

        public Exception Exception { get; private set; }

        public bool Handled { get; set; }
    }

    public delegate void NavigatedEventHandler(object sender, NavigationEventArgs e);

    public delegate void NavigationFailedEventHandler(object sender, NavigationFailedEventArgs e);

    public class JournalEntry
    {
        internal JournalEntry(Uri source)
        {
            Source = source;
        }

        public Uri Source { get; private set; }
    }

    public sealed class NavigationContext
    {
        public IDictionary<string, string> QueryString { get; internal set; } = new Dictionary<string, string>();
    }

    /// <summary>The page's handle on the frame that shows it.</summary>
    public sealed class NavigationService
    {
        private readonly PhoneApplicationFrame _frame;

        /// <summary>
        /// Every member here hands the call straight to this frame; Silverlight's NavigationService
        /// also offers members this stub lacks, such as GoForward, CanGoForward and the Navigated
        /// and Navigating events.
        /// </summary>
        internal NavigationService(PhoneApplicationFrame frame)
        {
            _frame = frame;
        }

        public bool CanGoBack
        {
            get { return _frame.CanGoBack; }
        }

        public bool Navigate(Uri source)
        {
            return _frame.Navigate(source);
        }

        public void GoBack()
        {
            _frame.GoBack();
        }

        /// <summary>The most recent entry, if there is one (the frame's own call throws on an empty stack).</summary>
        public JournalEntry RemoveBackEntry()
        {
            return _frame.CanGoBack ? _frame.RemoveBackEntry() : null;
        }
    }
}
