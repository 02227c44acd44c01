using System;
using System.Diagnostics;
using System.Globalization;
using System.IO.IsolatedStorage;
using System.Resources;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Navigation;
using Microsoft.Phone.Controls;
using Microsoft.Phone.Marketplace;
using Microsoft.Phone.Shell;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Media;
using Cylaza.Phone.GameEngine;
using Cylaza.Phone.Commons;
using System.Diagnostics.CodeAnalysis;


namespace cylaza.Phone.RoosterShooter
{
    public partial class App : Application
    {
        #region variable & properties

        private const string FULL_VERSION_CHEATNAME_STORAGE = "FullVersionCheat";
        public const string GameName = "Rooster Shooter";
        public const string TimeMode = "Time";
        public const string EndlessMode = "Endless";
        public const string ReloadMode = "Reload";

        /// <summary>
        /// Parsed with the invariant culture and a fixed format, so the phone's regional date
        /// settings cannot change the result. The year is always the current year.
        /// </summary>
        public DateTime EventHalloweenTargetStartDate
        {
            get
            {
                DateTime d;
                DateTime.TryParseExact(string.Format("17.10.{0}", DateTime.Now.Year), "dd.MM.yyyy",
                    CultureInfo.InvariantCulture, DateTimeStyles.None, out d);
                return d;
            }
        }


        public DateTime EventHalloweenTargetEndDate
        {
            get
            {
                DateTime d;
                DateTime.TryParseExact(string.Format("11.11.{0}", DateTime.Now.Year), "dd.MM.yyyy",
                    CultureInfo.InvariantCulture, DateTimeStyles.None, out d);
                return d;
            }
        }


        /// <summary>
        /// True from 17 October 00:00 up to 11 November 00:00 of the current year. For example, 20
        /// October gives true, but 11 November at 09:00 is later than the end value and gives
        /// false.
        /// </summary>
        public bool IsHalloweenTime
        {
            get
            {
                DateTime testdate = DateTime.Now;
                DateTime terminBis = EventHalloweenTargetEndDate;
                DateTime terminVon = EventHalloweenTargetStartDate;

                // This branch runs only for a window that crosses New Year, where the end date is
                // earlier than the start date. With the current dates it never runs. For such a
                // window, the start moves back a year, and so does today's date when it falls in
                // or after the start month.
                if (terminBis < terminVon)
                {
                    if (testdate.Month >= terminVon.Month)
                        testdate = testdate.AddYears(-1);
                    terminVon = terminVon.AddYears(-1);
                }

                return testdate >= terminVon && testdate <= terminBis;
            }
        }

        /// <summary>
        /// Provides easy access to the root frame of the Phone Application.
        /// </summary>
        /// <returns>The root frame of the Phone Application.</returns>
        public PhoneApplicationFrame RootFrame { get; private set; }

        /// <summary>
        /// Provides easy access to the current game.
        /// </summary>
        public static Game Game { get; private set; }

        public static string GameModeName
        {
            get
            {
                // Reads the static Game, so this must not be called before the App constructor has
                // created it.
                return Enum.GetName(typeof(GameMode), Game.Mode);
            }
        }

        /// <summary>
        /// Provides access to the default ContentManager.
        /// </summary>
        public ContentManager Content { get; private set; }

        /// <summary>
        /// Provides a FrameworkDispatcher Timer used to trigger
        /// events used by the Microphone, FrameworkDispatcher,
        /// GamerServicesDispatcher, and Guide classes.
        /// </summary>
        public Microsoft.Xna.Framework.GameTimer FrameworkDispatcherTimer { get; private set; }

        /// <summary>
        /// Provides a shared GraphicsDevice.
        /// </summary>
        public AppServiceProvider Services { get; private set; }

        /// <summary>
        /// Used in order that CheckBackgroundMusic only acts once
        /// after the application has been started.
        /// </summary>
        private bool _checkBackgroundMusic = true;

        #endregion
        public bool FullVersionCheat { get; set; }
        public bool IsTrialTest { get { return _isTrial; } }

        /// <summary>
        /// The exception handler is attached first so that failures during XAML and frame
        /// initialization are also caught.
        /// </summary>
        public App()
        {
            // Global exception handling.
            UnhandledException += Application_UnhandledException;

            // Standard XAML initialization
            InitializeComponent();

            // Phone-specific initialization
            InitializePhoneApplication();

            // These settings apply only when a debugger is attached. Idle detection is disabled so
            // the screen does not lock during a debug session.
            if (Debugger.IsAttached)
            {
                // Hide the frame rate counters.
                Application.Current.Host.Settings.EnableFrameRateCounter = false;

                PhoneApplicationService.Current.UserIdleDetectionMode = IdleDetectionMode.Disabled;
            }

            // Game is static and created once per App instance, and levels reach it through
            // App.Game.
            Game = new Game();
        }

        #region variabled and properties
        private static bool _isTrial;
        static LicenseInformation _licenseInfo = new LicenseInformation();
        #endregion

        private void IsTrailVersion()
        {
            _isTrial = _licenseInfo.IsTrial();
        }


        /// <summary>
        /// This method is listening to the application-lifetime Event Application_Launching.
        /// The event fires when the application is started fresh.
        /// </summary>
        private void Application_Launching(object sender, LaunchingEventArgs e)
        {
            // The trial state is read at launch and again on every activation, so a purchase made
            // while the app was away is picked up.
            IsTrailVersion();
           
            // read the stored cheat mode flag from the isolated storage,
            // create it on the first start up
            IsolatedStorageSettings appSettings = IsolatedStorageSettings.ApplicationSettings;
            // The first start writes false, so later starts can cast the stored value to bool
            // without checking for its absence.
            if (!appSettings.Contains(FULL_VERSION_CHEATNAME_STORAGE))
            {
                FullVersionCheat = false;
                appSettings.Add(FULL_VERSION_CHEATNAME_STORAGE, FullVersionCheat);
            }
            else // logged on cheat mode?
            {
                FullVersionCheat = (bool)appSettings[FULL_VERSION_CHEATNAME_STORAGE];
            }
        }

        private void Application_Activated(object sender, ActivatedEventArgs e)
        {
            // check the trial state again on every activation
            IsTrailVersion();
        }

        private void Application_Deactivated(object sender, DeactivatedEventArgs e)
        {
        }

        private void Application_Closing(object sender, ClosingEventArgs e)
        {
        }
        // Code to execute if a navigation fails
        private void RootFrame_NavigationFailed(object sender, NavigationFailedEventArgs e)
        {
            if (Debugger.IsAttached)
            {
                // A navigation has failed; break into the debugger
                Debugger.Break();
            }
        }

        // Code to execute on Unhandled Exceptions
        private void Application_UnhandledException(object sender, ApplicationUnhandledExceptionEventArgs e)
        {
            // The exception object is handed over through a static field before navigating,
            // because the mail page reads it from there.
            SendExeptionMailHelper.ExeptionObject = e.ExceptionObject;
            RootFrame.Navigate(new Uri("/Cylaza.Phone.Commons;component/ExeptionMailHelper.xaml", UriKind.RelativeOrAbsolute));
            // Prevent default unhandled exception processing
            e.Handled = true;

            if (Debugger.IsAttached)
            {
                // An unhandled exception has occurred; break into the debugger
                Debugger.Break();
            }
        }

        #region Phone application initialization
        // Avoid double-initialization
        private bool phoneApplicationInitialized = false;

        [SuppressMessage("Microsoft.Usage", "CA1801:ReviewUnusedParameters", MessageId = "sender")]
        private void InitializePhoneApplication()
        {
            if (phoneApplicationInitialized)
                return;

            // Create the frame but don't set it as RootVisual yet; this allows the splash
            // screen to remain active until the application is ready to render.
            RootFrame = new PhoneApplicationFrame();
            // RootVisual is set only after the first navigation completes, so the splash screen
            // stays up until then.
            RootFrame.Navigated += CompleteInitializePhoneApplication;

            // Handle navigation failures
            RootFrame.NavigationFailed += RootFrame_NavigationFailed;

            phoneApplicationInitialized = true;
        }

        // Do not add any additional code to this method
        [SuppressMessage("Microsoft.Usage", "CA1801:ReviewUnusedParameters", MessageId = "sender")]
        private void CompleteInitializePhoneApplication(object sender, NavigationEventArgs e)
        {
            // Set the root visual to allow the application to render
            if (RootVisual != RootFrame)
                RootVisual = RootFrame;

            // Remove this handler since it is no longer needed
            RootFrame.Navigated -= CompleteInitializePhoneApplication;
        }
        #endregion

        #region XnaApplication initialiazation
        /// <summary>
        /// Only application lifetime objects that implement IGraphicsDeviceService are registered.
        /// A second such object would make AddService throw on the duplicate type.
        /// </summary>
        private void InitializeXnaApplication()
        {
            Services = new AppServiceProvider();

            // add services from the application to its serviceprovider
            foreach (object obj in base.ApplicationLifetimeObjects)
            {
                if (obj is IGraphicsDeviceService)
                {
                    Services.AddService(typeof(IGraphicsDeviceService), obj);
                }
            }

            Content = new ContentManager(Services, "Content");

            FrameworkDispatcherTimer = new Microsoft.Xna.Framework.GameTimer();
            FrameworkDispatcherTimer.FrameAction += FrameworkDispatcherFrameAction;
            // XNA services such as MediaPlayer need FrameworkDispatcher.Update to be called every
            // frame, which this timer provides.
            FrameworkDispatcherTimer.Start();
        }

        void FrameworkDispatcherFrameAction(object sender, EventArgs e)
        {
            Microsoft.Xna.Framework.FrameworkDispatcher.Update();
        }
        #endregion
        /// <summary>
        /// Acts only on the first call after the app starts, and every later call does nothing.
        /// When the setting is true, music is stopped directly. When it is false and another app
        /// holds the music, the user is asked, and the answer is stored in the setting.
        /// </summary>
        public static void CheckBackgroundMusic()
        {
            if (((App)App.Current)._checkBackgroundMusic)
            {
                AppSettings appSettings = new AppSettings();
                if (appSettings.CheckBoxBackgroundSound)
                {
                    MediaPlayer.Stop();
                }
                else
                {
                    if (!MediaPlayer.GameHasControl)
                    {
                        MessageBoxResult result = MessageBox.Show(AppResource.strMsgBxStopZune,
                           "", MessageBoxButton.OKCancel);

                        if (result == MessageBoxResult.OK)
                        {
                            MediaPlayer.Stop();
                            appSettings.CheckBoxBackgroundSound = true;
                        }
                        else
                        {
                            appSettings.CheckBoxBackgroundSound = false;
                        }
                    }
                }
                ((App)App.Current)._checkBackgroundMusic = false;
            }
        }
    }
}
