/*
 * Keeps one score card per application in a single isolated-storage file, and per-level scores in
 * the application settings dictionary. Saving a card deletes any existing file, then writes the
 * card's OuterXml as one length-prefixed string. Reading opens that file and rebuilds the card
 * from the string, or builds a fresh card named after the game when no file exists. Level scores
 * are keyed by level name and read back as 0 when absent.
 */
using System;
using System.IO;
using System.IO.IsolatedStorage;
using Cylaza.BusinessEntities.Base;

namespace Cylaza.Phone.Gaming.ScoreCard
{
	public sealed class IsolatedStorageManager
	{
		#region Fields
		private const string
			StorageName = "/ScordCard";
		#endregion

		#region Private
		private static void SaveScordCardToStorage(ScordCard scoreCard, IsolatedStorageFile storage)
		{
			using (IsolatedStorageFileStream file = storage.CreateFile(StorageName))
			{
				using (BinaryWriter writer = new BinaryWriter(file))
				{
					// BinaryWriter writes a length prefix before the string, which is the format
					// ReadString in ReadScoreCardFromStorage expects.
					writer.Write(scoreCard.OuterXml);
				}
			}
		}

		private static void RemoveExistingScoreCard(IsolatedStorageFile storage)
		{
			if (storage.FileExists(StorageName))
			{
				storage.DeleteFile(StorageName);
			}
		}

		private static ScordCard ReadScoreCardFromStorage(IsolatedStorageFile storage)
		{
			using (IsolatedStorageFileStream file = storage.OpenFile(StorageName, FileMode.Open))
			{
				string
					xmlContents = string.Empty;

				using (BinaryReader reader = new BinaryReader(file))
				{
					// Reads back exactly the one length-prefixed string that
					// SaveScordCardToStorage wrote.
					xmlContents = reader.ReadString();
				}
				return new ScordCard(xmlContents);
			}
		}
		#endregion

		#region Public
		/// <summary>
		/// Saves the score card to isolated storage.
		/// </summary>
		/// <param name="scoreCard">The score card.</param>
		public static void SaveScoreCard(ScordCard scoreCard)
		{
			if (scoreCard == null)
			{
				throw new ArgumentNullException("scoreCard");
			}

			using (IsolatedStorageFile storage = IsolatedStorageFile.GetUserStoreForApplication())
			{
				RemoveExistingScoreCard(storage);
				SaveScordCardToStorage(scoreCard, storage);
			}
		}

		/// <summary>
		/// Reads the score card from isolated storage or a new one if not exits.
		/// </summary>
		/// <returns>Score card.</returns>
		public static ScordCard ReadScordCard(string gameName)
		{
			using (IsolatedStorageFile storage = IsolatedStorageFile.GetUserStoreForApplication())
			{
				ScordCard
					scoreCard = null;

				// The gameName argument is applied only to a newly built card; a card read from
				// storage keeps the name it was saved with.
				if (!storage.FileExists(StorageName))
				{
					scoreCard = new ScordCard();
					scoreCard.GameName = gameName;
				}
				else
				{
					scoreCard = ReadScoreCardFromStorage(storage);
				}
				return scoreCard;
			}
		}
        /// <summary>
        /// Saves the level's score
        /// </summary>
        public static void SaveLevelScore(string levelName, int score)
        {
            if (levelName == null)
                throw new ArgumentNullException("levelName");
            IsolatedStorageSettings
                settings = IsolatedStorageSettings.ApplicationSettings;
            // Assigning through the indexer overwrites any earlier score stored for the same level
            // name.
            settings[levelName] = score;
        }

        public static int RetrieveOrDefault(string levelName)
        {
            int result = 0;

            IsolatedStorageSettings
                settings = IsolatedStorageSettings.ApplicationSettings;

            if (settings.Contains(levelName))
                result = (int)settings[levelName];
            return result;
        }
		#endregion
	}
}
