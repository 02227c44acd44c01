// Stand-in for XNA's Microsoft.Xna.Framework runtime types on the phone: GameTimer (Update, Draw and
// FrameAction once a 1/30 s frame of the phone's clock while started), FrameworkDispatcher (does
// nothing), Game.Exit (closes the app) and SharedGraphicsDeviceManager (a lifetime object with an
// 800x480 landscape device).
using System;
using System.Windows;
using Microsoft.Xna.Framework.Graphics;
using PhoneStandIn;

namespace Microsoft.Xna.Framework
{
    public class GameTimerEventArgs : EventArgs
    {
        public TimeSpan TotalTime { get; internal set; }
    }

    public sealed class GameTimer : IDisposable
    {
        private TimeSpan _totalTime;

        public TimeSpan UpdateInterval { get; set; } = StandInPhone.FrameTime;

        public event EventHandler<GameTimerEventArgs> Update;
        public event EventHandler<GameTimerEventArgs> Draw;
        public event EventHandler<EventArgs> FrameAction;

        public void Start()
        {
            StandInPhone.Register(this, true);
        }

        public void Stop()
        {
            StandInPhone.Register(this, false);
        }

        public void Dispose()
        {
            Stop();
        }

        internal void RunFrame(TimeSpan now)
        {
            // The now argument and UpdateInterval are ignored, so each frame adds exactly
            // FrameTime and raises each event once; the real GameTimer paces Update by
            // UpdateInterval.
            _totalTime += StandInPhone.FrameTime;
            var args = new GameTimerEventArgs { TotalTime = _totalTime };
            if (FrameAction != null) StandInPhone.Dispatch(() => FrameAction(this, EventArgs.Empty));
            if (Update != null) StandInPhone.Dispatch(() => Update(this, args));
            if (Draw != null) StandInPhone.Dispatch(() => Draw(this, args));
        }
    }

    public static class FrameworkDispatcher
    {
        /// <summary>
        /// Empty here; the real call pumps XNA's framework messages, which sound playback relies
        /// on.
        /// </summary>
        public static void Update()
        {
        }
    }

    public class Game : IDisposable
    {
        public void Exit()
        {
            StandInPhone.Close();
        }

        public void Dispose()
        {
        }
    }

    public class SharedGraphicsDeviceManager : IGraphicsDeviceService, IApplicationService, IDisposable
    {
        public SharedGraphicsDeviceManager()
        {
            Current = this;
            GraphicsDevice = new GraphicsDevice(new Viewport(0, 0, 800, 480));
        }

        public static SharedGraphicsDeviceManager Current { get; private set; }

        public GraphicsDevice GraphicsDevice { get; private set; }

        public int PreferredBackBufferWidth { get; set; } = 800;

        public int PreferredBackBufferHeight { get; set; } = 480;

        public void StartService(ApplicationServiceContext context)
        {
            Current = this;
        }

        public void StopService()
        {
        }

        public void Dispose()
        {
        }
    }
}
