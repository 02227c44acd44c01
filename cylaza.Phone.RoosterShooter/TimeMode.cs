/*
 * Runs the timed mode: level numbers 1 to 10 map to Level1 to Level10. The game stops on zero
 * health or when the elapsed time equals an end time of 60. The remaining time is written to the
 * display on every update.
 */
using System;
using Cylaza.Phone.GameEngine;

namespace cylaza.Phone.RoosterShooter
{
    /// <summary>
    /// In the time mode you are getting points until time ran out or the rooster player is dead
    /// </summary>
    public sealed class TimeMode : RoosterShooterMode
    {
        public TimeMode(Game game)
            : base(game)
        {
            // CheckGameOver and Update both measure against this value.
            EndTime = 60;
        }

        protected override Level CreateLevel()
        {
            var levelNumber = ((Game)Game).LevelNumber;

            switch (levelNumber)
            {
                case 1:
                    return new Level1(Game);
                case 2:
                    return new Level2(Game);
                case 3:
                    return new Level3(Game);
                case 4:
                    return new Level4(Game);
                case 5:
                    return new Level5(Game);
                case 6:
                    return new Level6(Game);
                case 7:
                    return new Level7(Game);
                case 8:
                    return new Level8(Game);
                case 9:
                    return new Level9(Game);
                case 10:
                    return new Level10(Game);
            }

            // Numbers outside 1 to 10, such as 0 or 11, have no level and fail here.
            throw new InvalidOperationException("The level " + levelNumber + " is not supported.");
        }

        protected override void CheckGameOver()
        {
            // Either condition alone stops the game.
            if (Player.Health == 0 || Game.ElapsedTime == EndTime)
            {
                Game.Stop();
            }
        }

        public override void Update(int gameTime)
        {
            base.Update(gameTime);
            // After the base update, the "time" text shows EndTime minus ElapsedTime; with
            // ElapsedTime 45 it shows "15". EndTime is read through App.Game.CurrentMode rather
            // than this instance.
            GameInfos["time"].DynamicText[0] = (App.Game.CurrentMode.EndTime - Game.ElapsedTime).ToString();
        }
    }
}
