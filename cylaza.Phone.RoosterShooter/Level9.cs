/*
 * Configures Level9: its name, a finishing score of 110, a best score stored under the level name,
 * a background, a foreground layer drawn over everything else, and the spawn managers.
 * CreateLifeTimeManagers builds a fresh dictionary that mixes random-time and score-based managers
 * for rooster, police and flying pig targets. A Halloween target is added only while the app's
 * Halloween flag is on. Draw lets the base draw first and then paints the foreground on top.
 */
using System.Collections.Generic;
using Cylaza.Phone.GameEngine;
using Microsoft.Xna.Framework.Graphics;
using System.Windows;

namespace cylaza.Phone.RoosterShooter
{
    public sealed class Level9 : RoosterShooterLevel
    {
        #region Fields

        /// <summary>
        /// Foreground wrapper, which is rebuilt on every Draw call and not created anywhere else in
        /// this class.
        /// </summary>
        private Cylaza.Phone.GameEngine.Texture2D _foreground;

        #endregion

        #region Constructors

        public Level9(Cylaza.Phone.GameEngine.Game game) : base(game)
        {

        }

        #endregion

        #region Overridden Properties
        public override string LevelName
        {
            get { return "Level9"; }
        }

        public override int FinishingScore
        {
            get { return 110; }
        }

        public override int MaximumAchievedScore
        {
            // The best score is read and written through LevelName, so renaming the level would
            // stop it from finding scores saved under the old name.
            get
            {
                return RetrieveMaximumAchievedScore(this.LevelName);
            }
            set
            {
                SaveMaximumAchievedScore(this.LevelName, value);
            }
        }

        #endregion

        #region Methods

        protected override Cylaza.Phone.GameEngine.Texture2D CreateBackground()
        {
            return (new Cylaza.Phone.GameEngine.Texture2D(this.Game, this.Game.ContentManager.Load<Microsoft.Xna.Framework.Graphics.Texture2D>("Hintergrund4")));
        }

        protected override Dictionary<string, ILifeTimeManager> CreateLifeTimeManagers()
        {
            Dictionary<string, ILifeTimeManager> lifetimeManagers = new Dictionary<string, ILifeTimeManager>();
            // The Halloween manager is added ahead of the others only when the app's flag is set.
            // Otherwise the dictionary holds just the fixed entries.
            if (((App)Application.Current).IsHalloweenTime)
            {
                lifetimeManagers.Add("eventHalloweenTarget", new RandomTimeLifeTimeManager<HalloweenTarget>(this.Game, 1, 10, 15));
            }

            // Keys are only labels, but each must be unique because Add throws on a duplicate. The
            // same target type can appear under several keys with different arguments, as
            // RoosterBrownHorizontal does under first, third, sixth and eighth.
            lifetimeManagers.Add("thief", new RandomTimeLifeTimeManager<RoosterThiefWhiteVertical>(this.Game, 1, 30, 55));
            lifetimeManagers.Add("first", new ScoreBasedLifeTimeManager<RoosterBrownHorizontal>(this.Game, 0, 2));
            lifetimeManagers.Add("police", new ScoreBasedLifeTimeManager<RoosterPoliceHorizontal>(this.Game, 0, 1));
            lifetimeManagers.Add("second", new ScoreBasedLifeTimeManager<RoosterWhiteHorizontal>(this.Game, 4, 2));
            lifetimeManagers.Add("third", new ScoreBasedLifeTimeManager<RoosterBrownHorizontal>(this.Game, 13, 2));
            lifetimeManagers.Add("police2", new RandomTimeLifeTimeManager<RoosterPoliceBrownVertical>(this.Game, 1, 15, 20));
            lifetimeManagers.Add("fourth", new RandomTimeLifeTimeManager<FlyingPigHorizontal>(this.Game, 1, 30, 50));
            lifetimeManagers.Add("police3", new RandomTimeLifeTimeManager<RoosterPoliceBrownSide>(this.Game, 1, 5, 20));
            lifetimeManagers.Add("sixth", new ScoreBasedLifeTimeManager<RoosterBrownHorizontal>(this.Game, 36, 2));
            lifetimeManagers.Add("seventh", new ScoreBasedLifeTimeManager<RoosterWhiteHorizontal>(this.Game, 42, 3));
            lifetimeManagers.Add("eighth", new ScoreBasedLifeTimeManager<RoosterBrownHorizontal>(this.Game, 69, 2));
            lifetimeManagers.Add("police4", new ScoreBasedLifeTimeManager<RoosterPoliceHorizontal>(this.Game, 81, 1));
            lifetimeManagers.Add("ninth", new RandomTimeLifeTimeManager<RoosterWhiteVertical>(this.Game, 1, 5, 15));
            lifetimeManagers.Add("police5", new ScoreBasedLifeTimeManager<RoosterPoliceWhiteHorizontal>(this.Game, 128, 1));
            lifetimeManagers.Add("police6", new ScoreBasedLifeTimeManager<RoosterPoliceHorizontal>(this.Game, 139, 1));
            lifetimeManagers.Add("police7", new ScoreBasedLifeTimeManager<RoosterPoliceWhiteHorizontal>(this.Game, 151, 1));
            lifetimeManagers.Add("police8", new RandomTimeLifeTimeManager<RoosterPoliceWhiteVertical>(this.Game, 1, 15, 50));
            return lifetimeManagers;
        }

        public override void Draw(int gameTime)
        {
            base.Draw(gameTime);
            // The foreground is drawn after base.Draw so that it covers whatever the base has
            // already painted. A new wrapper is built on every frame.
            this._foreground = new Cylaza.Phone.GameEngine.Texture2D(this.Game, this.Game.ContentManager.Load<Microsoft.Xna.Framework.Graphics.Texture2D>("Hintergrund4-Baum"));
            this._foreground.Draw(gameTime);
        }
        #endregion
    }
}
