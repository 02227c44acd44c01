// Stand-in for Silverlight's System.Windows.Threading (Dispatcher, DispatcherTimer): one UI thread,
// a thread-safe queue run by the stand-in phone, and timers on the phone's virtual clock.
using System;
using System.Collections.Generic;
using PhoneStandIn;

namespace System.Windows.Threading
{
    public sealed class Dispatcher
    {
        internal static readonly Dispatcher Main = new Dispatcher();

        private readonly Queue<Action> _queue = new Queue<Action>();

        /// <summary>
        /// Unlike Silverlight's, which returns a DispatcherOperation, this returns nothing; the
        /// action runs only when RunPending drains the queue.
        /// </summary>
        public void BeginInvoke(Action action)
        {
            lock (_queue)
            {
                _queue.Enqueue(action);
            }
        }

        internal void RunPending()
        {
            while (true)
            {
                Action action;
                lock (_queue)
                {
                    if (_queue.Count == 0) return;
                    action = _queue.Dequeue();
                }
                StandInPhone.Dispatch(action);
            }
        }

        internal void Clear()
        {
            lock (_queue)
            {
                _queue.Clear();
            }
        }
    }

    public class DispatcherTimer
    {
        private TimeSpan _due;

        public TimeSpan Interval { get; set; }

        public bool IsEnabled { get; private set; }

        public event EventHandler Tick;

        public void Start()
        {
            _due = StandInPhone.Now + Interval;
            IsEnabled = true;
            StandInPhone.Register(this, true);
        }

        public void Stop()
        {
            IsEnabled = false;
            StandInPhone.Register(this, false);
        }

        internal void Elapse(TimeSpan now)
        {
            while (IsEnabled && _due <= now)
            {
                _due += Interval > TimeSpan.Zero ? Interval : StandInPhone.FrameTime;
                var handler = Tick;
                if (handler != null) StandInPhone.Dispatch(() => handler(this, EventArgs.Empty));
            }
        }
    }
}
