using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Input.Touch;

namespace Cylaza.Phone.GameEngine
{
  public sealed class VerticalMovitvator : Motivator
  {
    /// <summary>
    /// Next(2, 4) gives 2 or 3 pixels per update. The value is made negative when startBelow is
    /// true, so the object moves up.
    /// </summary>
    public VerticalMovitvator(Game game, DrawableGameComponent target, bool startBelow)
      : base(game, target)
    {
      if (startBelow)
      {
        base.Speed = this.Game.Randomizer.Next(2, 4) * -1;
      }
      else
      {
        base.Speed = this.Game.Randomizer.Next(2, 4);
      }
    }

    /// <summary>
    /// Once the target leaves the screen, both the motivator and its target are turned off until
    /// something re-initializes them.
    /// </summary>
    public override void Move()
    {
      if (this.Active)
      {
        Vector2 position = this.Target.Position;
        position.Y += this.Speed;
        this.Target.Position = position;

        Rectangle bounds = this.Game.Viewport.TitleSafeArea;
        // The upper limit is a full scaled height above the top. The lower limit is the bottom of
        // the safe area, so the target has left the screen either way.
        if ((position.Y < this.Target.ScaledHeight * -1) || (position.Y > bounds.Height))
        {
          this.Active = false;
          this.Target.Active = false;
        }
      }
    }
  }
}
