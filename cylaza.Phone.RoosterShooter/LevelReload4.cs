/*
 * Defines a reload-mode level with a finishing score of 65 and a best score stored under
 * LevelName. It replaces the base background with a texture loaded from content. Its spawner set
 * relies mostly on random-time spawners, with score-based entries mixed in.
 */
using System.Collections.Generic;
using System.Windows;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Cylaza.Phone.GameEngine;

namespace cylaza.Phone.RoosterShooter
{
    public sealed class LevelReload4 : RoosterShooterLevel
    {

        #region Constructors

        public LevelReload4(Cylaza.Phone.GameEngine.Game game)
            : base(game)
        {

        }

        #endregion

        #region Properties

        public override string LevelName
        {
            get { return "LevelReload4"; }
        }

        public override int FinishingScore
        { get { return 65; } }

        public override int MaximumAchievedScore
        {
            // Both accessors use LevelName as the key, so a saved score is read back under the
            // same name.
            get { return RetrieveMaximumAchievedScore(LevelName); }
            set { SaveMaximumAchievedScore(LevelName, value); }
        }
        #endregion


        #region Methods

        protected override Cylaza.Phone.GameEngine.Texture2D CreateBackground()
        {
            // Loads the XNA texture asset "Hintergrund3" through the game's content manager and
            // wraps it in the engine's Texture2D for this game.
            return new Cylaza.Phone.GameEngine.Texture2D(Game, Game.ContentManager.Load<Microsoft.Xna.Framework.Graphics.Texture2D>("Hintergrund3"));
        }


        protected override Dictionary<string, ILifeTimeManager> CreateLifeTimeManagers()
        {
            Dictionary<string, ILifeTimeManager> results = new Dictionary<string, ILifeTimeManager>();

            // The Halloween target is added only while the app reports Halloween time, which gives
            // twelve entries instead of eleven.
            if (((App)App.Current).IsHalloweenTime)
            {
                results.Add("eventHalloweenTarget", new RandomTimeLifeTimeManager<HalloweenTarget>(Game, 1, 10, 15));
            }

            // Score-based entries use the second arguments 0, 13, 33, 39 and 45, all below
            // FinishingScore of 65. The six random-time entries pass 1 and then a pair of numbers,
            // such as 45 and 80 for the flying pig. Each key must be unique, or Dictionary.Add
            // throws.
            results.Add("first", new ScoreBasedLifeTimeManager<RoosterBrownHorizontal>(Game, 0, 1));
            results.Add("second", new RandomTimeLifeTimeManager<RoosterRacerWhiteSide>(Game, 1, 8, 15));
            results.Add("third", new RandomTimeLifeTimeManager<FlyingPigHorizontal>(Game, 1, 45, 80));
            results.Add("fourth", new RandomTimeLifeTimeManager<RoosterWhiteSide>(Game, 1, 15, 25));
            results.Add("police", new RandomTimeLifeTimeManager<RoosterPoliceBrownSide>(Game, 1, 20, 30));
            results.Add("police2", new ScoreBasedLifeTimeManager<RoosterPoliceHorizontal>(Game, 13, 2));
            results.Add("police3", new RandomTimeLifeTimeManager<RoosterPoliceBrownVertical>(Game, 1, 15, 30));
            results.Add("fifth", new RandomTimeLifeTimeManager<RoosterWhiteVertical>(Game, 1, 40, 50));
            results.Add("sixth", new ScoreBasedLifeTimeManager<RoosterWhiteHorizontal>(Game, 33, 1));
            results.Add("police4", new ScoreBasedLifeTimeManager<RoosterPoliceWhiteVertical>(Game, 39, 1));
            results.Add("police5", new ScoreBasedLifeTimeManager<RoosterPoliceWhiteHorizontal>(Game, 45, 2));

            return results;
        }




        #endregion








    }
}
