/*
 * Defines the seventh endless-mode level: the name its best score is saved under, the 800-point
 * finishing score that LevelPage uses for unlocking and cups, the background texture, and the
 * spawn managers for its targets. The base level class calls the Create methods. The managers come
 * back keyed by name, and a Halloween target manager is added only while the app reports Halloween
 * time.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Cylaza.Phone.GameEngine;
using cylaza.Phone.RoosterShooter;

namespace cylaza.Phone.RoosterShooter
{
    public sealed class LevelEndless7 : RoosterShooterLevel
    {
        /// <summary>
        /// App.Game is one shared instance, and LevelPage builds every endless level just to draw
        /// its buttons, so simply listing the levels also clears ElapsedTime.
        /// </summary>
        public LevelEndless7(Cylaza.Phone.GameEngine.Game game)
            : base(game)
        {
              // set time value to zero
            App.Game.ElapsedTime = 0;
        }

        /// <summary>
        /// Returns unique name of level for savegame
        /// </summary>
        public override string LevelName
        {
            // This string is the storage key for the best score and also the button tag that
            // LevelPage parses. Stripping LevelEndless leaves 7, which becomes LevelNumber, so
            // renaming it breaks both saved scores and level selection.
            get { return "LevelEndless7"; }
        }

        /// <summary>
        /// Return finishing score.
        /// </summary>
        public override int FinishingScore
        {
            // With 800, LevelPage shows bronze from 800, silver from 1200 and gold from 1400. It
            // unlocks the next endless button only once the best score here reaches 800.
            get { return 800; }
        }

        /// <summary>
        /// Return the actually maximum achieved score.
        /// </summary>
        public override int MaximumAchievedScore
        {
            get
            {
                // Reads and writes both go through the base class keyed by LevelName, so the
                // getter returns whatever the setter last stored under that name.
                return RetrieveMaximumAchievedScore(LevelName);
            }

            set
            {
                SaveMaximumAchievedScore(LevelName, value);
            }
        }

        protected override Cylaza.Phone.GameEngine.Texture2D CreateBackground()
        {
            // Loads the XNA texture through the content manager and wraps it in the engine's own
            // Texture2D type, which is why both names are fully qualified.
            return new Cylaza.Phone.GameEngine.Texture2D(Game, Game.ContentManager.Load<Microsoft.Xna.Framework.Graphics.Texture2D>("Hintergrund3"));
        }

        protected override Dictionary<string, ILifeTimeManager> CreateLifeTimeManagers()
        {
            Dictionary<string, ILifeTimeManager> lifeTimeManagers = new Dictionary<string, ILifeTimeManager>();

            // Keys must be unique because Dictionary.Add throws ArgumentException on a duplicate,
            // so each manager needs its own name even where the target type repeats.
            if (((App)System.Windows.Application.Current).IsHalloweenTime)
            {
                lifeTimeManagers.Add("eventHalloweenTarget", new RandomTimeLifeTimeManager<HalloweenTarget>(Game, 1, 10, 15));
            }

            lifeTimeManagers.Add("first", new ScoreBasedLifeTimeManager<RoosterBrownHorizontal>(Game, 0, 2));

            lifeTimeManagers.Add("second", new ScoreBasedLifeTimeManager<RoosterWhiteHorizontal>(Game, 0, 3));

            lifeTimeManagers.Add("third", new RandomTimeLifeTimeManager<RoosterRacerWhiteSide>(Game, 1, 10, 20));

            lifeTimeManagers.Add("police", new ScoreBasedLifeTimeManager<RoosterPoliceWhiteHorizontal>(Game, 23, 1));
            lifeTimeManagers.Add("police2", new ScoreBasedLifeTimeManager<RoosterPoliceHorizontal>(Game, 58, 1));

            lifeTimeManagers.Add("fourth", new RandomTimeLifeTimeManager<RoosterWhiteVertical>(Game, 1, 20, 30));

            lifeTimeManagers.Add("pig", new RandomTimeLifeTimeManager<FlyingPigHorizontal>(Game, 1, 60, 200));

            lifeTimeManagers.Add("fifth", new ScoreBasedLifeTimeManager<RoosterWhiteHorizontal>(Game, 169, 2));
            lifeTimeManagers.Add("police3", new ScoreBasedLifeTimeManager<RoosterPoliceWhiteHorizontal>(Game, 222, 2));

            lifeTimeManagers.Add("sixth", new ScoreBasedLifeTimeManager<RoosterBrownHorizontal>(Game, 345, 1));
            lifeTimeManagers.Add("seventh", new ScoreBasedLifeTimeManager<RoosterBrownHorizontal>(Game, 412, 1));
            lifeTimeManagers.Add("eigth", new ScoreBasedLifeTimeManager<RoosterBrownHorizontal>(Game, 489, 1));
            lifeTimeManagers.Add("ninth", new ScoreBasedLifeTimeManager<RoosterBrownHorizontal>(Game, 512, 1));


            lifeTimeManagers.Add("police4", new ScoreBasedLifeTimeManager<RoosterPoliceWhiteHorizontal>(Game, 603, 2));
            lifeTimeManagers.Add("police5", new ScoreBasedLifeTimeManager<RoosterPoliceWhiteHorizontal>(Game, 701, 1));
            lifeTimeManagers.Add("police6", new ScoreBasedLifeTimeManager<RoosterPoliceWhiteHorizontal>(Game, 802, 1));


            lifeTimeManagers.Add("tenth", new ScoreBasedLifeTimeManager<RoosterBrownHorizontal>(Game, 867, 1));

            lifeTimeManagers.Add("eleventh", new RandomTimeLifeTimeManager<RoosterWhiteSide>(Game, 1, 60, 200));


            return lifeTimeManagers;
        }
    }
}
