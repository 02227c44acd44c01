// Stand-in for Silverlight's System.Windows.Application and the small types around it: the current
// application, its resources, root visual, lifetime objects (each IApplicationService is started at
// launch), host settings, UnhandledException and LoadComponent (the XAML loader).
using System;
using System.Collections;
using System.Collections.Generic;
using PhoneStandIn;

namespace System.Windows
{
    public class Application
    {
        public Application()
        {
            Current = this;
            Resources = new ResourceDictionary();
            ApplicationLifetimeObjects = new List<object>();
            Host = new SilverlightHost();
        }

        public static Application Current { get; private set; }

        public ResourceDictionary Resources { get; set; }

        public UIElement RootVisual { get; set; }

        public IList ApplicationLifetimeObjects { get; private set; }

        public SilverlightHost Host { get; private set; }

        public event EventHandler<ApplicationUnhandledExceptionEventArgs> UnhandledException;

        public static void LoadComponent(object component, Uri resourceLocator)
        {
            XamlLoader.Load(component, resourceLocator);
        }

        /// <summary>Starts each lifetime service, as the phone does when it launches the app.</summary>
        internal void StartServices()
        {
            foreach (object lifetimeObject in ApplicationLifetimeObjects)
            {
                var service = lifetimeObject as IApplicationService;
                if (service != null) service.StartService(new ApplicationServiceContext());
            }
        }

        /// <summary>True when a handler marked the exception handled.</summary>
        internal bool RaiseUnhandledException(Exception exception)
        {
            var handler = UnhandledException;
            if (handler == null) return false;
            var args = new ApplicationUnhandledExceptionEventArgs(exception);
            handler(this, args);
            return args.Handled;
        }
    }

    public class ApplicationUnhandledExceptionEventArgs : EventArgs
    {
        public ApplicationUnhandledExceptionEventArgs(Exception exception)
        {
            ExceptionObject = exception;
        }

        public Exception ExceptionObject { get; private set; }

        public bool Handled { get; set; }
    }

    public interface IApplicationService
    {
        void StartService(ApplicationServiceContext context);

        void StopService();
    }

    /// <summary>
    /// This stub's context carries nothing, unlike Silverlight's, which gives each service the
    /// application's ApplicationInitParams.
    /// </summary>
    public class ApplicationServiceContext
    {
    }

    public class SilverlightHost
    {
        public Settings Settings { get; } = new Settings();
    }

    public class Settings
    {
        /// <summary>
        /// This stub only stores the flag, whereas Silverlight draws the frame rate counters on
        /// screen when it is true.
        /// </summary>
        public bool EnableFrameRateCounter { get; set; }
    }

    /// <summary>A missing key reads as null, as the code expects.</summary>
    public class ResourceDictionary : IEnumerable
    {
        private readonly Dictionary<object, object> _items = new Dictionary<object, object>();

        public object this[object key]
        {
            get
            {
                object value;
                return _items.TryGetValue(key, out value) ? value : null;
            }
            set { _items[key] = value; }
        }

        public void Add(object key, object value)
        {
            _items.Add(key, value);
        }

        public bool Contains(object key)
        {
            return _items.ContainsKey(key);
        }

        public IEnumerator GetEnumerator()
        {
            return _items.GetEnumerator();
        }
    }

    public enum MessageBoxButton
    {
        OK,
        OKCancel
    }

    public enum MessageBoxResult
    {
        None,
        OK,
        Cancel,
        Yes,
        No
    }

    /// <summary>The host prints the message box; the answer is OK unless the user said cancel beforehand.</summary>
    public static class MessageBox
    {
        public static MessageBoxResult Show(string messageBoxText)
        {
            return Show(messageBoxText, string.Empty, MessageBoxButton.OK);
        }

        public static MessageBoxResult Show(string messageBoxText, string caption, MessageBoxButton button)
        {
            StandInPhone.Print("message box: " + messageBoxText + (string.IsNullOrEmpty(caption) ? string.Empty : " [" + caption + "]"));
            bool cancel = button == MessageBoxButton.OKCancel && StandInPhone.CancelNextMessageBox;
            StandInPhone.CancelNextMessageBox = false;
            return cancel ? MessageBoxResult.Cancel : MessageBoxResult.OK;
        }
    }
}
