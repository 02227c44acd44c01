/*
 * Runs the game loop on the phone's shared graphics device. Start turns device sharing on and
 * rebuilds everything through Initialize: the content manager, sprite batch, accelerometer, the
 * Mode from CreateMode and two timers. It then starts them. Pause and Resume stop and restart the
 * same timers and sensor, while Stop also turns sharing off and raises GameOver. Each game-timer
 * update reads at most one touch gesture, updates the mode's level and then the mode, and asks the
 * mode to check for game over. Each draw clears to black and renders the Silverlight layer, the
 * level and the mode inside one SpriteBatch Begin/End pair.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;
using Microsoft.Phone.Controls;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input.Touch;
using Microsoft.Devices;
using Microsoft.Devices.Sensors;

namespace Cylaza.Phone.GameEngine
{
  public abstract class Game : IDisposable
  {
    private Mode _mode = null;
    private SpriteBatch _spriteBatch = null;
    private GameTimer _gameTimer = null;
    private ContentManager _contentManager = null;
    private DispatcherTimer _elapsedTimeTimer = null;
    private Dictionary<string, object> _launchArguments = new Dictionary<string, object>();
    /// <summary>
    /// Seeded from the current millisecond, so the seed lies between 0 and 999.
    /// </summary>
    private Random _randomizer = new Random(DateTime.Now.Millisecond);

    protected Game()
    {
    }

    #region Abstracts and Virtuals

    /// <summary>
    /// Called on every Initialize; the returned mode is initialized at once, and the update and
    /// draw handlers reach it through CurrentMode.
    /// </summary>
    protected abstract Mode CreateMode();

    /// <summary>
    /// Handler for the one-second DispatcherTimer built in Initialize.
    /// </summary>
    protected abstract void ElapsedTimeTick(object sender, EventArgs e);

    #endregion Abstracts and Virtuals

    #region Properties

    public virtual bool IsMute { get; set; }

    public virtual Rectangle GamePadBounds
    {
      get
      {
        return this.Viewport.TitleSafeArea;
      }
    }

    public SpriteBatch SpriteBatch
    {
      get
      {
        return _spriteBatch;
      }
    }

    public Accelerometer Accelerometer { get; private set; }

    public ContentManager ContentManager
    {
      get
      {
        return _contentManager;
      }
    }

    public Random Randomizer
    {
      get
      {
        return _randomizer;
      }
    }

    public Mode CurrentMode
    {
      get
      {
        return _mode;
      }
    }

    /// <summary>
    /// Set to 0 by Start and Stop; nothing else in this class changes it.
    /// </summary>
    public int ElapsedTime { get; set; }
    public bool IsRunning { get; set; }

    public Dictionary<string, object> LaunchArguments
    {
      get
      {
        return _launchArguments;
      }
    }

    public PhoneApplicationFrame RootFrame { get; set; }

    public UIElementRenderer SilverlightRenderer { get; set; }

    public Viewport Viewport
    {
      get
      {
        return SharedGraphicsDeviceManager.Current.GraphicsDevice.Viewport;
      }
    }

    /// <summary>
    /// Holds a gesture only while one update runs and is cleared at the end of GameTimerUpdate, so
    /// components must read it from within Update.
    /// </summary>
    public GestureSample Gesture { get; private set; }

    #endregion Properties

    #region Events

    #region GameOver

    private EventHandler<EventArgs> _GameOver;

    public event EventHandler<EventArgs> GameOver
    {
      // The current delegate is read and combined with the handler, and the result is stored only
      // if the field still holds what was read; otherwise the loop retries with the newer value.
      add
      {
        EventHandler<EventArgs> original;
        EventHandler<EventArgs> combined;
        do
        {
          original = _GameOver;
          combined = (EventHandler<EventArgs>)Delegate.Combine(original, value);
        }
        while (Interlocked.CompareExchange(ref _GameOver, combined, original) != original);
      }
      // Uses the same retry loop as add, with Delegate.Remove.
      remove
      {
        EventHandler<EventArgs> original;
        EventHandler<EventArgs> combined;
        do
        {
          original = _GameOver;
          combined = (EventHandler<EventArgs>)Delegate.Remove(original, value);
        }
        while (Interlocked.CompareExchange(ref _GameOver, combined, original) != original);
      }
    }

    #endregion GameOver

    private void GameTimerFrameAction(object sender, EventArgs e)
    {
      // Pumps the XNA framework dispatcher once per frame, which XNA audio needs when it is hosted
      // outside an XNA Game loop.
      FrameworkDispatcher.Update();
    }

    private void GameTimerUpdate(object sender, GameTimerEventArgs e)
    {
      // Only one queued gesture is read per update; any others stay queued for later frames.
      if (TouchPanel.IsGestureAvailable)
        this.Gesture = TouchPanel.ReadGesture();

      // Total game time is passed as whole milliseconds; the level updates before the mode, and
      // CheckGameOver sees the results of both.
      _mode.Level.Update((int)e.TotalTime.TotalMilliseconds);
      _mode.Update((int)e.TotalTime.TotalMilliseconds);
      _mode.CheckGameOver();
      
      this.Gesture = default(GestureSample);
    }

    private void GameTimerDraw(object sender, GameTimerEventArgs e)
    {
      SharedGraphicsDeviceManager.Current.GraphicsDevice.Clear(Color.Black);

      // Anything in Level.Draw and Mode.Draw that draws through Game.SpriteBatch has to run inside
      // this Begin/End pair.
      _spriteBatch.Begin();

      if (this.SilverlightRenderer != null)
      {
        // The Silverlight page is rendered to a texture and drawn first at the origin, so XNA
        // content appears on top of it.
        this.SilverlightRenderer.Render();
        _spriteBatch.Draw(this.SilverlightRenderer.Texture, Vector2.Zero, Color.White);
      }

      _mode.Level.Draw((int)e.TotalTime.TotalMilliseconds);
      _mode.Draw((int)e.TotalTime.TotalMilliseconds);

      _spriteBatch.End();
    }

    #endregion Events

    #region Methods

    #region Game Methods

    /// <summary>
    /// Sharing mode must be on before Initialize, because Initialize creates the SpriteBatch on the
    /// shared device.
    /// </summary>
    public void Start()
    {
      GraphicsDeviceExtensions.SetSharingMode(SharedGraphicsDeviceManager.Current.GraphicsDevice, true);

      // Initialize releases the earlier ones and builds new timers, a new accelerometer and a new
      // Mode, so each Start begins from a fresh mode.
      Initialize();

      this.ElapsedTime = 0;
      this.IsRunning = true;

      this.Accelerometer.Start();

      _elapsedTimeTimer.Start();
      _gameTimer.Start();

      TouchPanel.EnabledGestures = GestureType.Tap;
    }

    /// <summary>
    /// Stop can run before any Start, because the null checks skip the timers and the
    /// accelerometer. GameOver handlers run last, after IsRunning is false.
    /// </summary>
    public void Stop()
    {
      this.ElapsedTime = 0;
      TouchPanel.EnabledGestures = GestureType.None;

      // _elapsedTimeTimer is created together with _gameTimer in Initialize, so one check covers
      // both.
      if (_gameTimer != null)
      {
        _gameTimer.Stop();
        _elapsedTimeTimer.Stop();
      }

      if (this.Accelerometer != null)
      {
        this.Accelerometer.Stop();
      }

      this.IsRunning = false;

      GraphicsDeviceExtensions.SetSharingMode(SharedGraphicsDeviceManager.Current.GraphicsDevice, false);

      if (_GameOver != null)
        _GameOver(this, EventArgs.Empty);
    }

    /// <summary>
    /// Needs an earlier Start, because the timers and accelerometer are used without null checks;
    /// the mode and content stay loaded.
    /// </summary>
    public void Pause()
    {
      this.Accelerometer.Stop();

      _elapsedTimeTimer.Stop();
      _gameTimer.Stop();

      TouchPanel.EnabledGestures = GestureType.None;

      GraphicsDeviceExtensions.SetSharingMode(SharedGraphicsDeviceManager.Current.GraphicsDevice, false);
    }

    /// <summary>
    /// Undoes Pause in the opposite order, turning device sharing back on first.
    /// </summary>
    public void Resume()
    {
      GraphicsDeviceExtensions.SetSharingMode(SharedGraphicsDeviceManager.Current.GraphicsDevice, true);

      this.Accelerometer.Start();

      _gameTimer.Start();
      _elapsedTimeTimer.Start();

      TouchPanel.EnabledGestures = GestureType.Tap;
    }

    public void Initialize()
    {
      // What an earlier start made is released before it is replaced.
      this.Dispose();
      // Dispose does not touch the game timer, so it is disposed here before a new one replaces
      // it.
      if (_gameTimer != null)
        _gameTimer.Dispose();

      this.Gesture = default(GestureSample);

      this.Accelerometer = new Accelerometer();
      // 20 ms between readings, about 50 readings per second.
      this.Accelerometer.TimeBetweenUpdates = TimeSpan.FromMilliseconds(20);

      AppServiceProvider appServiceProvider = new AppServiceProvider();
      // Only lifetime objects that implement IGraphicsDeviceService are registered; AddService
      // uses Dictionary.Add, so a second such object would throw.
      foreach (object obj in Application.Current.ApplicationLifetimeObjects)
      {
        if (obj is IGraphicsDeviceService)
        {
          appServiceProvider.AddService(typeof(IGraphicsDeviceService), obj);
        }
      }

      // Asset names resolve under the "Content" folder, and the content manager finds the graphics
      // device through the provider.
      _contentManager = new ContentManager(appServiceProvider, "Content");
      _spriteBatch = new SpriteBatch(SharedGraphicsDeviceManager.Current.GraphicsDevice);

      _mode = this.CreateMode();
      _mode.Initialize();

      // Timespan based ticker for updating the elapsed time of the game
      _elapsedTimeTimer = new DispatcherTimer();
      _elapsedTimeTimer.Tick += ElapsedTimeTick;
      // One-second interval.
      _elapsedTimeTimer.Interval = new TimeSpan(0, 0, 1);

      // Game timer running @ 30 FPS
      _gameTimer = new GameTimer();
      // A tick is 100 ns, so 333333 ticks is 33.3333 ms per update.
      _gameTimer.UpdateInterval = TimeSpan.FromTicks(333333);
      _gameTimer.Draw += GameTimerDraw;
      _gameTimer.Update += GameTimerUpdate;
      _gameTimer.FrameAction += GameTimerFrameAction;
    }

    /// <summary>
    /// Releases the mode, accelerometer, sprite batch and content manager and sets each to null, so
    /// a second call finds nothing left to release; timers are handled by Stop and Initialize.
    /// </summary>
    public void Dispose()
    {
      if (_mode != null)
      {
        _mode.Dispose();
        _mode = null;
      }

      if (this.Accelerometer != null)
      {
        this.Accelerometer.Dispose();
        this.Accelerometer = null;
      }

      if (_spriteBatch != null)
      {
        _spriteBatch.Dispose();
        _spriteBatch = null;
      }

      if (_contentManager != null)
      {
        _contentManager.Dispose();
        _contentManager = null;
      }

      GC.SuppressFinalize(this);
    }

    #endregion Game Methods

    public Vector2 GetCenterPosition()
    {
      Rectangle gameBounds = this.Viewport.TitleSafeArea;
      // Integer division drops the half: a safe area at (0, 0) sized 481 by 800 gives (240, 400).
      return new Vector2(gameBounds.X + (gameBounds.Width / 2), gameBounds.Y + (gameBounds.Height / 2));
    }

    #endregion Methods
  }
}
