/*
 * Defines endless level 2: building it resets the shared game clock, its best score is stored
 * under the level name, and it creates thirteen named spawners, fourteen during Halloween time,
 * mixing score-based and random-time managers for white, brown, racer and police roosters.
 */
using System.Collections.Generic;
using Cylaza.Phone.GameEngine;
using System.IO.IsolatedStorage;
using System.Windows;
using Microsoft.Xna.Framework;
namespace cylaza.Phone.RoosterShooter
{
    public sealed class LevelEndless2 : RoosterShooterLevel
    {
        public LevelEndless2(Cylaza.Phone.GameEngine.Game game)
            : base(game)
        {
            // Uses the static App.Game rather than the game argument, and runs only after
            // base(game) has finished.
            App.Game.ElapsedTime = 0; // start the game by random, not with the last Elapsed Time
        }

        public override string LevelName
        {
            get { return "LevelEndless2"; }
        }

        public override int FinishingScore
        {
            // EndlessMode.CheckGameOver does not read this value; it stops the game only when
            // health is 0.
            get { return 300; }
        }

        public override int MaximumAchievedScore
        {
            get
            {
                // Getter and setter both pass "LevelEndless2" to the base store, so they share one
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

            // Outside Halloween time only the thirteen rooster spawners are created.
            if (((App)Application.Current).IsHalloweenTime)
            {
                lifeTimeManagers.Add("eventHalloweenTarget", new RandomTimeLifeTimeManager<HalloweenTarget>(Game, 1, 10, 15));
            }

            lifeTimeManagers.Add("first", new ScoreBasedLifeTimeManager<RoosterWhiteHorizontal>(Game, 0, 3));
            lifeTimeManagers.Add("police", new RandomTimeLifeTimeManager<RoosterPoliceBrownVertical>(Game, 1, 8, 16));
            lifeTimeManagers.Add("second", new ScoreBasedLifeTimeManager<RoosterBrownHorizontal>(Game, 10, 2));  
            lifeTimeManagers.Add("third", new RandomTimeLifeTimeManager<RoosterRacerWhiteSide>(Game, 1, 10, 20));
            lifeTimeManagers.Add("fourth", new RandomTimeLifeTimeManager<RoosterWhiteVertical>(Game, 1, 15, 30));
            lifeTimeManagers.Add("police2", new ScoreBasedLifeTimeManager<RoosterPoliceHorizontal>(Game, 70, 2));
            lifeTimeManagers.Add("police3", new RandomTimeLifeTimeManager<RoosterPoliceBrownSide>(Game, 1, 45, 50));
            lifeTimeManagers.Add("fifth", new ScoreBasedLifeTimeManager<RoosterWhiteHorizontal>(Game, 160, 2));
            lifeTimeManagers.Add("police4", new ScoreBasedLifeTimeManager<RoosterPoliceHorizontal>(Game, 210, 3));
            lifeTimeManagers.Add("sixth", new RandomTimeLifeTimeManager<RoosterWhiteVertical>(Game, 1, 50, 80));            
            lifeTimeManagers.Add("police5", new ScoreBasedLifeTimeManager<RoosterPoliceHorizontal>(Game, 444, 1));
            // A white police rooster takes one health point from the player when destroyed.
            lifeTimeManagers.Add("police6", new ScoreBasedLifeTimeManager<RoosterPoliceWhiteHorizontal>(Game, 589, 1));
            lifeTimeManagers.Add("police7", new ScoreBasedLifeTimeManager<RoosterPoliceHorizontal>(Game, 6012, 1));

            return lifeTimeManagers;
        }


    }
}
