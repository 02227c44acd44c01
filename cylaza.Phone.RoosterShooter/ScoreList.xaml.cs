/*
 * A user control that shows up to five dated scores for one game mode. It also shows an ad control
 * only while the app reports trial-test mode.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Cylaza.Phone.Gaming.ScoreCard;

namespace cylaza.Phone.RoosterShooter
{
    public partial class ScoreList : UserControl
    {
        public ScoreList()
        {
            InitializeComponent();
            ShowAdvertisingWhenTrial();
        }

        private void ShowAdvertisingWhenTrial()
        {
            // If Application.Current is not an App, the as cast yields null and the ad control is
            // collapsed.
            App app = Application.Current as App;
            if (app != null && app.IsTrialTest)
            {
                this.adControl1.Visibility = System.Windows.Visibility.Visible;
            }
            else
            {
                this.adControl1.Visibility = System.Windows.Visibility.Collapsed;
            }
        }

        /// <summary>
        /// Fills the five fixed rows of this list with the scores stored for the given mode name,
        /// as read from the score card saved under the game's name.
        /// </summary>
        public void Bind(string mode)
        {
            // The two lists pair each date block with its score block by index, which caps the
            // display at five rows.
            List<TextBlock> txtBlkDate = new List<TextBlock>() { TxtBlkDate1, TxtBlkDate2, TxtBlkDate3, TxtBlkDate4, TxtBlkDate5 };
            List<TextBlock> txtBlkScore = new List<TextBlock>() { TxtBlkScore1, TxtBlkScore2, TxtBlkScore3, TxtBlkScore4, TxtBlkScore5 };

            // The score card is read anew on every Bind call, using the game's name as the storage
            // key.
            ScordCard card = IsolatedStorageManager.ReadScordCard(App.GameName);
            List<Score> orderedScores = card.GetOrderedScores(mode, false).ToList<Score>();
            if (orderedScores.Count() > 0)
            {
                // The loop stops at whichever is shorter, the score list or the five rows. With
                // three scores, rows 4 and 5 keep whatever text they already held, because rows
                // are cleared only when there are no scores at all.
                for (int i = 0; (i < orderedScores.Count) && (i < txtBlkDate.Count); i++)
                {
                    // The "g" format is the short date and time pattern of the current culture.
                    txtBlkDate[i].Text = orderedScores[i].Date.ToString("g");
                    txtBlkScore[i].Text = orderedScores[i].Points.ToString();
                }
            }
            else
            {
                for (int i = 0; i < txtBlkDate.Count; i++)
                {
                    txtBlkDate[i].Text = string.Empty;
                    txtBlkScore[i].Text = string.Empty;
                }
            }
        }
    }
}
