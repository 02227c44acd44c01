/*
 * Defines the eighth regular level: a fixed background with a tree foreground painted over it, a
 * best score stored under the level name, and the named set of lifetime managers this level
 * supplies to RoosterShooterLevel. Most targets are on random-time managers. Score-based managers
 * are added for horizontal roosters and police.
 */
using Microsoft.Xna.Framework.Input.Touch;
using System.Collections.Generic;
using System.Windows;
using Cylaza.Phone.GameEngine;

namespace cylaza.Phone.RoosterShooter
{
    public sealed class Level8 : RoosterShooterLevel
    {
        public Level8(Cylaza.Phone.GameEngine.Game game)
            : base(game)
        {
        }

        public override string LevelName
        {
            get { return "Level8"; }
        }

        public override int FinishingScore
        {
            get { return 100; }
        }

        public override int MaximumAchievedScore
        {
            // Best scores are read and written under LevelName. Renaming the level would leave
            // earlier records under the old key.
            get { return RetrieveMaximumAchievedScore(LevelName); }
            set { SaveMaximumAchievedScore(LevelName, value); }
        }

        protected override Texture2D CreateBackground()
        {
            return new Texture2D(Game, Game.ContentManager.Load<Microsoft.Xna.Framework.Graphics.Texture2D>("Hintergrund4"));
        }

        Texture2D _foreground;
        public override void Draw(int gameTime)
        {
            // The base draw runs first so that the tree layer ends up on top of everything it
            // painted.
            base.Draw(gameTime);

            // The foreground texture is loaded and wrapped anew on each Draw call. _foreground
            // only holds the wrapper from the latest frame.
            _foreground = new Texture2D(Game, Game.ContentManager.Load<Microsoft.Xna.Framework.Graphics.Texture2D>("Hintergrund4-Baum"));
            _foreground.Draw(gameTime);
        }

        /*
         * Definitions moved from RoosterShooterLevel to overcome weird bugs
         * found during the build for the Marketplace submission.
         * Don't ask me why, just don't move them back to the base class     
         **/
        protected override Dictionary<string, ILifeTimeManager> CreateLifeTimeManagers()
        {
            var result = new Dictionary<string, ILifeTimeManager>();

            // IsHalloweenTime holds from midnight on 17 October until midnight starting 11
            // November of the current year. For example, 1 November adds the extra target, while
            // 11 November at noon does not.
            if (((App)App.Current).IsHalloweenTime)
                result.Add("eventHalloweenTarget", new RandomTimeLifeTimeManager<HalloweenTarget>(Game, 1, 10, 15));

            // Keys only need to be distinct, since Dictionary.Add throws on a repeat. The same
            // target type may appear under several keys, as RoosterWhiteVertical does under first
            // and sixth with identical arguments.
            result.Add("first", new RandomTimeLifeTimeManager<RoosterWhiteVertical>(Game, 1, 5, 20));
            result.Add("second", new ScoreBasedLifeTimeManager<RoosterWhiteHorizontal>(Game, 0, 3));
            result.Add("police", new RandomTimeLifeTimeManager<RoosterPoliceBrownVertical>(Game, 1, 5, 20));
            result.Add("third", new RandomTimeLifeTimeManager<FlyingPigHorizontal>(Game, 1, 45, 60));
            result.Add("fourth", new RandomTimeLifeTimeManager<RoosterWhiteSide>(Game, 1, 5, 30));
            // The score-based entries are listed with rising first numbers: 0, 23, 31, 53, 64, 99,
            // 112.
            result.Add("fifth", new ScoreBasedLifeTimeManager<RoosterBrownHorizontal>(Game, 23, 2));
            result.Add("police2", new ScoreBasedLifeTimeManager<RoosterPoliceHorizontal>(Game, 31, 1));
            result.Add("sixth", new RandomTimeLifeTimeManager<RoosterWhiteVertical>(Game, 1, 5, 20));
            result.Add("seventh", new ScoreBasedLifeTimeManager<RoosterBrownHorizontal>(Game, 53, 2));
            result.Add("police3", new ScoreBasedLifeTimeManager<RoosterPoliceHorizontal>(Game, 64, 1));
            result.Add("police4", new ScoreBasedLifeTimeManager<RoosterPoliceWhiteHorizontal>(Game, 99, 1));
            result.Add("police5", new ScoreBasedLifeTimeManager<RoosterPoliceHorizontal>(Game, 112, 1));

            return result;
        }
    }
}
