/*
 * Sets up the first rooster level. It gives the level its name and a finishing score of 50, and
 * stores and loads its best score under its name through base class helpers. It also builds the
 * named lifetime managers that put targets into the game, adding a Halloween target only during
 * the app's Halloween period.
 */
using System.Collections.Generic;
using System.Windows;
using Cylaza.Phone.GameEngine;
using Microsoft.Xna.Framework;

namespace cylaza.Phone.RoosterShooter
{
    public sealed class Level1 : RoosterShooterLevel
    {
        public Level1(Cylaza.Phone.GameEngine.Game game)
            : base(game)
        {
        }

        public override string LevelName
        {
            // Serves as the storage key for the best score and is parsed by GameOverPage to get
            // the next level number.
            get { return "Level1"; }
        }

        public override int FinishingScore
        {
            get
            {
                // GameOverPage offers the next level once the best score reaches this value.
                return 50;
            }
        }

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
        /// Dictionary.Add throws on a repeated key, so each manager needs its own name, such as
        /// "police" and "police2". The police targets carry a score value of -5.
        /// </summary>
        protected override Dictionary<string, ILifeTimeManager> CreateLifeTimeManagers()
        {
            var lifeTimeManagers = new Dictionary<string, ILifeTimeManager>();

            if (((App)Application.Current).IsHalloweenTime)
            {
                lifeTimeManagers.Add("eventHalloweenTarget", new RandomTimeLifeTimeManager<HalloweenTarget>(Game, 1, 10, 15)); //random target
            }

            lifeTimeManagers.Add("first", new ScoreBasedLifeTimeManager<RoosterWhiteHorizontal>(Game, 0, 1));
            lifeTimeManagers.Add("second", new ScoreBasedLifeTimeManager<RoosterBrownHorizontal>(Game, 5, 1));
            lifeTimeManagers.Add("police", new ScoreBasedLifeTimeManager<RoosterPoliceHorizontal>(Game, 5, 1));
            lifeTimeManagers.Add("third", new ScoreBasedLifeTimeManager<RoosterBrownHorizontal>(Game, 20, 1));
            lifeTimeManagers.Add("fourth", new ScoreBasedLifeTimeManager<RoosterWhiteHorizontal>(Game, 35, 1));
            lifeTimeManagers.Add("police2", new ScoreBasedLifeTimeManager<RoosterPoliceHorizontal>(Game, 45, 1));

            return lifeTimeManagers;
        }
    }
}
