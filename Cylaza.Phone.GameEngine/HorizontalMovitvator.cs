/*
 * A motivator that moves its target sideways by a fixed speed on each Move, and turns off itself
 * and the target once the target is off screen.
 */
using Microsoft.Xna.Framework;

namespace Cylaza.Phone.GameEngine
{
  public sealed class HorizontalMovitvator : Motivator
  {
    public HorizontalMovitvator(Game game, DrawableGameComponent target, bool startRight)
      : base(game, target)
    {
      if (startRight)
      {
        // Next(3, 9) excludes 9, so the speed is 3 to 8 pixels per move; it is negated when
        // starting right, so the target moves left.
        base.Speed = this.Game.Randomizer.Next(3, 9) * -1;
        return;
      }
      base.Speed = this.Game.Randomizer.Next(3, 9);
    }

    public override void Move()
    {
      if (this.Active)
      {
        Vector2 position = this.Target.Position;
        position.X += this.Speed;
        this.Target.Position = position;

        Rectangle bounds = this.Game.Viewport.TitleSafeArea;
        // With a 480-wide safe area and ScaledWidth 50, this fires once X is below -50 or above
        // 530.
        if ((position.X + this.Target.ScaledWidth < 0) || (position.X > bounds.Width + this.Target.ScaledWidth))
        {
          this.Active = false;
          this.Target.Active = false;
        }
      }
    }
  }
}
