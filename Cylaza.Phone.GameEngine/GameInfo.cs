using System.Text;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Cylaza.Phone.GameEngine
{
  public class GameInfo : DrawableGameComponent
  {
    /// <summary>
    /// Counts frames while blinking. It is reset to 0 whenever Active becomes false, so the text is
    /// shown first when it is turned back on.
    /// </summary>
    private int _blinkAlternator;

    public override bool Active
    {
      get
      {
        return base.Active;
      }
      set
      {
        base.Active = value;

        if (value == false)
          _blinkAlternator = 0;
      }
    }

    public string Text { get; set; }
    /// <summary>
    /// These values fill the {0}, {1} and further placeholders in Text.
    /// </summary>
    public string[] DynamicText { get; set; }
    public SpriteFont Font { get; set; }
    public bool Blink { get; set; }

    public Texture2D Texture2D { get; set; }

    public GameInfo(Game game)
      : base(game)
    {
      this.Color = Color.White;
      this.Position = Vector2.Zero;
    }

    /// <summary>
    /// The copy shares the Font, Texture2D and DynamicText array with the source. Active, colour
    /// and position come from the base copy.
    /// </summary>
    protected GameInfo(GameInfo copy)
      : base(copy)
    {
      this.Blink = copy.Blink;
      this.DynamicText = copy.DynamicText;
      this.Font = copy.Font;
      this.Text = copy.Text;
      this.Texture2D = copy.Texture2D;
    }

    public override void Draw(int gameTime)
    {
      
      if (this.Active)
      {
        // An active texture replaces the text entirely. Blinking applies only to text.
        if (this.Texture2D != null && this.Texture2D.Active)
        {
          this.Game.SpriteBatch.Draw(this.Texture2D, this.Position, this.Color);
        }
        else
        {
          bool draw = true;

          if (this.Blink)
          {
            // Ten frames shown and then ten hidden. Counts 0–9 draw and counts 10–19 are skipped.
            // At about 30 updates a second, each phase lasts about a third of a second.
            draw = ((_blinkAlternator / 10) % 2 == 0);
            _blinkAlternator++;
          }

          if (draw)
          {
            StringBuilder text = new StringBuilder();
            // AppendFormat throws if Text is null or refers to a placeholder that DynamicText does
            // not have; a plain text needs no DynamicText.
            text.AppendFormat(this.Text, this.DynamicText ?? new string[0]);
            this.Game.SpriteBatch.DrawString(this.Font, text.ToString(), this.Position, this.Color);
          }
        }
      }
    }

    public override GameComponent Clone()
    {
      return new GameInfo(this);
    }
  }
}
