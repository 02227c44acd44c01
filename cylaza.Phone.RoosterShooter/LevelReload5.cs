/*
 * Defines a reload-mode level with a finishing score of 100, its best score keyed by LevelName,
 * and the same content background as the other reload level. Its spawner set is the largest here:
 * seventeen entries, with an eighteenth added at Halloween. It mixes score-based spawners with
 * random-time ones, including a thief and a racer rooster.
 */
using System.Collections.Generic;
using System.Windows;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Cylaza.Phone.GameEngine;

namespace cylaza.Phone.RoosterShooter
{
    public sealed class LevelReload5 : RoosterShooterLevel
    {

        #region Constructors

        public LevelReload5(Cylaza.Phone.GameEngine.Game game)
            : base(game)
        {

        }

        #endregion

        #region Properties

        public override string LevelName
        {
            get { return "LevelReload5"; }
        }

        public override int FinishingScore
        { get { return 100; } }

        public override int MaximumAchievedScore
        {
            // Both accessors use the LevelName key, so a saved best score is read back under the
            // same name.
            get { return RetrieveMaximumAchievedScore(LevelName); }
            set { SaveMaximumAchievedScore(LevelName, value); }
        }
        #endregion


        #region Methods

        protected override Cylaza.Phone.GameEngine.Texture2D CreateBackground()
        {
            // Loads "Hintergrund3" from content and wraps it in the engine texture type, which
            // replaces the base background.
            return new Cylaza.Phone.GameEngine.Texture2D(Game, Game.ContentManager.Load<Microsoft.Xna.Framework.Graphics.Texture2D>("Hintergrund3"));
        }


        protected override Dictionary<string, ILifeTimeManager> CreateLifeTimeManagers()
        {
            Dictionary<string, ILifeTimeManager> results = new Dictionary<string, ILifeTimeManager>();

            // The seasonal target is present only during Halloween time.
            if (((App)App.Current).IsHalloweenTime)
            {
                results.Add("eventHalloweenTarget", new RandomTimeLifeTimeManager<HalloweenTarget>(Game, 1, 10, 15));
            }

            // The thief spawner is added before the first rooster, but spawning order does not
            // follow from this position, because a Dictionary does not guarantee enumeration
            // order.
            results.Add("thief", new RandomTimeLifeTimeManager<RoosterThiefWhiteVertical>(Game, 1, 50, 70));

            // The score-based second argument rises in list order: 0, 13, 43, 56, 86, 99, 102, 123
            // and 143. The last four of these exceed FinishingScore of 100.
            results.Add("first", new ScoreBasedLifeTimeManager<RoosterBrownHorizontal>(Game, 0, 2));

            // The random-time entries pass 1 and then a pair of numbers, for example 45 and 80 for
            // the flying pig, or 8 and 16 for the side rooster.
            results.Add("second", new RandomTimeLifeTimeManager<FlyingPigHorizontal>(Game, 1, 45, 80));
            results.Add("third", new RandomTimeLifeTimeManager<RoosterWhiteSide>(Game, 1, 8, 16));
            results.Add("police", new ScoreBasedLifeTimeManager<RoosterPoliceHorizontal>(Game, 13, 1));
            results.Add("police2", new RandomTimeLifeTimeManager<RoosterPoliceBrownSide>(Game, 1, 10, 20));
            results.Add("fourth", new RandomTimeLifeTimeManager<RoosterWhiteVertical>(Game, 1, 15, 25));
            results.Add("police3", new ScoreBasedLifeTimeManager<RoosterPoliceBrownVertical>(Game, 43, 1));
            results.Add("fifth", new ScoreBasedLifeTimeManager<RoosterWhiteHorizontal>(Game, 56, 3));
            results.Add("police4", new RandomTimeLifeTimeManager<RoosterPoliceWhiteVertical>(Game, 1, 30, 50));

            results.Add("sixth", new RandomTimeLifeTimeManager<RoosterRacerWhiteSide>(Game, 1, 50, 70));
            results.Add("police5", new ScoreBasedLifeTimeManager<RoosterPoliceWhiteHorizontal>(Game, 86, 1));
            results.Add("seventh", new ScoreBasedLifeTimeManager<RoosterBrownHorizontal>(Game, 99, 2));
            results.Add("eighth", new ScoreBasedLifeTimeManager<RoosterWhiteHorizontal>(Game, 102, 2));
            results.Add("nineth", new RandomTimeLifeTimeManager<RoosterWhiteVertical>(Game, 1, 25, 40));
            results.Add("tenth", new ScoreBasedLifeTimeManager<RoosterBrownHorizontal>(Game, 123, 3));
            results.Add("police7", new ScoreBasedLifeTimeManager<RoosterPoliceWhiteHorizontal>(Game, 143, 2));

            return results;
        }




        #endregion




    }
}
