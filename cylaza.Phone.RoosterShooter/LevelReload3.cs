/*
 * A Reload-mode level with a finishing score of 80 that mixes score-triggered spawns with
 * random-time ones in one dictionary of lifetime managers, each keyed by a name that must be
 * unique. The level name is both the key for the stored best score and the source of the next
 * level number on the game-over page. The score-based entries are spread from 0 up to 135, so some
 * only appear after the target has been passed.
 */
using System.Collections.Generic;
using System.Windows;
using Cylaza.Phone.GameEngine;
using Microsoft.Xna.Framework;

namespace cylaza.Phone.RoosterShooter
{
    public sealed class LevelReload3 : RoosterShooterLevel
    {
        public LevelReload3(Cylaza.Phone.GameEngine.Game game)
            : base(game)
        {
        }
        /// <summary>
        /// GameOverPage strips "LevelReload" from this name and adds 1, so "LevelReload3" leads to
        /// level 4; the name also keys the stored best score.
        /// </summary>
        public override string LevelName
        {
            get { return "LevelReload3"; }
        }

        /// <summary>
        /// Next Level is offered once the stored best reaches 80, and the score is shown as
        /// points/80.
        /// </summary>
        public override int FinishingScore
        {
            get
            {
                return 80;
            }
        }

        /// <summary>
        /// Each get or set goes straight through the base helpers under LevelName, with no local
        /// copy.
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
        /// Mixes score-based spawns with random-time ones. Those arguments look like a start value
        /// followed by a low/high interval; for example, the flying pig uses 65 to 80.
        /// </summary>
        protected override Dictionary<string, ILifeTimeManager> CreateLifeTimeManagers()
        {
            var lifeTimeManagers = new Dictionary<string, ILifeTimeManager>();

            
            // Sixteen entries are always added; the Halloween target makes seventeen.
            if (((App)Application.Current).IsHalloweenTime)
            {
                lifeTimeManagers.Add("eventHalloweenTarget", new RandomTimeLifeTimeManager<HalloweenTarget>(Game, 1, 10, 15)); //random target
            }

            lifeTimeManagers.Add("first", new ScoreBasedLifeTimeManager<RoosterWhiteHorizontal>(Game, 0, 1));
            lifeTimeManagers.Add("second", new RandomTimeLifeTimeManager<FlyingPigHorizontal>(Game, 1, 65, 80));
            // This vertical white rooster passes 15 as its first argument, where every other
            // random-time entry here passes 1.
            lifeTimeManagers.Add("third", new RandomTimeLifeTimeManager<RoosterWhiteVertical>(Game, 15, 75, 85));
            lifeTimeManagers.Add("police", new ScoreBasedLifeTimeManager<RoosterPoliceWhiteHorizontal>(Game, 4, 1));
            lifeTimeManagers.Add("fourth", new ScoreBasedLifeTimeManager<RoosterBrownHorizontal>(Game, 14, 1));

            // Police birds come in four kinds here: white horizontal, brown vertical, white
            // vertical and plain horizontal.
            lifeTimeManagers.Add("police2", new RandomTimeLifeTimeManager<RoosterPoliceBrownVertical>(Game, 1, 20, 30));
            lifeTimeManagers.Add("fifth", new RandomTimeLifeTimeManager<RoosterWhiteSide>(Game, 1, 10, 25));
            lifeTimeManagers.Add("sixth", new RandomTimeLifeTimeManager<RoosterRacerWhiteSide>(Game, 1, 25, 40));
            // From here on the score-based entries pass 2 instead of 1 as their last argument.
            lifeTimeManagers.Add("police3", new ScoreBasedLifeTimeManager<RoosterPoliceWhiteHorizontal>(Game, 51, 2));
            lifeTimeManagers.Add("seventh", new ScoreBasedLifeTimeManager<RoosterBrownHorizontal>(Game, 68, 2));
            lifeTimeManagers.Add("eighth", new ScoreBasedLifeTimeManager<RoosterWhiteHorizontal>(Game, 72, 2));
            // At 83 this brown rooster only starts after the finishing score of 80 has been
            // passed.
            lifeTimeManagers.Add("nineth", new ScoreBasedLifeTimeManager<RoosterBrownHorizontal>(Game, 83, 2));
            // Two more random-time entries, with ranges 40 to 50 and 45 to 55, complete the mix.
            lifeTimeManagers.Add("police4", new RandomTimeLifeTimeManager<RoosterPoliceWhiteVertical>(Game, 1, 40, 50));
            lifeTimeManagers.Add("tenth", new RandomTimeLifeTimeManager<RoosterWhiteVertical>(Game, 1, 45, 55));



            // These police birds start only at scores of 123 and 135, well past the finishing
            // score of 80.
            lifeTimeManagers.Add("police5", new ScoreBasedLifeTimeManager<RoosterPoliceHorizontal>(Game, 123, 2));
            lifeTimeManagers.Add("police6", new ScoreBasedLifeTimeManager<RoosterPoliceWhiteHorizontal>(Game, 135, 2));

           
            return lifeTimeManagers;
        }

        
    }
}
