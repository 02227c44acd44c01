/*
 * Defines an endless level with the same background and foreground assets as the other endless
 * levels, a finishing score of 1000 and a longer table of lifetime managers keyed by name. A
 * HalloweenTarget entry is added only when App reports IsHalloweenTime. The best score is stored
 * per LevelName through the base class helpers. The foreground texture is drawn after base.Draw,
 * so it is painted last.
 */
using System;
using System.Collections.Generic;
using Cylaza.Phone.GameEngine;
using System.Windows;

namespace cylaza.Phone.RoosterShooter
{
    public sealed class LevelEndless9 : RoosterShooterLevel
    {
        private Cylaza.Phone.GameEngine.Texture2D _foreground;

        public LevelEndless9(Cylaza.Phone.GameEngine.Game game) : base(game)
        {
            // Resets the static App.Game rather than the game argument, so elapsed time restarts
            // at 0 when this level is constructed.
            App.Game.ElapsedTime = 0;
        }

        public override String LevelName
        {
            get
            {
                return "LevelEndless9";
            }
        }

        public override int FinishingScore { get{return 1000;} }

        /// <summary>
        /// The stored best is read and written under "LevelEndless9", so it stays apart from other
        /// levels; a lower value assigned here is dropped by SaveMaximumAchievedScore, so with 900
        /// stored, assigning 850 keeps 900.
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

        public override void Draw(int gameTime)
        {
            // base.Draw runs first, so the Hintergrund4-Baum texture, loaded and wrapped anew on
            // each call, is painted over whatever the base drew.
            base.Draw(gameTime);

            var texture2D = Game.ContentManager.Load<Microsoft.Xna.Framework.Graphics.Texture2D>("Hintergrund4-Baum");
            _foreground = new Cylaza.Phone.GameEngine.Texture2D(Game, texture2D);
            _foreground.Draw(gameTime);
        }

        protected override Dictionary<String, ILifeTimeManager> CreateLifeTimeManagers()
        {
            // Keys are only labels: "second" holds the score-based RoosterWhiteHorizontal and
            // "first" the random-time RoosterWhiteVertical. Dictionary.Add throws on a repeated
            // key, so a new entry needs an unused name such as one not already among police to
            // police10.
            var lifeTimeManagers = new Dictionary<String, ILifeTimeManager>();

            // Decided once, when the table is built, so the Halloween entry stays present or
            // absent for the life of this table.
            if(((App)Application.Current).IsHalloweenTime)
                lifeTimeManagers.Add("eventHalloweenTarget", new RandomTimeLifeTimeManager<HalloweenTarget>(Game, 1, 10, 15));
            lifeTimeManagers.Add("thief", new RandomTimeLifeTimeManager<RoosterThiefWhiteVertical>(Game, 1, 120, 140));
            // RoosterWhiteHorizontal is reused under second, fourth, eigth and tenth; only the
            // numbers passed to the manager tell these entries apart.
            lifeTimeManagers.Add("second", new ScoreBasedLifeTimeManager<RoosterWhiteHorizontal>(Game, 0, 4));
            lifeTimeManagers.Add("first", new RandomTimeLifeTimeManager<RoosterWhiteVertical>(Game, 1, 20, 105));
            lifeTimeManagers.Add("police", new ScoreBasedLifeTimeManager<RoosterPoliceHorizontal>(Game, 39, 1));
            lifeTimeManagers.Add("third", new ScoreBasedLifeTimeManager<RoosterBrownHorizontal>(Game, 68, 1));
            lifeTimeManagers.Add("fourth", new ScoreBasedLifeTimeManager<RoosterWhiteHorizontal>(Game, 99, 1));
            lifeTimeManagers.Add("police1", new RandomTimeLifeTimeManager<RoosterPoliceBrownVertical>(Game, 1, 8, 15));
            lifeTimeManagers.Add("fifth", new RandomTimeLifeTimeManager<RoosterRacerWhiteSide>(Game, 1, 15, 30));
            lifeTimeManagers.Add("police2", new RandomTimeLifeTimeManager<RoosterPoliceBrownSide>(Game, 1, 25, 40));
            lifeTimeManagers.Add("six", new ScoreBasedLifeTimeManager<RoosterBrownHorizontal>(Game, 277, 1));
            lifeTimeManagers.Add("pig", new RandomTimeLifeTimeManager<FlyingPigHorizontal>(Game, 1, 60, 200));
            lifeTimeManagers.Add("seventh", new RandomTimeLifeTimeManager<RoosterWhiteVertical>(Game, 1, 60, 90));
            lifeTimeManagers.Add("police3", new ScoreBasedLifeTimeManager<RoosterPoliceWhiteHorizontal>(Game, 455, 2));
            lifeTimeManagers.Add("eigth", new ScoreBasedLifeTimeManager<RoosterWhiteHorizontal>(Game, 512, 1));
            lifeTimeManagers.Add("police4", new ScoreBasedLifeTimeManager<RoosterPoliceHorizontal>(Game, 598, 2));
            lifeTimeManagers.Add("ninth", new ScoreBasedLifeTimeManager<RoosterBrownHorizontal>(Game, 670, 1));
            lifeTimeManagers.Add("police5", new ScoreBasedLifeTimeManager<RoosterPoliceHorizontal>(Game, 734, 1));
            lifeTimeManagers.Add("police6", new ScoreBasedLifeTimeManager<RoosterPoliceWhiteHorizontal>(Game, 802, 1));
            lifeTimeManagers.Add("police7", new ScoreBasedLifeTimeManager<RoosterPoliceHorizontal>(Game, 888, 1));
            lifeTimeManagers.Add("tenth", new ScoreBasedLifeTimeManager<RoosterWhiteHorizontal>(Game, 923, 1));
            lifeTimeManagers.Add("eleventh", new ScoreBasedLifeTimeManager<RoosterBrownHorizontal>(Game, 999, 1));
            lifeTimeManagers.Add("police8", new ScoreBasedLifeTimeManager<RoosterPoliceHorizontal>(Game, 1056, 1));
            lifeTimeManagers.Add("police9", new ScoreBasedLifeTimeManager<RoosterPoliceWhiteHorizontal>(Game, 1132, 1));
            lifeTimeManagers.Add("police10", new ScoreBasedLifeTimeManager<RoosterPoliceHorizontal>(Game, 1192, 1));

            return lifeTimeManagers;
        }
    }
}
