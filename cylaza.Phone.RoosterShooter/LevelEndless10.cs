/*
 * Configures an endless level. It gives the level a name under which its best score is stored,
 * sets a finishing score of 1100, loads a background and draws a foreground over it each frame. It
 * also builds the dictionary of lifetime managers that the RoosterShooterLevel base works with,
 * mixing random-time and score-based managers with an optional Halloween entry. The constructor
 * resets the game-wide elapsed time when the level is created.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Cylaza.Phone.GameEngine;
using Microsoft.Xna.Framework.Graphics;
using System.Windows;

namespace cylaza.Phone.RoosterShooter
{
  public sealed class LevelEndless10 : RoosterShooterLevel
  {
    public LevelEndless10(Cylaza.Phone.GameEngine.Game game)
      : base(game)
    {
      App.Game.ElapsedTime = 0;
    }

    #region Field

		private Cylaza.Phone.GameEngine.Texture2D _foreground;

		#endregion

    #region Properties
    public override string LevelName
    {
      get { return "LevelEndless10"; }
    }

    public override int FinishingScore
    {
      get { return 1100; }
    }

    /// <summary>
    /// LevelName is the key for the stored best score, so renaming the level reads and writes a
    /// different entry from the one already saved.
    /// </summary>
    public override int MaximumAchievedScore
    {
      get { return RetrieveMaximumAchievedScore(LevelName); }
      set { SaveMaximumAchievedScore(LevelName, value); }
    }

    #endregion

    #region Public Methods

    #endregion

    #region Private Methods

    protected override Cylaza.Phone.GameEngine.Texture2D CreateBackground()
    {
      // The background is loaded from the content manager by asset name each time the base asks
      // for it.
      return new Cylaza.Phone.GameEngine.Texture2D(Game, Game.ContentManager.Load<Microsoft.Xna.Framework.Graphics.Texture2D>("Hintergrund4"));
    }

		public override void Draw(int gameTime)
		{
			base.Draw(gameTime);

			// A new foreground wrapper is created on every Draw call. It is drawn after base.Draw,
			// so it lands on top of whatever the base drew this frame.
			_foreground = new Cylaza.Phone.GameEngine.Texture2D(Game, Game.ContentManager.Load<Microsoft.Xna.Framework.Graphics.Texture2D>("Hintergrund4-Baum"));

			if (_foreground != null)
			{
				_foreground.Draw(gameTime);
			}
		}

    protected override Dictionary<string, ILifeTimeManager> CreateLifeTimeManagers()
    {
      // Keys are labels only. Dictionary.Add throws ArgumentException on a repeated key, so any
      // new entry needs a name not used below.
      var lifeTimeMgrs = new Dictionary<string, ILifeTimeManager>();
      
      // IsHalloweenTime is read each time this method runs, so the Halloween target is only in
      // dictionaries built while it is true.
      if (((App)Application.Current).IsHalloweenTime)
      {
          lifeTimeMgrs.Add(
           "eventHalloweenTarget",
           new RandomTimeLifeTimeManager<HalloweenTarget>(Game, 1, 10, 15));
      }

      // Random-time managers take Game followed by three integers, here 1, 120 and 140.
      lifeTimeMgrs.Add(
          "thief",
          new RandomTimeLifeTimeManager<RoosterThiefWhiteVertical>(
              Game,
              1,
              120,
              140));
      // "first" and "second" both manage RoosterWhiteHorizontal with a first number of 0. They
      // differ only in the last argument, 2 versus 1.
      lifeTimeMgrs.Add(
          "first",
          new ScoreBasedLifeTimeManager<RoosterWhiteHorizontal>(
              Game,
              0,
              2));
      lifeTimeMgrs.Add(
        "second",
        new ScoreBasedLifeTimeManager<RoosterWhiteHorizontal>(
            Game,
            0,
            1));
      lifeTimeMgrs.Add(
          "police",
          new RandomTimeLifeTimeManager<RoosterPoliceWhiteVertical>(
              Game,
              1,
              8,
              16));
      // The score-based entries from here on are listed with ascending first numbers: 57, 94, 278,
      // 512, 634, 708, 811, 935, 1154, 1235, 1412, 1607 and 1799.
      lifeTimeMgrs.Add(
          "third",
          new ScoreBasedLifeTimeManager<RoosterBrownHorizontal>(
              Game,
              57,
              2));
      lifeTimeMgrs.Add(
          "fourth",
          new ScoreBasedLifeTimeManager<RoosterWhiteHorizontal>(
              Game,
              94,
              2));

      lifeTimeMgrs.Add(
          "police1",
          new RandomTimeLifeTimeManager<RoosterPoliceBrownVertical>(
              Game,
              1,
              10,
              20));
      // This is the only RoosterRacerWhiteSide entry, using random-time values 40 and 60.
      lifeTimeMgrs.Add(
          "fifth",
          new RandomTimeLifeTimeManager<RoosterRacerWhiteSide>(
              Game,
              1,
              40,
              60));
      lifeTimeMgrs.Add(
          "six",
          new ScoreBasedLifeTimeManager<RoosterBrownHorizontal>(
              Game,
              278,
              3));
      // The pig entry has the widest spread between its last two values, 60 to 200.
      lifeTimeMgrs.Add(
        "pig",
        new RandomTimeLifeTimeManager<FlyingPigHorizontal>(
          Game,
          1,
          60,
          200));

      lifeTimeMgrs.Add(
        "police2",
        new RandomTimeLifeTimeManager<RoosterPoliceBrownSide>(
            Game,
            1,
            60,
            80));
      lifeTimeMgrs.Add(
        "seventh",
        new ScoreBasedLifeTimeManager<RoosterWhiteHorizontal>(
            Game,
            512,
            2));
      lifeTimeMgrs.Add(
        "police3",
        new ScoreBasedLifeTimeManager<RoosterPoliceWhiteHorizontal>(
            Game,
            634,
            3));
      lifeTimeMgrs.Add(
        "eigth",
        new ScoreBasedLifeTimeManager<RoosterBrownHorizontal>(
            Game,
            708,
            3));
      lifeTimeMgrs.Add(
        "police4",
        new ScoreBasedLifeTimeManager<RoosterPoliceHorizontal>(
            Game,
            811,
            2));
      lifeTimeMgrs.Add(
        "ninth",
        new ScoreBasedLifeTimeManager<RoosterBrownHorizontal>(
            Game,
            935,
            3));
      // This entry uses the same type as "police" but with the values 120 and 150 instead of 8 and
      // 16.
      lifeTimeMgrs.Add(
        "police5",
        new RandomTimeLifeTimeManager<RoosterPoliceWhiteVertical>(
            Game,
            1,
            120,
            150));
      lifeTimeMgrs.Add(
          "tenth",
          new RandomTimeLifeTimeManager<RoosterWhiteSide>(
              Game,
              1,
              100,
              150));

      // This and the following score-based entries use numbers above the FinishingScore of 1100:
      // 1154, 1235, 1412, 1607 and 1799.
      lifeTimeMgrs.Add(
        "police6",
        new ScoreBasedLifeTimeManager<RoosterPoliceHorizontal>(
            Game,
            1154,
            2));
      lifeTimeMgrs.Add(
        "police7",
        new ScoreBasedLifeTimeManager<RoosterPoliceWhiteHorizontal>(
            Game,
            1235,
            1));


      lifeTimeMgrs.Add(
        "police8",
        new ScoreBasedLifeTimeManager<RoosterPoliceHorizontal>(
            Game,
            1412,
            2));

      lifeTimeMgrs.Add(
        "police9",
        new ScoreBasedLifeTimeManager<RoosterPoliceHorizontal>(
            Game,
            1607,
            1));


      // The key name skips police10. Keys need only be unique, not sequential.
      lifeTimeMgrs.Add(
        "police11",
        new ScoreBasedLifeTimeManager<RoosterPoliceWhiteHorizontal>(
            Game,
            1799,
            1));

      // The dictionary holds 23 entries, or 24 when the Halloween target is added.
      return lifeTimeMgrs;
    }

    #endregion
  }
}
