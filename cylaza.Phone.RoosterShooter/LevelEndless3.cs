/*
 * Defines endless level 3: building it resets the shared game clock, its best score is stored
 * under the level name, and it creates fourteen named spawners, fifteen during Halloween time,
 * that mix score-based and random-time managers for white, brown, racer and police roosters, with
 * a score target of 400.
 */
using System.Collections.Generic;
using Cylaza.Phone.GameEngine;
using System.IO.IsolatedStorage;
using System.Windows;
using Microsoft.Xna.Framework;
namespace cylaza.Phone.RoosterShooter
{
    public sealed class LevelEndless3 : RoosterShooterLevel
    {
        public LevelEndless3(Cylaza.Phone.GameEngine.Game game)
            : base(game)
        {
            // Uses the static App.Game rather than the game argument, and runs only after
            // base(game) has finished.
            App.Game.ElapsedTime = 0; // start the game by random, not with the last Elapsed Time
        }

        public override string LevelName
        {
            get { return "LevelEndless3"; }
        }

        public override int FinishingScore
        {
            // EndlessMode.CheckGameOver does not read this value; there the game stops only when
            // health is 0.
            get { return 400; }
        }

        public override int MaximumAchievedScore
        {
            get
            {
                // Getter and setter both pass "LevelEndless3" to the base store, so they share one
                // key.
                return RetrieveMaximumAchievedScore(LevelName);
            }
            set
            {
                SaveMaximumAchievedScore(LevelName, value);
            }
        }

        protected override Dictionary<string, ILifeTimeManager> CreateLifeTimeManagers()
        {
            // Dictionary.Add throws ArgumentException on a repeated key, so each new spawner needs
            // its own name.
            var lifeTimeManagers = new Dictionary<string, ILifeTimeManager>();

            // Outside Halloween time only the fourteen rooster spawners are created.
            if (((App)Application.Current).IsHalloweenTime)
            {
                lifeTimeManagers.Add("eventHalloweenTarget", new RandomTimeLifeTimeManager<HalloweenTarget>(Game, 1, 10, 15));
            }

            lifeTimeManagers.Add("first", new ScoreBasedLifeTimeManager<RoosterWhiteHorizontal>(Game, 0, 2));
            lifeTimeManagers.Add("police", new RandomTimeLifeTimeManager<RoosterPoliceBrownVertical>(Game, 1, 8, 16));
            lifeTimeManagers.Add("second", new ScoreBasedLifeTimeManager<RoosterBrownHorizontal>(Game, 23, 3));
            lifeTimeManagers.Add("third", new RandomTimeLifeTimeManager<RoosterRacerWhiteSide>(Game, 1, 10, 20));
            lifeTimeManagers.Add("fourth", new RandomTimeLifeTimeManager<RoosterWhiteVertical>(Game, 1, 20, 30));
            lifeTimeManagers.Add("police2", new ScoreBasedLifeTimeManager<RoosterPoliceHorizontal>(Game, 100, 3));
            lifeTimeManagers.Add("police3", new RandomTimeLifeTimeManager<RoosterPoliceBrownSide>(Game, 1, 60, 120));
            lifeTimeManagers.Add("fifth", new ScoreBasedLifeTimeManager<RoosterWhiteHorizontal>(Game, 187, 2));
            lifeTimeManagers.Add("police4", new ScoreBasedLifeTimeManager<RoosterPoliceHorizontal>(Game, 258, 3));
            lifeTimeManagers.Add("sixth", new RandomTimeLifeTimeManager<RoosterWhiteVertical>(Game, 1, 40, 55));
            lifeTimeManagers.Add("seventh", new ScoreBasedLifeTimeManager<RoosterBrownHorizontal>(Game, 450, 2));           
            
            lifeTimeManagers.Add("police5", new ScoreBasedLifeTimeManager<RoosterPoliceHorizontal>(Game, 503, 1));
            // A white police rooster takes one health point from the player when destroyed.
            lifeTimeManagers.Add("police6", new ScoreBasedLifeTimeManager<RoosterPoliceWhiteHorizontal>(Game, 589, 2));
            lifeTimeManagers.Add("police7", new ScoreBasedLifeTimeManager<RoosterPoliceHorizontal>(Game, 661, 1));

            return lifeTimeManagers;
        }


    }
}
