/*
 * Wraps an XNA texture as a drawable component, so it can be positioned, coloured, switched on and
 * off, cloned and drawn through the game's SpriteBatch. Implicit conversions turn an XNA texture
 * into a wrapper and back. Clones share the wrapped texture, so disposing any of them disposes it
 * for all.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using XNAColor = Microsoft.Xna.Framework.Color;

namespace Cylaza.Phone.GameEngine
{
  /// <summary>
  /// Draws a texture.
  /// </summary>
  public class Texture2D : DrawableGameComponent
  {
    #region Fields
    private Microsoft.Xna.Framework.Graphics.Texture2D _texture;
    #endregion Fields

    #region Construction
    /// <summary>
    /// Initializes a new instance of the Texture2D class.
    /// </summary>
    public Texture2D(Game game, Microsoft.Xna.Framework.Graphics.Texture2D texture)
      : base(game)
    {
      _texture = texture;
      // An XNA texture's Bounds start at the origin, so Position starts at (0, 0).
      this.Position = new Vector2(texture.Bounds.X, texture.Bounds.Y);
      this.Height = texture.Height;
      this.Width = texture.Width;
      this.Color = XNAColor.White;
      this.Active = true;
    }

    /// <summary>
    /// Used by the implicit conversion; no Game is set, so one must be assigned before Draw, which
    /// uses Game.SpriteBatch.
    /// </summary>
    private Texture2D(Microsoft.Xna.Framework.Graphics.Texture2D texture)
    {
      _texture = texture;
      this.Position = new Vector2(texture.Bounds.X, texture.Bounds.Y);
      this.Height = texture.Height;
      this.Width = texture.Width;
      this.Color = XNAColor.White;
      this.Active = true;
    }

    /// <summary>
    /// Copy constructor used by Clone; the copy wraps the same XNA texture.
    /// </summary>
    protected Texture2D(Texture2D copy)
      : base(copy)
    {
      _texture = copy._texture;
    }

    /// <summary>
    /// Disposes the wrapped XNA texture itself, which is shared with every clone and with any XNA
    /// reference converted back from this wrapper.
    /// </summary>
    protected override void Clean()
    {
      _texture.Dispose();
    }
    #endregion Construction

    #region Public Methods
    public override void Draw(int gameTime)
    {
      if (this.Active)
      {
        // Drawn at the texture's own pixel size and tinted with Color.
        this.Game.SpriteBatch.Draw(_texture, this.Position, this.Color);
      }
    }

    public override GameComponent Clone()
    {
      return new Texture2D(this);
    }

    /// <summary>
    /// Each conversion creates a new wrapper, so two conversions of one texture give two distinct
    /// objects.
    /// </summary>
    public static implicit operator Texture2D(Microsoft.Xna.Framework.Graphics.Texture2D texture)
    {
      return new Texture2D(texture);
    }

    public static implicit operator Microsoft.Xna.Framework.Graphics.Texture2D(Texture2D texture)
    {
      return texture._texture;
    }
    #endregion Public Methods
  }
}
