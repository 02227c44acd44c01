/*
 * Defines the endless level: a finishing score of 200, a best score saved under LevelName, and
 * fourteen spawners, with a fifteenth added at Halloween. The constructor resets the game's
 * elapsed time before play begins. The spawners are built fresh on each CreateLifeTimeManagers
 * call.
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
    public sealed class LevelEndless1 : RoosterShooterLevel
    {

        #region Constructors

        public LevelEndless1(Cylaza.Phone.GameEngine.Game game)
            : base(game)
        {
            // The shared game's elapsed time is reset to 0 each time this level is constructed, so
            // any earlier run's time is cleared.
            App.Game.ElapsedTime = 0;
        }

        #endregion

        #region Properties

        public override string LevelName
        {
            get { return "LevelEndless1"; }
        }

        public override int FinishingScore
        { get { return 200; } }

        public override int MaximumAchievedScore
        {
            // Reads and writes the best score under the LevelName key, so both accessors refer to
            // the same stored value.
            get { return RetrieveMaximumAchievedScore(LevelName); }
            set { SaveMaximumAchievedScore(LevelName, value); }
        }
        #endregion

        #region Methods




        protected override Dictionary<string, ILifeTimeManager> CreateLifeTimeManagers()
        {
            //Here are the time obects created
            Dictionary<string, ILifeTimeManager> results = new Dictionary<string, ILifeTimeManager>();


            // The seasonal Halloween target joins the set only while the app reports Halloween
            // time.
            if (((App)App.Current).IsHalloweenTime)
            {
                results.Add("eventHalloweenTarget", new RandomTimeLifeTimeManager<HalloweenTarget>(Game, 1, 10, 15));
            }

            // The score-based second argument climbs in list order, from 0 through 3, 10, 25, 50,
            // 80, 100, 140, 180, 245, 305 and 387 up to 407. The key "seven" is the only
            // random-time rooster and passes 1, 4, 15. All keys must be distinct, because
            // Dictionary.Add throws on a repeat.
            results.Add("first", new ScoreBasedLifeTimeManager<RoosterWhiteHorizontal>(Game, 0, 2));
            results.Add("second", new ScoreBasedLifeTimeManager<RoosterBrownHorizontal>(Game, 3, 2));
            results.Add("police", new ScoreBasedLifeTimeManager<RoosterPoliceHorizontal>(Game, 10, 1));
            results.Add("third", new ScoreBasedLifeTimeManager<RoosterBrownHorizontal>(Game, 25, 3));
            results.Add("fourth", new ScoreBasedLifeTimeManager<RoosterWhiteHorizontal>(Game, 50, 2));
            results.Add("police1", new ScoreBasedLifeTimeManager<RoosterPoliceHorizontal>(Game, 80, 3));
            results.Add("fifth", new ScoreBasedLifeTimeManager<RoosterWhiteHorizontal>(Game, 100, 2));
            results.Add("six", new ScoreBasedLifeTimeManager<RoosterBrownHorizontal>(Game, 140, 2));
            results.Add("police2", new ScoreBasedLifeTimeManager<RoosterPoliceHorizontal>(Game, 180, 2));
            results.Add("seven", new RandomTimeLifeTimeManager<RoosterWhiteSide>(Game, 1, 4, 15));
            results.Add("police3", new ScoreBasedLifeTimeManager<RoosterPoliceHorizontal>(Game, 245, 1));
            results.Add("police4", new ScoreBasedLifeTimeManager<RoosterPoliceHorizontal>(Game, 305, 1));
            results.Add("police5", new ScoreBasedLifeTimeManager<RoosterPoliceHorizontal>(Game, 387, 1));
            results.Add("police6", new ScoreBasedLifeTimeManager<RoosterPoliceHorizontal>(Game, 407, 1));

            return results;
        }




        #endregion
    }
}
