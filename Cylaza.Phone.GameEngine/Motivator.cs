/*
 * Base for objects that move a DrawableGameComponent: Speed is the signed step per Move, and
 * Target is fixed at construction and cleared by Clean.
 */
using Microsoft.Xna.Framework;

namespace Cylaza.Phone.GameEngine
{
  public abstract class Motivator : GameComponent
  {
    public int Speed { get; set; }
    public bool RandomStartPosition { get; set; }

    public DrawableGameComponent Target { get; private set; }

    public Motivator(Game game, DrawableGameComponent target)
      : base(game)
    {
      this.Target = target;
    }

    protected override void Clean()
    {
      this.Target = null;

      base.Clean();
    }

    public abstract void Move();
  }
}
