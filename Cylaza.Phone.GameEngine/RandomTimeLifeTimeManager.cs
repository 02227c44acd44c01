/*
 * Spawns a fixed number of T instances at a random moment, then revives inactive ones at new
 * random moments. Moments are ElapsedTime values, drawn with Randomizer between the two limits.
 */
using System.Collections.Generic;
using System.Linq;

namespace Cylaza.Phone.GameEngine
{
  public class RandomTimeLifeTimeManager<T> : LifeTimeManager where T : VisualObject, new()
  {
    private bool _recycleObjects = true;

    private int _objectCount = 0;
    private int _lowerLimit = 0;
    private int _upperLimit = 0;
    private int _appearanceTime = 0;
    private List<VisualObject> _objects = new List<VisualObject>();

    public RandomTimeLifeTimeManager(Game game, int objectCount, int lowerLimit, int upperLimit)
      : base(game)
    {
      _objectCount = objectCount;
      _lowerLimit = lowerLimit;
      _upperLimit = upperLimit;

      // Next excludes the upper limit: with limits 2 and 5 and ElapsedTime 10, the first
      // appearance is 12, 13 or 14. A lower limit above the upper one throws.
      _appearanceTime = game.Randomizer.Next(_lowerLimit, _upperLimit) + game.ElapsedTime;
    }

    public bool RecycleObjects
    {
      get
      {
        return _recycleObjects;
      }
      set
      {
        _recycleObjects = value;
      }
    }

    private void ReactivateObjects(IEnumerable<VisualObject> deactivatedObjects)
    {
      foreach (VisualObject deactivatedObject in deactivatedObjects)
      {
        deactivatedObject.Initialize();
      }
    }

    private List<VisualObject> CreateNewInstances()
    {
      List<VisualObject> newObjects = new List<VisualObject>();

      // Only reached while the list is empty, so this equals _objectCount.
      int newCount = _objectCount - _objects.Count;
      
      // The test is exact equality, so instances appear only if CreateInstances is called while
      // ElapsedTime equals the appearance time; any other call returns an empty list.
      if (_appearanceTime - this.Game.ElapsedTime == 0)
      {
        for (int i = 0; i < newCount; i++)
          newObjects.Add(this.CreateInstance());
      }

      _objects.AddRange(newObjects);

      return newObjects;
    }

    protected virtual T CreateInstance()
    {
      T instance = new T();
      // The parameterless constructor leaves Game unset, so it is assigned before Initialize runs.
      instance.Game = this.Game;
      instance.Initialize();

      return instance;
    }

    /// <summary>
    /// Returns the newly made instances on the creation path only; the recycle path returns null,
    /// because revived objects are not handed out again.
    /// </summary>
    public override List<VisualObject> CreateInstances()
    {
      List<VisualObject> newObjects = null;

      if (_objects.Count == 0)
      {
        newObjects = CreateNewInstances();
      }
      else
      {
        if (_recycleObjects && _appearanceTime - this.Game.ElapsedTime == 0)
        {
          IEnumerable<VisualObject> deactivatedObjects = from deactivatedObject in _objects
                                                         where deactivatedObject.Active == false
                                                         select deactivatedObject;

          // Calls Initialize on each inactive object; what that restores depends on the override,
          // for example DestroyableObject clears its destroyed flag.
          ReactivateObjects(deactivatedObjects);

          // The next appearance time is drawn only here, after a revival.
          _appearanceTime = this.Game.Randomizer.Next(_lowerLimit, _upperLimit) + this.Game.ElapsedTime;
        }
      }

      return newObjects;
    }
  }
}
