/*
 * Supplies the endless game mode: when the base mode needs a level, the game's level number picks
 * an endless level, and the game stops only when the player's health reaches 0.
 */
using System;
using Cylaza.Phone.GameEngine;

namespace cylaza.Phone.RoosterShooter
{
    public class EndlessMode : RoosterShooterMode
    {
        public EndlessMode(Game game)
            : base(game)
        {
        }

        protected override Level CreateLevel()
        {
            // The cast reaches LevelNumber on the app's Game type; numbers 1 to 10 map to
            // LevelEndless1 to LevelEndless10.
            var levelNumber = ((Game)Game).LevelNumber;

            switch (levelNumber)
            {
                case 1: return new LevelEndless1(Game);
                case 2: return new LevelEndless2(Game);
                case 3: return new LevelEndless3(Game);
                case 4: return new LevelEndless4(Game);
                case 5: return new LevelEndless5(Game);
                case 6: return new LevelEndless6(Game);
                case 7: return new LevelEndless7(Game);
                case 8: return new LevelEndless8(Game);
                case 9: return new LevelEndless9(Game);
                case 10: return new LevelEndless10(Game);
          }
            // Any other number, such as 0 or 11, has no level and fails here.
            throw new InvalidOperationException("The level " + levelNumber + " is not supported.");
        }

        protected override void CheckGameOver()
        {
            // No time limit is checked, so play goes on while health stays above 0.
            if (Player.Health == 0)
            {
                Game.Stop();
            }
        }
        
    }
}
