/*
 * Defines a level with a finishing score of 70, keyed by LevelName for saving its best score. Its
 * spawner set mixes score-based horizontal roosters with three random-time vertical ones. Each
 * call to CreateLifeTimeManagers builds a new keyed dictionary for the base level.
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
    public sealed class Level4 : RoosterShooterLevel
    {

        #region Constructors

        public Level4(Cylaza.Phone.GameEngine.Game game)
            : base(game)
        {
        }



        #endregion

        #region Properties
        public override string LevelName
        {
            get { return "Level4"; }
        }

        public override int FinishingScore
        { get { return 70; } }

        public override int MaximumAchievedScore
        {
            // The getter and setter share the LevelName key, so a saved best score is read back
            // under the same name.
            get { return RetrieveMaximumAchievedScore(LevelName); }
            set { SaveMaximumAchievedScore(LevelName, value); }
        }
        #endregion

        #region Methods



        protected override Dictionary<string, ILifeTimeManager> CreateLifeTimeManagers()
        {
            //Here are the time obects created
            Dictionary<string, ILifeTimeManager> results = new Dictionary<string, ILifeTimeManager>();


            // The seasonal target is added only during Halloween time, which gives thirteen
            // entries instead of twelve.
            if (((App)App.Current).IsHalloweenTime)
            {
                results.Add("eventHalloweenTarget", new RandomTimeLifeTimeManager<HalloweenTarget>(Game, 1, 10, 15));
            }

            // The second argument of the score-based entries climbs in list order: 0, 7, 15, 23,
            // 31, 51, 64, 79, 88.
            results.Add("first", new ScoreBasedLifeTimeManager<RoosterWhiteHorizontal>(Game, 0, 2));
            results.Add("second", new ScoreBasedLifeTimeManager<RoosterBrownHorizontal>(Game, 7, 1));
            results.Add("police", new ScoreBasedLifeTimeManager<RoosterPoliceHorizontal>(Game, 15, 1));
            results.Add("third", new ScoreBasedLifeTimeManager<RoosterBrownHorizontal>(Game, 23, 1));
            results.Add("police2", new ScoreBasedLifeTimeManager<RoosterPoliceHorizontal>(Game, 31, 1));
            // The vertical roosters use random-time spawners that all pass the same 1, 5, 30.
            // Their keys sit between score-based keys, and every key must differ or Add throws.
            results.Add("fourth", new RandomTimeLifeTimeManager<RoosterWhiteVertical>(Game, 1, 5, 30));
            results.Add("fifth", new ScoreBasedLifeTimeManager<RoosterBrownHorizontal>(Game, 51, 1));
            results.Add("police3", new RandomTimeLifeTimeManager<RoosterPoliceBrownVertical>(Game, 1, 5, 30));
            results.Add("sixth", new ScoreBasedLifeTimeManager<RoosterWhiteHorizontal>(Game, 64, 1));
            results.Add("police4", new RandomTimeLifeTimeManager<RoosterPoliceWhiteVertical>(Game, 1, 5, 30));
            results.Add("seventh", new ScoreBasedLifeTimeManager<RoosterWhiteHorizontal>(Game, 79, 2));
            results.Add("police5", new ScoreBasedLifeTimeManager<RoosterPoliceWhiteHorizontal>(Game, 88, 1));


            return results;
        }



        #endregion
    }
}
