/*
 * Defines time-mode level 7: a finishing score of 75, a best score stored under the level name,
 * the same "Hintergrund3" background as level 6, and thirteen named spawners, fourteen during
 * Halloween time, that mix score-based and random-time managers for brown, white and police
 * roosters and a flying pig.
 */
using System.Collections.Generic;
using System.Windows;
using Cylaza.Phone.GameEngine;
using System.IO.IsolatedStorage;

namespace cylaza.Phone.RoosterShooter
{
    public sealed class Level7 : RoosterShooterLevel
    {

        public Level7(Cylaza.Phone.GameEngine.Game game)
            : base(game)
        { }

        public override string LevelName
        {
            get { return "Level7"; }
        }

        public override int FinishingScore
        {
            get { return 75; }
        }

        /// <summary>
        /// Both accessors hand "Level7" to the base store, so reads and writes stay on the same
        /// key.
        /// </summary>
        public override int MaximumAchievedScore
        {
            get
            {
                return RetrieveMaximumAchievedScore(LevelName);
            }
            set
            {
                SaveMaximumAchievedScore(LevelName, value);
            }
        }

        protected override Texture2D CreateBackground()
        {
            return new Texture2D(Game, Game.ContentManager.Load<Microsoft.Xna.Framework.Graphics.Texture2D>("Hintergrund3"));
        }

        protected override Dictionary<string, ILifeTimeManager> CreateLifeTimeManagers()
        {
            // Keys only need to be unique for Dictionary.Add; names such as "second" and "fifth"
            // are skipped without effect.
            var lifeTimeManagers = new Dictionary<string, ILifeTimeManager>();

            // The Halloween spawner is added only while the app flag is set.
            if (((App)Application.Current).IsHalloweenTime)
            {
                lifeTimeManagers.Add("eventHalloweenTarget", new RandomTimeLifeTimeManager<HalloweenTarget>(Game, 1, 10, 15));
            }

            lifeTimeManagers.Add("first", new ScoreBasedLifeTimeManager<RoosterBrownHorizontal>(Game, 0, 2));
            lifeTimeManagers.Add("third", new RandomTimeLifeTimeManager<FlyingPigHorizontal>(Game, 1, 5, 20));
            lifeTimeManagers.Add("police", new RandomTimeLifeTimeManager<RoosterPoliceBrownVertical>(Game, 13, 45, 55));
            lifeTimeManagers.Add("fourth", new RandomTimeLifeTimeManager<RoosterWhiteSide>(Game, 1, 5, 15));
            lifeTimeManagers.Add("police2", new RandomTimeLifeTimeManager<RoosterPoliceBrownSide>(Game, 1, 5, 30));
            lifeTimeManagers.Add("sixth", new ScoreBasedLifeTimeManager<RoosterWhiteHorizontal>(Game, 23, 3));
            lifeTimeManagers.Add("police3", new RandomTimeLifeTimeManager<RoosterPoliceBrownVertical>(Game, 1, 5, 30));
            lifeTimeManagers.Add("seventh", new ScoreBasedLifeTimeManager<RoosterWhiteHorizontal>(Game, 48, 2));
            lifeTimeManagers.Add("eighth", new ScoreBasedLifeTimeManager<RoosterBrownHorizontal>(Game, 70, 2));
            lifeTimeManagers.Add("police4", new ScoreBasedLifeTimeManager<RoosterPoliceHorizontal>(Game, 78, 1));
            lifeTimeManagers.Add("ninth", new RandomTimeLifeTimeManager<RoosterWhiteVertical>(Game, 1, 5, 30));
            // RoosterPoliceWhiteHorizontal costs the player one health point each time one is
            // destroyed.
            lifeTimeManagers.Add("police5", new ScoreBasedLifeTimeManager<RoosterPoliceWhiteHorizontal>(Game, 94, 1));
            lifeTimeManagers.Add("police6", new ScoreBasedLifeTimeManager<RoosterPoliceHorizontal>(Game, 100, 1));

            return lifeTimeManagers;
        }




    }
}
