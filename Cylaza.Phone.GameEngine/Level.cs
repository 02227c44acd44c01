/*
 * Runs a level as a drawable component that owns its background, a keyed set of lifetime managers
 * and the list of visual objects they spawn. Initialize asks the subclass for the background and
 * the managers, then initializes each manager. Every Update first collects instances from the
 * active managers into Objects, then updates all objects. Draw paints the background and then the
 * objects. Clean disposes the managers and the objects and nulls both collections, so the level
 * cannot be updated or drawn afterwards.
 */
using Microsoft.Xna.Framework;
using System.Collections.Generic;
using System.Linq;

namespace Cylaza.Phone.GameEngine
{
    public abstract class Level : DrawableGameComponent
    {
        #region Private_Fields

        protected Texture2D Background { get; set; }

        #endregion Private_Fields

        #region Protected_Methods

        /// <summary>
        /// Starts as an empty dictionary from the constructor and is replaced only by a non-null
        /// result of CreateLifeTimeManagers.
        /// </summary>
        protected internal Dictionary<string, ILifeTimeManager> LifeTimeManagers { get; private set; }
        protected internal abstract Texture2D CreateBackground();
        protected internal abstract Dictionary<string, ILifeTimeManager> CreateLifeTimeManagers();

        #endregion Protected_Methods

        public Level(Game game): base(game)
        {
            LifeTimeManagers = new Dictionary<string, ILifeTimeManager>();
            Objects = new List<VisualObject>();
            CurrentScore = 0;
        }

        #region Properties

        /// <summary>
        /// The text name of this level.
        /// </summary>
        public virtual string LevelName { get; set; }

        /// <summary>
        /// The current score.
        /// </summary>
        public virtual int CurrentScore { get; set; }

        /// <summary>
        /// The finishing score for this level.
        /// </summary>
        public virtual int FinishingScore { get; set; }

        public virtual int MaximumAchievedScore { get; set; }

        public List<VisualObject> Objects { get; private set; }

        #endregion Properties

        #region Private_Methods

        private void CreateObjects()
        {
            // Inactive managers are skipped. A manager that returns null, as
            // ScoreBasedLifeTimeManager does when it only recycles, adds nothing, so Objects grows
            // only by freshly created instances.
            var activeLifeTimeManagers = LifeTimeManagers.Values.Where(activeManager => activeManager.Active);
            foreach (var activeLifeTimeManager in activeLifeTimeManagers)
            {
                var createdInstances = activeLifeTimeManager.CreateInstances();
                if (createdInstances != null)
                {
                    Objects.AddRange(createdInstances);
                }   
            }
        }

        protected override void Clean()
        {
            foreach (var spawningManager in LifeTimeManagers.Values)
            {
                spawningManager.Dispose();
            }
            LifeTimeManagers = null;

            foreach (var spawningObject in Objects)
            {
                spawningObject.Dispose();
            }
            Objects = null;
        }

        #endregion Private_Methods

        #region Overrides

        public override void Initialize()
        {
            // Initialize must run before Draw, since Background stays null until here.
            Background = CreateBackground();

            var createdSpawners = CreateLifeTimeManagers();
            if (createdSpawners != null)
            {
                LifeTimeManagers = createdSpawners;
            }

            foreach (var spawningManager in LifeTimeManagers.Values)
            {
                spawningManager.Initialize();
            }
        }

        public override void Update(int gameTime)
        {
            CreateObjects();

            // A copy is iterated so that an object's Update can change Objects without breaking
            // the enumeration.
            foreach (var spawningObject in Objects.ToList())
            {
                spawningObject.Update(gameTime);
            }
        }

        public override void Draw(int gameTime)
        {
            Background.Draw(gameTime);

            foreach (var spawningObject in Objects)
            {
                spawningObject.Draw(gameTime);
            }
        }

        #endregion Overrides
    }
}
