/*
 * Adds colour, position, size and a positive scale factor to GameComponent; ScaledWidth and
 * ScaledHeight multiply the stored size by Scale and round to whole pixels.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Cylaza.Phone.GameEngine
{
  public abstract class DrawableGameComponent : GameComponent
  {
    private Vector2 _position = new Vector2();
    private double _scale = 1.0;

    public DrawableGameComponent()
    {
      this.Color = Color.White;
      this.Position = Vector2.Zero;
    }

    public DrawableGameComponent(Game game)
      : base(game)
    {
      this.Color = Color.White;
      this.Position = Vector2.Zero;
    }

    /// <summary>
    /// Copies every drawable setting; Game and Active come from the base copy.
    /// </summary>
    protected DrawableGameComponent(DrawableGameComponent copy)
      : base(copy)
    {
      this.Color = copy.Color;
      this.Position = copy.Position;
      this.Width = copy.Width;
      this.Height = copy.Height;
      this.Scale = copy.Scale;
    }

    public Color Color { get; set; }
    public int Width { get; set; }
    public int Height { get; set; }

    public Vector2 Position
    {
      get
      {
        return _position;
      }
      set
      {
        _position = value;
      }
    }

    public double Scale
    {
      get
      {
        return _scale;
      }
      set
      {
        // Zero and negative scales throw, so a scaled size is never negative for a non-negative
        // Width or Height.
        if (value <= 0)
          throw new ArgumentOutOfRangeException("Scale", "The value should be greater then 0.");

        _scale = value;
      }
    }

    public int ScaledWidth
    {
      get
      {
        // Math.Round rounds halves to even: Width 35 at Scale 1.5 gives 52.5, which becomes 52,
        // while Width 33 gives 49.5, which becomes 50.
        return Convert.ToInt32(Math.Round(this.Width * this.Scale));
      }
    }

    public int ScaledHeight
    {
      get
      {
        return Convert.ToInt32(Math.Round(this.Height * this.Scale));
      }
    }
  }
}
