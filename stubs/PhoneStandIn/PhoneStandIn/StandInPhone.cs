// Stand-in for the phone itself: the side of the plain stand-in phone that the host (stubs/PhoneHost)
// and the tests drive. It holds where the phone "shows" things (printed lines), the virtual clock
// that the dispatcher, DispatcherTimer and the XNA GameTimer run on, the held tilt, the queued taps
// and the answer to the next message box. Nothing here sleeps: time passes only in Advance.
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.CompilerServices;
using System.Windows;
using Microsoft.Devices.Sensors;
using System.Windows.Threading;
using Microsoft.Xna.Framework;

[assembly: InternalsVisibleTo("PhoneHost")]
[assembly: InternalsVisibleTo("Tests")]

namespace PhoneStandIn
{
    public static class StandInPhone
    {
        /// <summary>One XNA frame: the 30 frames a second the phone ran at.</summary>
        public static readonly TimeSpan FrameTime = TimeSpan.FromTicks(333333);

        private static readonly List<DispatcherTimer> Timers = new List<DispatcherTimer>();
        private static readonly List<GameTimer> GameTimers = new List<GameTimer>();
        private static long _frame;

        /// <summary>Where the phone prints what it shows or does.</summary>
        public static TextWriter Output { get; set; } = Console.Out;

        /// <summary>The virtual clock.</summary>
        public static TimeSpan Now { get; private set; }

        /// <summary>The acceleration the phone is held at (the host's tilt).</summary>
        public static Vector3 Tilt { get; set; } = new Vector3(0, 0, -1);

        /// <summary>The answer to the next message box: OK unless the user said cancel beforehand.</summary>
        public static bool CancelNextMessageBox { get; set; }

        /// <summary>True while a GameTimer runs (a game is being played).</summary>
        public static bool GameIsRunning
        {
            get { return GameTimers.Count > 0; }
        }

        /// <summary>True once the app has been closed (back on an empty stack, Exit, quit).</summary>
        public static bool IsClosed { get; private set; }

        /// <summary>Raised once when the app closes.</summary>
        public static event EventHandler Closed;

        public static void Print(string text)
        {
            Output.WriteLine(text);
        }

        /// <summary>Runs a handler as the phone dispatches it: an exception out of it goes to
        /// Application.UnhandledException; if nobody handles it, it is printed and the app stops.</summary>
        public static void Dispatch(Action action)
        {
            if (IsClosed) return;
            try
            {
                action();
            }
            catch (Exception exception)
            {
                var application = Application.Current;
                if (application == null || !application.RaiseUnhandledException(exception))
                {
                    Print("unhandled exception: " + exception);
                    Close();
                }
            }
        }

        /// <summary>Runs everything queued on the dispatcher.</summary>
        public static void RunPending()
        {
            Dispatcher.Main.RunPending();
        }

        /// <summary>Lets the given time pass, one frame (1/30 s) at a time.</summary>
        public static void Advance(TimeSpan span)
        {
            RunPending();
            long frames = (long)Math.Round(span.TotalSeconds * 30);
            for (long i = 0; i < frames && !IsClosed; i++)
            {
                _frame++;
                Now = TimeSpan.FromTicks(_frame * TimeSpan.TicksPerSecond / 30);
                foreach (var timer in Timers.ToArray())
                {
                    timer.Elapse(Now);
                }
                foreach (var accelerometer in Accelerometer.Started.ToArray())
                {
                    Dispatch(() => accelerometer.Read(Tilt));
                }
                foreach (var timer in GameTimers.ToArray())
                {
                    timer.RunFrame(Now);
                }
                RunPending();
            }
        }

        internal static void Register(DispatcherTimer timer, bool running)
        {
            Keep(Timers, timer, running);
        }

        internal static void Register(GameTimer timer, bool running)
        {
            Keep(GameTimers, timer, running);
        }

        private static void Keep<T>(List<T> running, T timer, bool isRunning)
        {
            if (!isRunning) running.Remove(timer);
            else if (!running.Contains(timer)) running.Add(timer);
        }

        /// <summary>Closes the app: PhoneApplicationService raises Closing (settings are saved then).</summary>
        public static void Close()
        {
            if (IsClosed) return;
            IsClosed = true;
            Print("app closed");
            var handler = Closed;
            if (handler != null) handler(null, EventArgs.Empty);
        }

        /// <summary>Makes a fresh phone for the next app (tests start each app on a new phone state).</summary>
        public static void Reset()
        {
            Timers.Clear();
            GameTimers.Clear();
            Closed = null;
            IsClosed = false;
            CancelNextMessageBox = false;
            Tilt = new Vector3(0, 0, -1);
            Dispatcher.Main.Clear();
            Accelerometer.Started.Clear();
        }
    }
}
