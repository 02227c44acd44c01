/*
 * Shows or hides a bound canvas depending on network availability, with a delay before a lost
 * connection is reported. BindCanvas stores the canvas and settings, creates a timer, subscribes
 * to address changes and runs a first check. While connected, a check stops the timer and applies
 * the connected visibility at once. While disconnected, it arms a one-shot timer whose callback
 * checks again on the canvas dispatcher.
 */
using System;
using System.Net.NetworkInformation;
using System.Threading;
using System.Windows;
using System.Windows.Controls;

namespace Cylaza.Phone.Commons
{
    /// <summary>
    /// ConnectionChecker.
    /// Usage: 
    /// if Connection not available ..
    /// - after the given countdown (in minutes) the bound canvas is shown (or hidden, if showWhenDisconnected is false).
    /// </summary>
    public class ConnectionChecker
    {

        /// <summary>
        /// Minutes to wait after the network is lost before the disconnected state is shown.
        /// </summary>
        private int _countdown;

        /// <summary>
        /// True: the canvas is visible only when disconnected; false: the reverse.
        /// </summary>
        private bool _shownWhenDisconnected = true;

        Canvas _messageCanvas;

        Timer _countdownTimer;

        private void CheckNetworkState()
        {
            var isAvailable = System.Net.NetworkInformation.NetworkInterface.GetIsNetworkAvailable();

            if (isAvailable)
            {
                // A due time and period of -1 mean infinite, which stops a pending countdown.
                _countdownTimer.Change(-1, -1);
                _messageCanvas.Visibility = _shownWhenDisconnected
                                                ? Visibility.Collapsed
                                                : Visibility.Visible;
            }
            else
            {
                // Minutes to milliseconds, e.g. the default 5 gives 300000; a period of -1 makes
                // the timer fire once, and each later address change while still offline restarts
                // the wait.
                long timeout = _countdown * 1000 * 60;
                _countdownTimer.Change(timeout, -1);
            }
        }

        /// <summary>
        /// Runs on a thread-pool thread, so the canvas is only touched through its dispatcher;
        /// availability is checked again because the network may have come back during the wait.
        /// </summary>
        private void CountdownTimer_OnChange(object state)
        {
            _messageCanvas.Dispatcher.BeginInvoke(
                () =>
                    {
                        bool isAvailable = NetworkInterface.GetIsNetworkAvailable();

                        if (isAvailable)
                        {
                            _messageCanvas.Visibility = _shownWhenDisconnected
                                                            ? Visibility.Collapsed
                                                            : Visibility.Visible;

                        }
                        else
                        {
                            _messageCanvas.Visibility = _shownWhenDisconnected
                                                            ? Visibility.Visible
                                                            : Visibility.Collapsed;
                        }
                    });
        }

        private void NetworkChange_NetworkAddressChanged(object sender, EventArgs e)
        {
            // The event may come on a background thread, so the check runs on the UI dispatcher.
            _messageCanvas.Dispatcher.BeginInvoke(CheckNetworkState);
        }

        /// <summary>
        /// A second call on the same checker releases the earlier timer and address-change handler.
        /// </summary>
        public void BindCanvas(Canvas messageCanvas, int countdown = 5, bool showWhenDisconnected = true)
        {
            _messageCanvas = messageCanvas;
            _countdown = countdown;
            _shownWhenDisconnected = showWhenDisconnected;
            if (_countdownTimer != null) _countdownTimer.Dispose();
            _countdownTimer = new Timer(CountdownTimer_OnChange);

            NetworkChange.NetworkAddressChanged -= NetworkChange_NetworkAddressChanged;
            NetworkChange.NetworkAddressChanged += NetworkChange_NetworkAddressChanged;
            CheckNetworkState();
        }
    }
}
