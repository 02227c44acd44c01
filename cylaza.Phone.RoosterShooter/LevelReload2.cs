/*
 * Defines a level with a finishing score of 70, whose best score is stored under its own name. It
 * builds a larger lifetime-manager dictionary than LevelReload1. Two score-based entries, one
 * white and one brown, start at 0. Later score-based entries rise through 8, 25, 44, 55, 70, 106
 * and 123, with random-time white, side and police entries interleaved. A Halloween target is
 * added first when the app reports Halloween time.
 */
using System.Collections.Generic;
using System.Windows;
using Cylaza.Phone.GameEngine;

namespace cylaza.Phone.RoosterShooter
{
    public sealed class LevelReload2 : RoosterShooterLevel
    {
        public LevelReload2(Cylaza.Phone.GameEngine.Game game)
            : base(game)
        {
        }

        public override string LevelName
        {
            get { return "LevelReload2"; }
        }

        public override int FinishingScore
        {
            get { return 70; }
        }

        public override int MaximumAchievedScore
        {
            // Reads and writes the best score under LevelName, so the key must stay unique among
            // levels.
            get { return RetrieveMaximumAchievedScore(LevelName); }
            set { SaveMaximumAchievedScore(LevelName, value); }
        }

        protected override Dictionary<string, ILifeTimeManager> CreateLifeTimeManagers()
        {
            var lifeTimeMgrs = new Dictionary<string, ILifeTimeManager>();

            // IsHalloweenTime is evaluated each time this method runs.
            if (((App)Application.Current).IsHalloweenTime)
            {
                lifeTimeMgrs.Add(
                 "eventHalloweenTarget",
                 new RandomTimeLifeTimeManager<HalloweenTarget>(Game, 1, 10, 15));
            }

            // "first" and "second" both use a first number of 0 and a last argument of 1, and
            // differ only in their rooster type.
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
                    0,
                    1));
            lifeTimeMgrs.Add(
                "police",
                new ScoreBasedLifeTimeManager<RoosterPoliceHorizontal>(
                    Game,
                    8,
                    1));
            lifeTimeMgrs.Add(
                "police2",
                new RandomTimeLifeTimeManager<RoosterPoliceBrownVertical>(
                    Game,
                    1,
                    10,
                    20));
            lifeTimeMgrs.Add(
                "third",
                new ScoreBasedLifeTimeManager<RoosterBrownHorizontal>(
                    Game,
                    25,
                    2));
            // Like "fifth" in LevelReload1, this random-time entry has a middle value of 0, here
            // with 15 as the last value.
            lifeTimeMgrs.Add(
                "fourth",
                new RandomTimeLifeTimeManager<RoosterWhiteSide>(
                    Game,
                    1,
                    0,
                    15));
            lifeTimeMgrs.Add(
                "fifth",
                new ScoreBasedLifeTimeManager<RoosterWhiteHorizontal>(
                    Game,
                    44,
                    1));
            lifeTimeMgrs.Add(
                "police3",
                new ScoreBasedLifeTimeManager<RoosterPoliceWhiteHorizontal>(
                    Game,
                    55,
                    1));
            lifeTimeMgrs.Add(
                "six",
                new RandomTimeLifeTimeManager<RoosterWhiteVertical>(
                    Game,
                    1,
                    20,
                    30));
            // The first number of "seventh", 70, equals the FinishingScore.
            lifeTimeMgrs.Add(
                "seventh",
                new ScoreBasedLifeTimeManager<RoosterBrownHorizontal>(
                    Game,
                    70,
                    1));
            // The two random-time entries "police4" and "eigth" use the overlapping ranges 15 to
            // 25 and 10 to 20.
            lifeTimeMgrs.Add(
                "police4",
                new RandomTimeLifeTimeManager<RoosterPoliceWhiteVertical>(
                    Game,
                    1,
                    15,
                    25));
            lifeTimeMgrs.Add(
                "eigth",
                new RandomTimeLifeTimeManager<RoosterWhiteVertical>(
                    Game,
                    1,
                    10,
                    20));
            // The first numbers 106 and 123 of the last two entries lie above the FinishingScore
            // of 70.
            lifeTimeMgrs.Add(
                "police5",
                new ScoreBasedLifeTimeManager<RoosterPoliceHorizontal>(
                    Game,
                    106,
                    2));
            lifeTimeMgrs.Add(
                "police6",
                new ScoreBasedLifeTimeManager<RoosterPoliceWhiteHorizontal>(
                    Game,
                    123,
                    2));

            // The dictionary holds 14 entries, or 15 with the Halloween target.
            return lifeTimeMgrs;
        }
    }
}
