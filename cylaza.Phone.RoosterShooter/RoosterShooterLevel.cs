/*
 * Base for the game's levels: it keeps each level's best score in isolated storage under the
 * level's name and supplies default spawn and background content that subclasses may override. Its
 * default table holds one score-based manager for RoosterWhiteHorizontal, and its default
 * background is the Hintergrund2 asset.
 */
using System;
using System.Collections.Generic;
using Cylaza.Phone.GameEngine;
using Cylaza.Phone.Gaming.ScoreCard;

namespace cylaza.Phone.RoosterShooter
{
    public abstract class RoosterShooterLevel : Level
    {
        public RoosterShooterLevel(Cylaza.Phone.GameEngine.Game game) : base(game)
        {
        }

        protected static int RetrieveMaximumAchievedScore(String levelName)
        {
            return IsolatedStorageManager.RetrieveOrDefault(levelName);
        }

        /// <summary>
        /// Writes only when the new score is strictly higher: with 300 stored, a score of 300 or
        /// 250 is dropped and a score of 310 is saved.
        /// </summary>
        protected static void SaveMaximumAchievedScore(String levelName, int score)
        {
            var previousValue = RetrieveMaximumAchievedScore(levelName);
            if (score > previousValue)
            {
                IsolatedStorageManager.SaveLevelScore(levelName, score);
            }
        }

        protected override Dictionary<String, ILifeTimeManager> CreateLifeTimeManagers()
        {
            var lifeTimeManagers = new Dictionary<String, ILifeTimeManager>();

            lifeTimeManagers.Add("first", new ScoreBasedLifeTimeManager<RoosterWhiteHorizontal>(Game, 0, 1));

            return lifeTimeManagers;
        }

        protected override Texture2D CreateBackground()
        {
            var texture2D = Game.ContentManager.Load<Microsoft.Xna.Framework.Graphics.Texture2D>("Hintergrund2");
            return new Texture2D(Game, texture2D);
        }

        public override void Update(int gameTime)
        {
            base.Update(gameTime);
        }
    }
}
