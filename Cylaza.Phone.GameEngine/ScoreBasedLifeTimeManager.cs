using System;
using System.Collections.Generic;
using System.Linq;

namespace Cylaza.Phone.GameEngine
{
    /// <summary>
    /// Spawns up to a fixed number of T once the level score reaches a threshold, then keeps
    /// reusing those same instances instead of creating more.
    /// </summary>
    public class ScoreBasedLifeTimeManager<T> : LifeTimeManager
        where T : VisualObject, new()
    {
        #region Fields

        private List<VisualObject> _objects = new List<VisualObject>();
        private readonly int _score;
        private readonly int _objectCount;
        private bool _recycleObjects = true;

        #endregion Fields

        #region Constructors

        public ScoreBasedLifeTimeManager(Game game, int score, int objectCount)
            : base(game)
        {
            this._score = score;
            this._objectCount = objectCount;
        }

        #endregion Constructors

        #region Properties

        /// <summary>
        /// Boolean to show if the objects will be reactivated (recycled) or not.
        /// By default the objects are recycled.
        /// </summary>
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

        #endregion Properties

        #region Methods

        /// <summary>
        /// Recycles the deactivated objects.
        /// </summary>
        /// <param name="deactivatedObjects">The deactivated objects.</param>
        private void ReactivateObjects(IEnumerable<VisualObject> deactivatedObjects)
        {
            foreach (var deactivatedObject in deactivatedObjects)
            {
                deactivatedObject.Initialize();
            }
        }

        /// <summary>
        /// Creates new objects of the created type.
        /// </summary>
        /// <returns>A list of newly created objects.</returns>
        private List<VisualObject> CreateNewInstances()
        {
            List<VisualObject> list = new List<VisualObject>();
            // Only the shortfall is created, so a count of zero or less creates nothing; with
            // objectCount 5 and an empty pool this makes 5.
            var remainingObjectsCount = this._objectCount - this._objects.Count;
            for (int i = 0; i < remainingObjectsCount; ++i)
            {
                list.Add(this.CreateInstance());
            }
            // Adding to the pool makes later calls take the recycle branch, so instances are
            // created at most once.
            this._objects.AddRange(list);
            return list;
        }

        /// <summary>
        /// Creates a new instance of the created type and initializes it.
        /// </summary>
        /// <returns>Newly created object.</returns>
        protected virtual T CreateInstance()
        {
            T instance = new T
            {
                Game = this.Game,
            };
            instance.Initialize();
            return instance;
        }

        #endregion Methods

        #region Overrides

        public override List<VisualObject> CreateInstances()
        {
            List<VisualObject> createdInstances = null;
            // Creation waits for the score threshold; until it is reached the pool stays empty and
            // the recycle branch has nothing to reactivate.
            if (_objects.Count == 0 && Game.CurrentMode.Level.CurrentScore >= _score)
            {
                createdInstances = CreateNewInstances();
            }
            else if (_recycleObjects)
            {
                // The query is lazy and runs while ReactivateObjects loops, picking up every
                // object that went inactive since the last call.
                var deactivatedObjects = _objects.Where(deactivatedObject => !deactivatedObject.Active);
                ReactivateObjects(deactivatedObjects);
            }
            // Null means nothing new was created; recycled objects are already in the level's list
            // and must not be added again.
            return createdInstances;
        }

        #endregion Overrides
    }
}
