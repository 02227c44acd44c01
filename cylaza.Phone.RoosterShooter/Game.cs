using System;
using System.Windows;
using Microsoft.Advertising.Mobile.UI;
using Microsoft.Phone.Controls;
using Microsoft.Phone.Shell;
using Cylaza.Phone.GameEngine;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Cylaza.Phone.Gaming.Tools;

namespace cylaza.Phone.RoosterShooter
{
  public enum GameMode
  {
    Undefinied,
    Time,
    Endless,
    Reload
  }

  public sealed class Game : Cylaza.Phone.GameEngine.Game
  {
    #region Properties

    public override bool IsMute
    {
      get
      {
        var settings = new AppSettings();
        return !settings.CheckBoxSound;
      }
    }

    public int LevelNumber { get; set; }

    public GameMode Mode { get; set; }

    public override Rectangle GamePadBounds
    {
      get
      {
        Rectangle bounds = new Rectangle();

        // Set the X and Y coordinates of the rectangle to the safe area
        // of the Viewport without moving the rectangle lower on a high-DPI
        // device.
        bounds.X = Viewport.TitleSafeArea.X;
        bounds.Y = Viewport.TitleSafeArea.Y;

        // Set the width and height of the rectangle in device agnostic 
        // pixels to make it easier to position on the Viewport.
        bounds.Width = Viewport.TitleSafeArea.Width;
        bounds.Height = Viewport.TitleSafeArea.Height - 50;

        return bounds;
      }
    }

    #endregion

    #region Public

    #endregion

    #region Private

    protected override Mode CreateMode()
    {
      switch (Mode)
      {
        case GameMode.Endless:
          return new EndlessMode(this);
        case GameMode.Time:
          return new TimeMode(this);
        case GameMode.Reload:
          return new ReloadMode(this);
        default:
          throw new InvalidOperationException(string.Format("The mode {0} is not supported.", Mode));
      }
    }

    protected override void ElapsedTimeTick(object sender, EventArgs e)
    {
      ElapsedTime = ElapsedTime + 1;

      if (ElapsedTime % 5 == 0)
      {
        GamePage._adcontrol.Refresh();
      }
    }
    #endregion
  }
}
