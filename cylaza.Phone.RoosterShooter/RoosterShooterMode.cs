/*
 * Sets up the play mode: it creates the player at a fixed scale, builds no level of its own, and
 * lays out the heads-up display as score text, time text and one icon per health point. Each
 * Update first runs the base update, then copies the elapsed time and the current level score into
 * the two text entries, and finally switches health icons on or off to match the player's
 * remaining health. The icon count is fixed when CreateGameInfos runs, from the health
 * Game.CurrentMode.Player has at that moment.
 */
using System;
using System.Collections.Generic;
using Cylaza.Phone.GameEngine;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using Microsoft.Phone;
using Microsoft.Xna.Framework.Input.Touch;

namespace cylaza.Phone.RoosterShooter
{
    public class RoosterShooterMode : Mode
    {
        private const double PLAYER_SCALE = 1.0;

        public RoosterShooterMode(Game game)
            : base(game)
        {
        }

        protected override Level CreateLevel()
        {
            return null;
        }

        protected override Player CreatePlayer()
        {
            RoosterShooterPlayer result = new RoosterShooterPlayer(base.Game);
            // PLAYER_SCALE is 1.0, so the player is drawn at its natural size.
            result.Scale = PLAYER_SCALE;
            return result;
        }


        protected override Dictionary<string, GameInfo> CreateGameInfos()
        {

            Dictionary<string, GameInfo> result = new Dictionary<string, GameInfo>();

            SpriteFont font = base.Game.ContentManager.Load<SpriteFont>("gameFont");
            
            // Text sits 10 pixels below GamePadBounds.Height, which is the height of the bounds
            // and not their bottom edge; text entries add a further 7.
            int textPosY = base.Game.GamePadBounds.Height+10;
            int position = base.Game.GamePadBounds.Left;

            GameInfo info = new GameInfo(base.Game) { Font = font, Text = AppResource.strGameScore, DynamicText = new String[]{ string.Empty }, Position = new Vector2(position, textPosY+7)};
            result.Add("score", info);
            // Layout example: score at Left, time at Left+170, and the first icon at Left+270+25 =
            // Left+295, each later icon 25 pixels further right.
            position += 170;
            
            info = new GameInfo(base.Game) { Font = font, Text = AppResource.strGameTime, DynamicText = new String[]{ string.Empty }, Position = new Vector2(position, textPosY+7)};
            result.Add("time", info);

            position += 100;
            

            var healthTexture = base.Game.ContentManager.Load<Microsoft.Xna.Framework.Graphics.Texture2D>("hunter");
            // One icon per current health point, keyed health_0, health_1 and so on, so
            // CheckPlayerLife can find them by index.
            for (int i = 0; i < base.Game.CurrentMode.Player.Health; i++)
            {
                position += 25;
                GameInfo health = new GameInfo(base.Game) { Texture2D = healthTexture, Position = new Vector2(position, textPosY) };
                result.Add(string.Format("health_{0}", i), health);
            }
            return result;
        }

        public override void Update(int gameTime)
        {
            base.Update(gameTime);
            // DynamicText holds one string, set up as a one-element array in CreateGameInfos.
            base.GameInfos["time"].DynamicText[0] = base.Game.ElapsedTime.ToString();
            base.GameInfos["score"].DynamicText[0] = base.Game.CurrentMode.Level.CurrentScore.ToString();

            CheckPlayerLife();
        }



        private void CheckPlayerLife()
        {
            // Icons 0 through Health, inclusive, are switched on here. The second loop then
            // switches off Health through 4, so index Health ends up off. Example: with Health 3,
            // icons 0 to 2 stay on and icons 3 and 4 are off. With a negative Health the first
            // loop does nothing and the second turns off icons 0 to 4.
            for (int i = 0; i <= base.Game.CurrentMode.Player.Health; i++)
            {
                // Keys that were never created are skipped, which covers icons above the starting
                // health.
                if (base.GameInfos.ContainsKey(string.Format("health_{0}",i)))
                {
                    base.GameInfos[string.Format("health_{0}",i)].Active = true;
                }
            }
            for (int i = base.Game.CurrentMode.Player.Health; i < 5; i++)
            {
                if (base.GameInfos.ContainsKey(string.Format("health_{0}",i)))
                {
                    base.GameInfos[string.Format("health_{0}",i)].Active = false;
                }
            }

        }

    }
}
