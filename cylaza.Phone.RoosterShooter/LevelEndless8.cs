/*
 * Defines an endless level whose spawns come from a fixed table of lifetime managers keyed by
 * name, with a HalloweenTarget entry added only when App reports IsHalloweenTime. The best score
 * is stored per LevelName through the base class helpers. The background and a foreground layer
 * both come from content assets, and the foreground is drawn after base.Draw, so it lies on top.
 */
using System;
using System.Collections.Generic;
using Cylaza.Phone.GameEngine;
using System.Windows;

namespace cylaza.Phone.RoosterShooter
{
    public sealed class LevelEndless8 : RoosterShooterLevel
    {
        private Cylaza.Phone.GameEngine.Texture2D _foreground;

        public LevelEndless8(Cylaza.Phone.GameEngine.Game game) : base(game)
        {
            // Resets the static App.Game, not the game passed in, so the counter restarts at 0
            // whenever this level is built.
            App.Game.ElapsedTime = 0;
        }

        public override String LevelName
        {
            get
            {
                return "LevelEndless8";
            }
        }

        public override int FinishingScore { get{return 900;} }

        /// <summary>
        /// SaveMaximumAchievedScore writes only a higher value, so with 700 stored, assigning 650
        /// leaves 700 and assigning 720 stores 720.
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

        protected override Texture2D CreateBackground()
        {
            var texture2D = Game.ContentManager.Load<Microsoft.Xna.Framework.Graphics.Texture2D>("Hintergrund4");
            return new Texture2D(Game, texture2D);
        }

        protected override Dictionary<String, ILifeTimeManager> CreateLifeTimeManagers()
        {
            // Dictionary.Add throws ArgumentException on a repeated key, so each key must be
            // unique; RoosterWhiteHorizontal appears under first, fourth and seventh, and the
            // entries differ only in the numbers passed to their managers.
            var lifeTimeManagers = new Dictionary<String, ILifeTimeManager>();

            // The Halloween check runs only when this table is built, so the entry is present or
            // absent for the whole life of the table.
            if (((App)Application.Current).IsHalloweenTime)
                lifeTimeManagers.Add("eventHalloweenTarget", new RandomTimeLifeTimeManager<HalloweenTarget>(Game, 1, 10, 15));
            lifeTimeManagers.Add("thief", new RandomTimeLifeTimeManager<RoosterThiefWhiteVertical>(Game, 1, 120, 140));
            lifeTimeManagers.Add("first", new ScoreBasedLifeTimeManager<RoosterWhiteHorizontal>(Game, 0, 3));
            lifeTimeManagers.Add("second", new RandomTimeLifeTimeManager<RoosterWhiteVertical>(Game, 1, 10, 20));
            lifeTimeManagers.Add("police", new ScoreBasedLifeTimeManager<RoosterPoliceHorizontal>(Game, 23, 1));
            lifeTimeManagers.Add("third", new ScoreBasedLifeTimeManager<RoosterBrownHorizontal>(Game, 45, 1));
            lifeTimeManagers.Add("fourth", new ScoreBasedLifeTimeManager<RoosterWhiteHorizontal>(Game, 100, 1));
            lifeTimeManagers.Add("police1", new RandomTimeLifeTimeManager<RoosterPoliceBrownVertical>(Game, 14, 60, 200));
            lifeTimeManagers.Add("fifth", new RandomTimeLifeTimeManager<RoosterRacerWhiteSide>(Game, 1, 20, 30));
            lifeTimeManagers.Add("six", new ScoreBasedLifeTimeManager<RoosterBrownHorizontal>(Game, 378, 1));
            lifeTimeManagers.Add("pig", new RandomTimeLifeTimeManager<FlyingPigHorizontal>(Game, 1, 60, 200));
            lifeTimeManagers.Add("police2", new RandomTimeLifeTimeManager<RoosterPoliceBrownSide>(Game, 1, 35, 40));
            lifeTimeManagers.Add("seventh", new ScoreBasedLifeTimeManager<RoosterWhiteHorizontal>(Game, 612, 1));
            lifeTimeManagers.Add("police3", new ScoreBasedLifeTimeManager<RoosterPoliceWhiteHorizontal>(Game, 70, 2));
            lifeTimeManagers.Add("eigth", new ScoreBasedLifeTimeManager<RoosterBrownHorizontal>(Game, 778, 1));
            lifeTimeManagers.Add("police4", new ScoreBasedLifeTimeManager<RoosterPoliceHorizontal>(Game, 834, 2));
            lifeTimeManagers.Add("ninth", new ScoreBasedLifeTimeManager<RoosterBrownHorizontal>(Game, 923, 1));
            lifeTimeManagers.Add("police5", new ScoreBasedLifeTimeManager<RoosterPoliceHorizontal>(Game, 1001, 1));
            lifeTimeManagers.Add("police6", new ScoreBasedLifeTimeManager<RoosterPoliceWhiteHorizontal>(Game, 1111, 2));
            lifeTimeManagers.Add("police7", new ScoreBasedLifeTimeManager<RoosterPoliceHorizontal>(Game, 1234, 1));

            return lifeTimeManagers;
        }

        public override void Draw(int gameTime)
        {
            base.Draw(gameTime);

            // The asset is loaded and wrapped in a new Texture2D on each Draw call, then drawn
            // after base.Draw has painted the rest.
            var texture2D = Game.ContentManager.Load<Microsoft.Xna.Framework.Graphics.Texture2D>("Hintergrund4-Baum");
            _foreground = new Cylaza.Phone.GameEngine.Texture2D(Game, texture2D);
            _foreground.Draw(gameTime);
        }
    }
}
