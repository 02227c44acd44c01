/*
 * Defines level 5: a finishing score of 80, a best score kept under "Level5", the "Hintergrund3"
 * background, and the named lifetime managers for its targets. The managers are collected in one
 * dictionary. A HalloweenTarget manager is added first, and only while the app reports Halloween
 * time, giving 14 entries instead of 13.
 */
using System.Collections.Generic;
using System.Windows;
using Cylaza.Phone.GameEngine;
namespace cylaza.Phone.RoosterShooter
{
    public sealed class Level5 : RoosterShooterLevel
    {
        public Level5(Cylaza.Phone.GameEngine.Game game) : base(game) { }

        public override string LevelName { get { return "Level5"; } }
        public override int FinishingScore { get { return 80; } }

        public override int MaximumAchievedScore
        {
            // The getter and setter both use LevelName, so reads and writes go through the same
            // key string.
            get { return RetrieveMaximumAchievedScore(LevelName); }
            set { SaveMaximumAchievedScore(LevelName, value); }
        }

        protected override Texture2D CreateBackground() { return new Texture2D(Game, Game.ContentManager.Load<Microsoft.Xna.Framework.Graphics.Texture2D>("Hintergrund3")); }

        protected override Dictionary<string, ILifeTimeManager> CreateLifeTimeManagers()
        {
            // Dictionary.Add throws on a repeated key, so every manager needs its own name, such
            // as "police3".
            var ltManagers = new Dictionary<string, ILifeTimeManager>();

            if ((Application.Current as App).IsHalloweenTime)
            {
                ltManagers.Add("eventHalloweenTarget", new RandomTimeLifeTimeManager<HalloweenTarget>(Game, 1, 10, 15));
            }

            ltManagers.Add("first", new ScoreBasedLifeTimeManager<RoosterWhiteHorizontal>(Game, 0, 2));
            ltManagers.Add("second", new RandomTimeLifeTimeManager<RoosterWhiteVertical>(Game, 1, 5, 20));
            ltManagers.Add("police", new ScoreBasedLifeTimeManager<RoosterPoliceHorizontal>(Game, 5, 1));
            // "third", "fourth" and "eighth" all use RoosterBrownHorizontal, through separate
            // managers with different second arguments.
            ltManagers.Add("third", new ScoreBasedLifeTimeManager<RoosterBrownHorizontal>(Game, 11, 1));
            ltManagers.Add("fourth", new ScoreBasedLifeTimeManager<RoosterBrownHorizontal>(Game, 21, 1));
            ltManagers.Add("police2", new ScoreBasedLifeTimeManager<RoosterPoliceHorizontal>(Game, 33, 1));
            ltManagers.Add("fifth", new ScoreBasedLifeTimeManager<RoosterWhiteHorizontal>(Game, 45, 1));
            ltManagers.Add("police3", new RandomTimeLifeTimeManager<RoosterPoliceBrownVertical>(Game, 1, 5, 25));
            ltManagers.Add("sixth", new ScoreBasedLifeTimeManager<RoosterWhiteHorizontal>(Game, 64, 1));
            ltManagers.Add("seventh", new RandomTimeLifeTimeManager<FlyingPigHorizontal>(Game, 1, 5, 55));
            ltManagers.Add("police4", new ScoreBasedLifeTimeManager<RoosterPoliceHorizontal>(Game, 78, 1));
            ltManagers.Add("police5", new RandomTimeLifeTimeManager<RoosterPoliceBrownVertical>(Game, 1, 5, 30));
            ltManagers.Add("eighth", new ScoreBasedLifeTimeManager<RoosterBrownHorizontal>(Game, 84, 2));

            return ltManagers;
        }
    }
}
