/*
 * Defines the fourth endless level. It resets the shared game's elapsed time when constructed,
 * keeps its best score under its level name and uses the base class background. Apart from a
 * random-time Halloween target during the event window, it spawns only through score-based
 * lifetime managers.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Microsoft.Xna.Framework.Input.Touch;
using Microsoft.Xna.Framework.Content;
using cylaza.Phone.RoosterShooter;
using Cylaza.Phone.GameEngine;

namespace cylaza.Phone.RoosterShooter
{
    public sealed class LevelEndless4 : RoosterShooterLevel
    {
        public LevelEndless4(Cylaza.Phone.GameEngine.Game game)
            : base(game)
        {
            // This sets the elapsed time on the static App.Game, not on the game argument. Timing
            // for this level therefore starts from 0 whenever a new instance is built.
            App.Game.ElapsedTime = 0;
        }

        public override string LevelName
        {
            get { return "LevelEndless4"; }
        }

        public override int FinishingScore
        {
            get { return 500; }
        }

        public override int MaximumAchievedScore
        {
            // The getter and setter both use LevelName as the storage key, so each endless level
            // keeps its own best score.
            get { return RetrieveMaximumAchievedScore(LevelName); }
            set { SaveMaximumAchievedScore(LevelName, value); }
        }

        /*
        * Definitions moved from RoosterShooterLevel to overcome weird bugs
        * found during the build for the Marketplace submission.
        * Don't ask me why, just don't move them back to the base class     
        **/
        protected override Dictionary<string, ILifeTimeManager> CreateLifeTimeManagers()
        {
            var result = new Dictionary<string, ILifeTimeManager>();

            // The date check is the same as in the regular levels. The Halloween entry exists only
            // from 17 October up to the start of 11 November.
            if (((App)App.Current).IsHalloweenTime)
                result.Add("eventHalloweenTarget", new RandomTimeLifeTimeManager<HalloweenTarget>(Game, 1, 10, 15));

            // The first numbers rise from 0 to 934 in list order. The second numbers fall from 3,
            // to 2, to 1 after the first five entries.
            result.Add("first", new ScoreBasedLifeTimeManager<RoosterWhiteHorizontal>(Game, 0, 3));
            result.Add("second", new ScoreBasedLifeTimeManager<RoosterBrownHorizontal>(Game, 7, 2));
            result.Add("police", new ScoreBasedLifeTimeManager<RoosterPoliceHorizontal>(Game, 23, 2));
            result.Add("third", new ScoreBasedLifeTimeManager<RoosterBrownHorizontal>(Game, 45, 2));
            result.Add("fourth", new ScoreBasedLifeTimeManager<RoosterWhiteHorizontal>(Game, 94, 2));
            // Keys such as police1 through police8 must stay unique, because Dictionary.Add throws
            // on a duplicate key even when the type and numbers differ.
            result.Add("police1", new ScoreBasedLifeTimeManager<RoosterPoliceHorizontal>(Game, 144, 1));
            result.Add("fifth", new ScoreBasedLifeTimeManager<RoosterWhiteHorizontal>(Game, 201, 1));
            result.Add("six", new ScoreBasedLifeTimeManager<RoosterBrownHorizontal>(Game, 249, 1));
            result.Add("police2", new ScoreBasedLifeTimeManager<RoosterPoliceHorizontal>(Game, 302, 1));
            result.Add("seventh", new ScoreBasedLifeTimeManager<RoosterWhiteHorizontal>(Game, 390, 1));
            // From this entry on, the police targets use RoosterPoliceWhiteHorizontal, except the
            // entry at 599.
            result.Add("police3", new ScoreBasedLifeTimeManager<RoosterPoliceWhiteHorizontal>(Game, 460, 1));
            result.Add("eigth", new ScoreBasedLifeTimeManager<RoosterBrownHorizontal>(Game, 512, 1));
            result.Add("police4", new ScoreBasedLifeTimeManager<RoosterPoliceHorizontal>(Game, 599, 1));
            result.Add("ninth", new ScoreBasedLifeTimeManager<RoosterBrownHorizontal>(Game, 700, 1));
            result.Add("police5", new ScoreBasedLifeTimeManager<RoosterPoliceWhiteHorizontal>(Game, 745, 1));
            result.Add("police6", new ScoreBasedLifeTimeManager<RoosterPoliceWhiteHorizontal>(Game, 807, 1));
            result.Add("police7", new ScoreBasedLifeTimeManager<RoosterPoliceWhiteHorizontal>(Game, 867, 1));
            result.Add("police8", new ScoreBasedLifeTimeManager<RoosterPoliceWhiteHorizontal>(Game, 934, 1));

            return result;
        }

    }
}
