/*
 * Base for components that supply new VisualObject instances; a null result from CreateInstances
 * means none.
 */
using System.Collections.Generic;

namespace Cylaza.Phone.GameEngine
{
  public abstract class LifeTimeManager : GameComponent, ILifeTimeManager
  {
    public LifeTimeManager(Game game)
      : base(game)
    {
    }

    public virtual List<VisualObject> CreateInstances()
    {
      return null;
    }
  }
}
