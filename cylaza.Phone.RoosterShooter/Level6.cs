/*
 * Defines time-mode level 6: a finishing score of 40, a stored best score kept under the level
 * name, the "Hintergrund3" background, and eight named spawners for white, brown and police
 * roosters, with a Halloween target spawner added only while the app reports Halloween time.
 */
using System.Collections.Generic;
using System.Windows;
using Cylaza.Phone.GameEngine;
using System.IO.IsolatedStorage;

namespace cylaza.Phone.RoosterShooter
{
    public sealed class Level6 : RoosterShooterLevel
    {

        public Level6(Cylaza.Phone.GameEngine.Game game)
            : base(game)
        { }

        /// <summary>
        /// The getter and setter of MaximumAchievedScore both pass this name to the base store, so
        /// changing it reads and writes the best score under a different key.
        /// </summary>
        public override string LevelName
        {
            get { return "Level6"; }
        }

        public override int FinishingScore
        {
            get { return 40; }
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

        protected override Texture2D CreateBackground()
        {
            // The XNA texture is loaded through the game's content manager and wrapped in the
            // engine's own Texture2D type.
            return new Texture2D(Game, Game.ContentManager.Load<Microsoft.Xna.Framework.Graphics.Texture2D>("Hintergrund3"));
        }

        protected override Dictionary<string, ILifeTimeManager> CreateLifeTimeManagers()
        {
            // Dictionary.Add throws ArgumentException on a repeated key, so every new entry needs
            // a fresh name.
            var lifeTimeManagers = new Dictionary<string, ILifeTimeManager>();

            // Outside Halloween time the dictionary holds only the eight rooster entries.
            if (((App)Application.Current).IsHalloweenTime)
            {
                lifeTimeManagers.Add("eventHalloweenTarget", new RandomTimeLifeTimeManager<HalloweenTarget>(Game, 1, 10, 15));
            }

            lifeTimeManagers.Add("first", new ScoreBasedLifeTimeManager<RoosterWhiteHorizontal>(Game, 0, 1));
            lifeTimeManagers.Add("police", new ScoreBasedLifeTimeManager<RoosterPoliceHorizontal>(Game, 2, 2));
            lifeTimeManagers.Add("second", new ScoreBasedLifeTimeManager<RoosterBrownHorizontal>(Game, 8, 1));
            lifeTimeManagers.Add("police2", new RandomTimeLifeTimeManager<RoosterPoliceBrownVertical>(Game, 1, 0, 20));
            lifeTimeManagers.Add("third", new ScoreBasedLifeTimeManager<RoosterWhiteHorizontal>(Game, 23, 1));
            lifeTimeManagers.Add("police3", new ScoreBasedLifeTimeManager<RoosterPoliceHorizontal>(Game, 25, 2));
            lifeTimeManagers.Add("fourth", new ScoreBasedLifeTimeManager<RoosterBrownHorizontal>(Game, 31, 1));
            lifeTimeManagers.Add("police4", new ScoreBasedLifeTimeManager<RoosterPoliceHorizontal>(Game, 34, 2)); 
          
            return lifeTimeManagers;
        }

       

    }
}
