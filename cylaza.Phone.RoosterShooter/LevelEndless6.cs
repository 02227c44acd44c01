/*
 * Configures the LevelEndless6 level: a finishing score of 450, a best score persisted under the
 * level name, a background and a list of spawn managers. Constructing the level resets the shared
 * App.Game elapsed time to zero, so timing starts fresh whenever a level object is created.
 * CreateLifeTimeManagers returns a new dictionary on each call. It holds an optional Halloween
 * target, then score-based and random-time managers for rooster, police, racer and flying pig
 * targets.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework.Graphics;
using Cylaza.Phone.GameEngine;
using System.Windows;

namespace cylaza.Phone.RoosterShooter
{
    public sealed class LevelEndless6 : RoosterShooterLevel
    {
        #region Constructors

        public LevelEndless6(Cylaza.Phone.GameEngine.Game game) :
            base(game)
        {
            // This writes through the static App.Game, not through the game argument passed to the
            // constructor.
            App.Game.ElapsedTime = 0;
        }

        #endregion

        #region Overridden Properties

        public override string LevelName
        {
            get
            {
                return "LevelEndless6";
            }
        }

        public override int FinishingScore
        {
            get
            {
                return 450;
            }
        }

        public override int MaximumAchievedScore
        {
            get
            {
                // Scores are saved and read by LevelName, so this string must stay unique among
                // levels and unchanged, or earlier best scores are no longer found.
                return RoosterShooterLevel.RetrieveMaximumAchievedScore(LevelName);
            }
            set
            {
                RoosterShooterLevel.SaveMaximumAchievedScore(LevelName, value);
            }
        }

        #endregion

        #region Methods

        protected override Cylaza.Phone.GameEngine.Texture2D CreateBackground()
        {
            return(new Cylaza.Phone.GameEngine.Texture2D(this.Game, this.Game.ContentManager.Load<Microsoft.Xna.Framework.Graphics.Texture2D>("Hintergrund3")));
        }

        protected override Dictionary<string, ILifeTimeManager> CreateLifeTimeManagers()
        {
            Dictionary<string, ILifeTimeManager> lifetimeManagers = new Dictionary<string, ILifeTimeManager>();
            // The Halloween manager is included only while the app's Halloween flag is set. All
            // the other entries are always added.
            if (((App)Application.Current).IsHalloweenTime)
            {
                lifetimeManagers.Add("eventHalloweenTarget", new RandomTimeLifeTimeManager<HalloweenTarget>(this.Game, 1, 10, 15));
            }

            // Every key must differ from the others because Dictionary.Add throws on a repeat.
            // Several RoosterPoliceHorizontal managers appear under different police keys with
            // numeric arguments of 9, 10, 26, 35, 167 and 701.
            lifetimeManagers.Add("first", new ScoreBasedLifeTimeManager<RoosterBrownHorizontal>(this.Game, 0, 2));
            lifetimeManagers.Add("police", new RandomTimeLifeTimeManager<RoosterPoliceBrownSide>(this.Game, 1, 10, 15));
            lifetimeManagers.Add("police1", new ScoreBasedLifeTimeManager<RoosterPoliceHorizontal>(this.Game, 9, 1));
            lifetimeManagers.Add("second", new ScoreBasedLifeTimeManager<RoosterBrownHorizontal>(this.Game, 10, 1));
            lifetimeManagers.Add("police2", new ScoreBasedLifeTimeManager<RoosterPoliceHorizontal>(this.Game, 10, 1));
            lifetimeManagers.Add("police3", new RandomTimeLifeTimeManager<RoosterPoliceWhiteVertical>(this.Game, 1, 20, 30));
            lifetimeManagers.Add("third", new ScoreBasedLifeTimeManager<RoosterWhiteHorizontal>(this.Game, 20, 4));
            lifetimeManagers.Add("police4", new ScoreBasedLifeTimeManager<RoosterPoliceHorizontal>(this.Game, 26, 1));
            lifetimeManagers.Add("police5", new ScoreBasedLifeTimeManager<RoosterPoliceHorizontal>(this.Game, 35, 1));
            lifetimeManagers.Add("fourth", new ScoreBasedLifeTimeManager<RoosterWhiteHorizontal>(this.Game, 40, 1));
            // The flying pig gets 60 and 200 as its last two arguments here, against 30 and 50 in
            // Level9.
            lifetimeManagers.Add("pig", new RandomTimeLifeTimeManager<FlyingPigHorizontal>(this.Game, 1, 60, 200));
            lifetimeManagers.Add("police6", new RandomTimeLifeTimeManager<RoosterRacerWhiteSide>(this.Game, 1, 50, 60));
            lifetimeManagers.Add("police7", new ScoreBasedLifeTimeManager<RoosterPoliceHorizontal>(this.Game, 167, 1));
            lifetimeManagers.Add("fifth", new ScoreBasedLifeTimeManager<RoosterWhiteHorizontal>(this.Game, 210, 1));
            lifetimeManagers.Add("police8", new ScoreBasedLifeTimeManager<RoosterPoliceWhiteHorizontal>(this.Game, 278, 1));
            lifetimeManagers.Add("sixth", new ScoreBasedLifeTimeManager<RoosterWhiteHorizontal>(this.Game, 345, 1));
            lifetimeManagers.Add("seventh", new ScoreBasedLifeTimeManager<RoosterBrownHorizontal>(this.Game, 400, 1));
            lifetimeManagers.Add("police9", new RandomTimeLifeTimeManager<RoosterPoliceBrownVertical>(this.Game, 1, 60, 80));
            lifetimeManagers.Add("eighth", new ScoreBasedLifeTimeManager<RoosterWhiteHorizontal>(this.Game, 523, 1));
            lifetimeManagers.Add("ninth", new ScoreBasedLifeTimeManager<RoosterWhiteHorizontal>(this.Game, 612, 1));
            lifetimeManagers.Add("police10", new ScoreBasedLifeTimeManager<RoosterPoliceHorizontal>(this.Game, 701, 1));
            lifetimeManagers.Add("tenth", new ScoreBasedLifeTimeManager<RoosterBrownHorizontal>(this.Game, 804, 1));
            return lifetimeManagers;
        }

        #endregion
    }
}
