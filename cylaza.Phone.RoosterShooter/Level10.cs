/*
 * Defines level 10: a finishing score of 120, a best score saved under its level name, the
 * "Hintergrund4" background, and the named lifetime managers that spawn its targets. The managers
 * go into one dictionary: 17 entries normally, or 18 while the app reports Halloween time. Draw
 * runs the base drawing first and then paints a foreground image over it.
 */
using System.Collections.Generic;
using System.Windows;
using Cylaza.Phone.GameEngine;
namespace cylaza.Phone.RoosterShooter
{
    public sealed class Level10 : RoosterShooterLevel
    {
        /// <summary>
        /// Holds the foreground wrapper; Draw replaces it on every call.
        /// </summary>
        private Texture2D _foreground;

        public Level10(Cylaza.Phone.GameEngine.Game game) : base(game) { }

        public override string LevelName { get { return "Level10"; } }
        public override int FinishingScore { get { return 120; } }

        public override int MaximumAchievedScore
        {
            // Both accessors pass LevelName, so the best score is read and written under the same
            // "Level10" string.
            get { return RetrieveMaximumAchievedScore(LevelName); }
            set { SaveMaximumAchievedScore(LevelName, value); }
        }

        protected override Texture2D CreateBackground() { return new Texture2D(Game, Game.ContentManager.Load<Microsoft.Xna.Framework.Graphics.Texture2D>("Hintergrund4")); }

        protected override Dictionary<string, ILifeTimeManager> CreateLifeTimeManagers()
        {
            // Every key must be distinct, because Dictionary.Add throws ArgumentException on a
            // repeated key; a new manager needs a new name.
            var ltManagers = new Dictionary<string, ILifeTimeManager>();

            // Application.Current is cast to App to read IsHalloweenTime. When that is false, the
            // HalloweenTarget manager is simply left out.
            if ((Application.Current as App).IsHalloweenTime)
            {
                ltManagers.Add("eventHalloweenTarget", new RandomTimeLifeTimeManager<HalloweenTarget>(Game, 1, 10, 15));
            }

            ltManagers.Add("thief", new RandomTimeLifeTimeManager<RoosterThiefWhiteVertical>(Game, 1, 45, 55));
            ltManagers.Add("first", new ScoreBasedLifeTimeManager<RoosterWhiteHorizontal>(Game, 0, 4));
            // "second" and "fourth" both spawn RoosterRacerWhiteSide, through separate managers
            // with different arguments.
            ltManagers.Add("second", new RandomTimeLifeTimeManager<RoosterRacerWhiteSide>(Game, 1, 5, 155));
            ltManagers.Add("third", new RandomTimeLifeTimeManager<FlyingPigHorizontal>(Game, 1, 35, 60));
            ltManagers.Add("fourth", new RandomTimeLifeTimeManager<RoosterRacerWhiteSide>(Game, 1, 5, 10));
            ltManagers.Add("police", new RandomTimeLifeTimeManager<RoosterPoliceBrownSide>(Game, 1, 10, 25));
            ltManagers.Add("police2", new ScoreBasedLifeTimeManager<RoosterPoliceHorizontal>(Game, 13, 2));
            ltManagers.Add("police3", new RandomTimeLifeTimeManager<RoosterPoliceBrownVertical>(Game, 1, 10, 20));
            ltManagers.Add("fifth", new RandomTimeLifeTimeManager<RoosterWhiteVertical>(Game, 1, 5, 20));
            ltManagers.Add("sixth", new ScoreBasedLifeTimeManager<RoosterWhiteHorizontal>(Game, 33, 3));
            ltManagers.Add("police4", new ScoreBasedLifeTimeManager<RoosterPoliceWhiteHorizontal>(Game, 45, 1));
            ltManagers.Add("seventh", new RandomTimeLifeTimeManager<RoosterWhiteVertical>(Game, 1, 10, 30));
            ltManagers.Add("eighth", new ScoreBasedLifeTimeManager<RoosterWhiteHorizontal>(Game, 74, 2));
            ltManagers.Add("police5", new RandomTimeLifeTimeManager<RoosterPoliceWhiteVertical>(Game, 1, 5, 50));
            ltManagers.Add("police6", new ScoreBasedLifeTimeManager<RoosterPoliceWhiteHorizontal>(Game, 106, 1));
            ltManagers.Add("police7", new ScoreBasedLifeTimeManager<RoosterPoliceHorizontal>(Game, 139, 1));
            ltManagers.Add("police8", new ScoreBasedLifeTimeManager<RoosterPoliceWhiteHorizontal>(Game, 166, 1));

            return ltManagers;
        }

        public override void Draw(int gameTime)
        {
            // The base draw comes first, so the foreground drawn afterwards is painted over
            // whatever the base produced.
            base.Draw(gameTime);

            // A new wrapper around the "Hintergrund4-Baum" content is created and stored in
            // _foreground on each Draw call before it is drawn.
            _foreground = new Cylaza.Phone.GameEngine.Texture2D(Game, Game.ContentManager.Load<Microsoft.Xna.Framework.Graphics.Texture2D>("Hintergrund4-Baum"));
            _foreground.Draw(gameTime);
        }
    }
}
