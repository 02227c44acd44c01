// Stand-in for Microsoft.Phone.Shell: PhoneApplicationService (a lifetime object: Launching when the
// App is built, Closing when the app closes, Activated/Deactivated around a task) and the application
// bar types the helpers set texts on.
using System;
using System.Collections;
using System.IO.IsolatedStorage;
using System.Windows;
using PhoneStandIn;

namespace Microsoft.Phone.Shell
{
    public enum IdleDetectionMode
    {
        Enabled,
        Disabled
    }

    public class LaunchingEventArgs : EventArgs
    {
    }

    public class ClosingEventArgs : EventArgs
    {
    }

    public class ActivatedEventArgs : EventArgs
    {
        public bool IsApplicationInstancePreserved { get; internal set; }
    }

    public class DeactivatedEventArgs : EventArgs
    {
    }

    public class PhoneApplicationService : IApplicationService
    {
        public static PhoneApplicationService Current { get; private set; }

        public IdleDetectionMode UserIdleDetectionMode { get; set; }

        public event EventHandler<LaunchingEventArgs> Launching;
        public event EventHandler<ClosingEventArgs> Closing;
        public event EventHandler<ActivatedEventArgs> Activated;
        public event EventHandler<DeactivatedEventArgs> Deactivated;

        public void StartService(ApplicationServiceContext context)
        {
            Current = this;
            StandInPhone.Closed += (sender, e) => RaiseClosing();
        }

        public void StopService()
        {
        }

        internal void RaiseLaunching()
        {
            if (Launching != null) Launching(this, new LaunchingEventArgs());
        }

        internal void RaiseActivated()
        {
            // IsApplicationInstancePreserved is always true here, so the app never comes back as
            // after tombstoning; on a real phone it is false when the process was ended while the
            // app was away.
            if (Activated != null) Activated(this, new ActivatedEventArgs { IsApplicationInstancePreserved = true });
        }

        internal void RaiseDeactivated()
        {
            if (Deactivated != null) Deactivated(this, new DeactivatedEventArgs());
            IsolatedStorageSettings.ApplicationSettings.Save();
        }

        private void RaiseClosing()
        {
            if (Closing != null) Closing(this, new ClosingEventArgs());
            IsolatedStorageSettings.ApplicationSettings.Save();
        }
    }

    public interface IApplicationBar
    {
        IList Buttons { get; }

        IList MenuItems { get; }
    }

    public class ApplicationBar : IApplicationBar
    {
        public IList Buttons { get; } = new ArrayList();

        public IList MenuItems { get; } = new ArrayList();
    }

    public class ApplicationBarIconButton
    {
        public Uri IconUri { get; set; }

        public string Text { get; set; }
    }

    public class ApplicationBarMenuItem
    {
        public string Text { get; set; }
    }
}
