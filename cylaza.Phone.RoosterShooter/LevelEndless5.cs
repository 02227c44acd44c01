/*
 * Defines the fifth endless level. It resets the shared game's elapsed time when built, draws the
 * Hintergrund3 background and stores its best score under its level name. It mixes score-based
 * managers with random-time managers for vertical, side-moving, racer and flying-pig targets.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Microsoft.Xna.Framework.Input.Touch;
using Microsoft.Xna.Framework.Content;
using cylaza.Phone.RoosterShooter;
using Cylaza.Phone.GameEngine;
using System.IO.IsolatedStorage;

namespace cylaza.Phone.RoosterShooter
{
    public sealed class LevelEndless5 : RoosterShooterLevel
    {
        public LevelEndless5(Cylaza.Phone.GameEngine.Game game)
            : base(game)
        {
            // Elapsed time on the static App.Game restarts at 0 each time this level object is
            // created.
            App.Game.ElapsedTime = 0;
        }

        public override string LevelName
        {
            get { return "LevelEndless5"; }
        }

        public override int FinishingScore
        {
            get { return 600; }
        }

        public override int MaximumAchievedScore
        {
            get { return RetrieveMaximumAchievedScore(LevelName); }
            // Reads and writes go through the base helpers keyed by LevelName, so this record is
            // separate from LevelEndless4's.
            set { SaveMaximumAchievedScore(LevelName, value); }
        }

        protected override Texture2D CreateBackground()
        {
            // The string names the content asset to load. The engine Texture2D wrapper ties that
            // loaded texture to this Game.
            return new Texture2D(Game, Game.ContentManager.Load<Microsoft.Xna.Framework.Graphics.Texture2D>("Hintergrund3"));
        }

        /*
        * Definitions moved from RoosterShooterLevel to overcome weird bugs
        * found during the build for the Marketplace submission.
        * Don't ask me why, just don't move them back to the base class     
        **/
        protected override Dictionary<string, ILifeTimeManager> CreateLifeTimeManagers()
        {
            var result = new Dictionary<string, ILifeTimeManager>();

            // The Halloween target is added only while IsHalloweenTime is true, from midnight on
            // 17 October until midnight starting 11 November.
            if (((App)App.Current).IsHalloweenTime)
                result.Add("eventHalloweenTarget", new RandomTimeLifeTimeManager<HalloweenTarget>(Game, 1, 10, 15));

            // Random-time and score-based managers share one dictionary. Only the key must be
            // unique, since Dictionary.Add throws on a repeat.
            result.Add("first", new ScoreBasedLifeTimeManager<RoosterWhiteHorizontal>(Game, 0, 3));
            // Compared with LevelEndless4, several score-based slots are replaced here by
            // random-time managers. These are second, police1, fifth and police2, and
            // LevelEndless4 had them at 7, 144, 201 and 302.
            result.Add("second", new RandomTimeLifeTimeManager<RoosterWhiteVertical>(Game, 1, 8, 16));
            result.Add("police", new ScoreBasedLifeTimeManager<RoosterPoliceHorizontal>(Game, 23, 2));
            result.Add("third", new ScoreBasedLifeTimeManager<RoosterBrownHorizontal>(Game, 45, 2));
            result.Add("fourth", new ScoreBasedLifeTimeManager<RoosterWhiteHorizontal>(Game, 94, 2));
            result.Add("police1", new RandomTimeLifeTimeManager<RoosterPoliceBrownVertical>(Game, 1, 15, 20));
            result.Add("fifth", new RandomTimeLifeTimeManager<RoosterRacerWhiteSide>(Game, 1, 20, 30));
            result.Add("six", new ScoreBasedLifeTimeManager<RoosterBrownHorizontal>(Game, 249, 1));
            result.Add("pig", new RandomTimeLifeTimeManager<FlyingPigHorizontal>(Game, 1, 60, 200));
            result.Add("police2", new RandomTimeLifeTimeManager<RoosterPoliceBrownSide>(Game, 1, 60, 80));
            result.Add("seventh", new ScoreBasedLifeTimeManager<RoosterWhiteHorizontal>(Game, 390, 1));
            // Several later police entries pass 2 as the second number where LevelEndless4 passes
            // 1. The list ends at police7, with 923 as the highest first number.
            result.Add("police3", new ScoreBasedLifeTimeManager<RoosterPoliceWhiteHorizontal>(Game, 460, 2));
            result.Add("eigth", new ScoreBasedLifeTimeManager<RoosterBrownHorizontal>(Game, 512, 1));
            result.Add("police4", new ScoreBasedLifeTimeManager<RoosterPoliceHorizontal>(Game, 599, 2));
            result.Add("ninth", new ScoreBasedLifeTimeManager<RoosterBrownHorizontal>(Game, 700, 1));
            result.Add("police5", new ScoreBasedLifeTimeManager<RoosterPoliceHorizontal>(Game, 756, 1));
            result.Add("police6", new ScoreBasedLifeTimeManager<RoosterPoliceWhiteHorizontal>(Game, 845, 2));
            result.Add("police7", new ScoreBasedLifeTimeManager<RoosterPoliceHorizontal>(Game, 923, 1));

            return result;
        }

    }
}
