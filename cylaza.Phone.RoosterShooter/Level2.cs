/*
 * A level with a finishing score of 60 that builds its spawn table as a dictionary of lifetime
 * managers, each keyed by a name that is unique within the level. Its name is the key under which
 * the base class stores the best score, and GameOverPage reads the number at its end to choose the
 * next level, so the name, score target and spawn table together define the level.
 */
using System.Collections.Generic;
using System.Windows;
using Cylaza.Phone.GameEngine;
using Microsoft.Xna.Framework;

namespace cylaza.Phone.RoosterShooter
{
    public sealed class Level2 : RoosterShooterLevel
    {
        public Level2(Cylaza.Phone.GameEngine.Game game)
            : base(game)
        {
        }

        /// <summary>
        /// GameOverPage strips "Level" from this name and adds 1 for Next Level, so "Level2" leads
        /// to level 3; renaming it also changes where the best score is stored.
        /// </summary>
        public override string LevelName
        {
            get { return "Level2"; }
        }

        /// <summary>
        /// GameOverPage offers Next Level only once the stored best reaches 60, and shows the
        /// result as points/60.
        /// </summary>
        public override int FinishingScore
        {
            get
            {
                return 60;
            }
        }

        /// <summary>
        /// Nothing is cached here; each get or set goes through the base helpers under LevelName.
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

        /// <summary>
        /// Spawns are denser than in Level1, with police birds at 5, 25 and 42. The last white
        /// rooster appears at 51, after the finishing score of 60 comes into reach.
        /// </summary>
        protected override Dictionary<string, ILifeTimeManager> CreateLifeTimeManagers()
        {
            var lifeTimeManagers = new Dictionary<string, ILifeTimeManager>();

           
            // Without the event flag the table holds nine entries; with it, ten.
            if (((App)Application.Current).IsHalloweenTime)
            {
                lifeTimeManagers.Add("eventHalloweenTarget", new RandomTimeLifeTimeManager<HalloweenTarget>(Game, 1, 10, 15)); //random target
            }

            lifeTimeManagers.Add("first", new ScoreBasedLifeTimeManager<RoosterWhiteHorizontal>(Game, 0, 1));
            lifeTimeManagers.Add("police", new ScoreBasedLifeTimeManager<RoosterPoliceHorizontal>(Game, 5, 1));
            // Brown roosters join at 7, 15 and 33, white ones at 0, 23 and 51.
            lifeTimeManagers.Add("second", new ScoreBasedLifeTimeManager<RoosterBrownHorizontal>(Game, 7, 1));
            lifeTimeManagers.Add("third", new ScoreBasedLifeTimeManager<RoosterBrownHorizontal>(Game, 15, 1));
            lifeTimeManagers.Add("fourth", new ScoreBasedLifeTimeManager<RoosterWhiteHorizontal>(Game, 23, 1));
            lifeTimeManagers.Add("police2", new ScoreBasedLifeTimeManager<RoosterPoliceHorizontal>(Game, 25, 1));
            lifeTimeManagers.Add("fifth", new ScoreBasedLifeTimeManager<RoosterBrownHorizontal>(Game, 33, 1));
            lifeTimeManagers.Add("police3", new ScoreBasedLifeTimeManager<RoosterPoliceHorizontal>(Game, 42, 1));
            // Dictionary keys must stay unique; a duplicate key makes Add throw when the level is
            // created.
            lifeTimeManagers.Add("sixth", new ScoreBasedLifeTimeManager<RoosterWhiteHorizontal>(Game, 51, 1));
           
            return lifeTimeManagers;
        }
    }
}
