/*
 * Base of the engine components: it holds the owning Game and an Active flag that starts true, and
 * offers virtual hooks for Initialize, Update, Draw, Clone and cleanup.
 */
using System;

namespace Cylaza.Phone.GameEngine
{
  public abstract class GameComponent : IDisposable
  {
    public GameComponent()
    {
      this.Active = true;
    }

    public GameComponent(Game game)
    {
      this.Game = game;
      this.Active = true;
    }

    protected GameComponent(GameComponent copy)
    {
      this.Game = copy.Game;
      this.Active = copy.Active;
    }

    public Game Game { get; set; }
    public virtual bool Active { get; set; }

    protected virtual void Clean()
    {
    }

    public virtual void Initialize()
    {
    }

    public void Dispose()
    {
      // Game is cleared before Clean runs, so Clean overrides cannot use it.
      this.Game = null;
      Clean();
      GC.SuppressFinalize(this);
    }

    public virtual GameComponent Clone()
    {
      // The base returns null; only subclasses that override Clone give copies.
      return null;
    }

    public virtual void Update(int gameTime)
    {
    }

    public virtual void Draw(int gameTime)
    {
    }
  }
}
