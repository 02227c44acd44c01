/*
 * Drives one game mode. Initialize builds the player, then the level, then the keyed game infos
 * through abstract factory methods, and initializes each in that order. Update and Draw forward to
 * the player and to every game info; the Level is created and initialized here but is not updated
 * or drawn by this class. Clean disposes the level, the player and the infos and nulls them.
 */
using Microsoft.Xna.Framework;
using System.Collections.Generic;

namespace Cylaza.Phone.GameEngine
{
    public abstract class Mode : GameComponent
    {
        #region Protected_Methods

        protected internal abstract Level CreateLevel();
        protected internal abstract Player CreatePlayer();
        protected internal abstract Dictionary<string, GameInfo> CreateGameInfos();
        /// <summary>
        /// Does nothing by default; subclasses may override it to decide when the game ends.
        /// </summary>
        protected internal virtual void CheckGameOver() { }

        #endregion Protected_Methods

        #region Constructor

        public Mode(Game game) : base(game)
        {
            GameInfos = new Dictionary<string, GameInfo>();
        }

        #endregion Constructor

        #region Public_Fields

        /// <summary>
        /// The current playing level.
        /// </summary>
        public Level Level { get; set; }

        /// <summary>
        /// The end time in milliseconds.
        /// </summary>
        public int EndTime { get; set; }

        #endregion Public_Fields

        #region Protected_Fields

        protected Dictionary<string, GameInfo> GameInfos { get; private set; }
        /// <summary>
        /// Set only by Initialize, and null before it runs.
        /// </summary>
        public Player Player { get; private set; }

        #endregion Protected_Fields

        #region Private_Methods

        protected override void Clean()
        {
            // Level is disposed without a null check, so Clean expects Initialize to have run.
            Level.Dispose();
            Level = null;

            if (Player != null)
            {
                Player.Dispose();
                Player = null;
            }

            foreach (var gameInfo in GameInfos.Values)
            {
                gameInfo.Dispose();
            }
            GameInfos = null;
        }

        #endregion Private_Methods

        #region Overrides

        public override void Initialize()
        {
            Player = CreatePlayer();
            Player.Initialize();

            Level = CreateLevel();
            Level.Initialize();

            // A null result keeps the empty dictionary made in the constructor, so the loops below
            // simply do nothing.
            var createdGameInfos = CreateGameInfos();
            if (createdGameInfos != null)
            {
                GameInfos = createdGameInfos;
            }

            foreach (var gameInfo in GameInfos.Values)
            {
                gameInfo.Initialize();
            }
        }

        public override void Update(int gameTime)
        {
            Player.Update(gameTime);

            foreach (var gameInfo in GameInfos.Values)
            {
                gameInfo.Update(gameTime);
            }
        }

        public override void Draw(int gameTime)
        {
            Player.Draw(gameTime);

            foreach (var gameInfo in GameInfos.Values)
            {
                gameInfo.Draw(gameTime);
            }
        }

        #endregion Overrides
    }
}
