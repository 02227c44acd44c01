/*
 * Defines a short level with a finishing score of 55, whose best score is stored under its own
 * name. Its lifetime-manager dictionary starts with a RoosterWhiteHorizontal entry at 0. Brown,
 * white and police score-based entries follow in ascending order of their first numbers, with two
 * random-time entries mixed in. A Halloween target is placed at the front when the app reports
 * Halloween time.
 */
using System.Collections.Generic;
using System.Windows;
using Cylaza.Phone.GameEngine;

namespace cylaza.Phone.RoosterShooter
{
    public sealed class LevelReload1 : RoosterShooterLevel
    {
        public LevelReload1(Cylaza.Phone.GameEngine.Game game)
            : base(game)
        {
        }

        public override string LevelName
        {
            get { return "LevelReload1"; }
        }

        public override int FinishingScore
        {
            get { return 55; }
        }

        public override int MaximumAchievedScore
        {
            // The get and set share LevelName as the storage key, so both act on the same saved
            // value.
            get { return RetrieveMaximumAchievedScore(LevelName); }
            set { SaveMaximumAchievedScore(LevelName, value); }
        }

        protected override Dictionary<string, ILifeTimeManager> CreateLifeTimeManagers()
        {
            var lifeTimeMgrs = new Dictionary<string, ILifeTimeManager>();

            // IsHalloweenTime is checked every time the dictionary is built, and the target is
            // only added while it is true.
            if (((App)Application.Current).IsHalloweenTime)
            {
                lifeTimeMgrs.Add(
                 "eventHalloweenTarget",
                 new RandomTimeLifeTimeManager<HalloweenTarget>(Game, 1, 10, 15));
            }

            // With first number 0, this is the lowest score-based entry in the level.
            lifeTimeMgrs.Add(
            "first",
            new ScoreBasedLifeTimeManager<RoosterWhiteHorizontal>(
                Game,
                0,
                1));

            lifeTimeMgrs.Add(
                "second",
                new ScoreBasedLifeTimeManager<RoosterBrownHorizontal>(
                    Game,
                    8,
                    2));
            lifeTimeMgrs.Add(
                "police",
                new ScoreBasedLifeTimeManager<RoosterPoliceHorizontal>(
                    Game,
                    16,
                    1));
            // A random-time entry with values 1, 5 and 15, the narrowest range among this level's
            // random entries.
            lifeTimeMgrs.Add(
                "police2",
                new RandomTimeLifeTimeManager<RoosterPoliceBrownVertical>(
                    Game,
                    1,
                    5,
                    15));
            lifeTimeMgrs.Add(
                "third",
                new ScoreBasedLifeTimeManager<RoosterBrownHorizontal>(
                    Game,
                    34,
                    1));
            lifeTimeMgrs.Add(
                "fourth",
                new ScoreBasedLifeTimeManager<RoosterWhiteHorizontal>(
                    Game,
                    47,
                    1));
            // From here on, the score-based first numbers 58, 79, 90 and 112 lie above the
            // FinishingScore of 55.
            lifeTimeMgrs.Add(
                "police3",
                new ScoreBasedLifeTimeManager<RoosterPoliceWhiteHorizontal>(
                    Game,
                    58,
                    3));
            // Unlike the other random-time entries here, this one's middle value is 0.
            lifeTimeMgrs.Add(
                "fifth",
                new RandomTimeLifeTimeManager<RoosterWhiteVertical>(
                    Game,
                    1,
                    0,
                    20));
            lifeTimeMgrs.Add(
                "six",
                new ScoreBasedLifeTimeManager<RoosterBrownHorizontal>(
                    Game,
                    79,
                    1));
            lifeTimeMgrs.Add(
                "police4",
                new ScoreBasedLifeTimeManager<RoosterPoliceHorizontal>(
                    Game,
                    90,
                    1));
            lifeTimeMgrs.Add(
                "police5",
                new ScoreBasedLifeTimeManager<RoosterPoliceWhiteHorizontal>(
                    Game,
                    112,
                    1));

            // The dictionary holds 11 entries, or 12 with the Halloween target.
            return lifeTimeMgrs;
        }
    }
}
