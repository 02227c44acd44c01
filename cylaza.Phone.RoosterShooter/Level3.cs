/*
 * Defines a score-based level with a finishing score of 65 and the targets it spawns. LevelName is
 * the key under which the best score is saved and read back. CreateLifeTimeManagers builds a new
 * keyed set of spawners on each call and returns it to the base level class.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Media;
using Microsoft.Xna.Framework.Input;
using Cylaza.Phone.GameEngine;
using Microsoft.Phone.Shell;

namespace cylaza.Phone.RoosterShooter
{
    public sealed class Level3 : RoosterShooterLevel
    {

        #region Constructors

        public Level3(Cylaza.Phone.GameEngine.Game game)
            : base(game)
        {
        }



        #endregion

        #region Properties
        public override string LevelName
        {
            get { return "Level3"; }
        }

        public override int FinishingScore
        { get { return 65; } }

        public override int MaximumAchievedScore
        {
            // Both accessors pass LevelName, so the getter reads back the value the setter stored
            // under that same key.
            get { return RetrieveMaximumAchievedScore(LevelName); }
            set { SaveMaximumAchievedScore(LevelName, value); }
        }
        #endregion

        #region Methods



        protected override Dictionary<string, ILifeTimeManager> CreateLifeTimeManagers()
        {
            Dictionary<string, ILifeTimeManager> results = new Dictionary<string, ILifeTimeManager>();


            // The Halloween spawner is added only while the app reports Halloween time, so the
            // result holds ten entries then and nine otherwise.
            if (((App)App.Current).IsHalloweenTime)
            {
                results.Add("eventHalloweenTarget", new RandomTimeLifeTimeManager<HalloweenTarget>(Game, 1, 10, 15));
            }

            // Keys must be unique, because Dictionary.Add throws on a duplicate key. The second
            // argument of the score-based entries rises in list order, from 0 to 57, and all of
            // these stay below FinishingScore of 65.
            results.Add("first", new ScoreBasedLifeTimeManager<RoosterWhiteHorizontal>(Game, 0, 1));
            results.Add("firstver", new ScoreBasedLifeTimeManager<RoosterBrownHorizontal>(Game, 2, 1));
            results.Add("police", new ScoreBasedLifeTimeManager<RoosterPoliceHorizontal>(Game, 9, 2));
            results.Add("third", new ScoreBasedLifeTimeManager<RoosterBrownHorizontal>(Game, 14, 1));
            results.Add("police2", new ScoreBasedLifeTimeManager<RoosterPoliceHorizontal>(Game, 22, 2));
            results.Add("fourth", new ScoreBasedLifeTimeManager<RoosterWhiteHorizontal>(Game, 29, 2));
            results.Add("fifth", new ScoreBasedLifeTimeManager<RoosterBrownHorizontal>(Game, 38, 1));
            results.Add("police3", new ScoreBasedLifeTimeManager<RoosterPoliceWhiteHorizontal>(Game, 43, 1));
            results.Add("sixth", new ScoreBasedLifeTimeManager<RoosterWhiteHorizontal>(Game, 57, 1));

            return results;
        }



        #endregion
    }
}
