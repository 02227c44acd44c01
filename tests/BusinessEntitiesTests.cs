/*
 * Round-trips a score card through its OuterXml and checks that typed attributes, child items and
 * collection assignment survive. CreateItem both makes a score and adds it. RemoveAt removes by
 * position. Assigning Scores from one card to another carries the items over and leaves the
 * receiving card's own attributes alone.
 */
using System;
using System.Linq;
using Cylaza.Phone.Gaming.ScoreCard;
using Xunit;

namespace Tests
{
    /// <summary>XML-backed entities, through the score card's own generated classes.</summary>
    public class BusinessEntitiesTests
    {
        [Fact]
        public void ScoreCardKeepsTypedAttributesAndChildrenThroughItsXml()
        {
            var card = new ScordCard { GameName = "Rooster Shooter" };
            var first = card.Scores.CreateItem();
            first.Mode = "Time";
            first.Points = 42;
            first.Date = new DateTime(2012, 3, 6, 14, 14, 8);
            var second = card.Scores.CreateItem();
            second.Mode = "Reload";
            second.Points = 7;

            // The copy is parsed from the outer XML, so Points and Date must come back as their
            // own types.
            var copy = new ScordCard(card.OuterXml);

            Assert.Equal("Rooster Shooter", copy.GameName);
            Assert.Equal(2, copy.Scores.Count);
            Assert.Equal(42, copy.Scores[0].Points);
            Assert.Equal(new DateTime(2012, 3, 6, 14, 14, 8), copy.Scores[0].Date);
            Assert.Equal("Reload", copy.Scores[1].Mode);

            copy.Scores.RemoveAt(0);
            Assert.Equal(7, copy.Scores.Single().Points);

            var fresh = new ScordCard();
            fresh.Scores = copy.Scores;
            Assert.Equal(7, fresh.Scores.Single().Points);
            card.Scores = copy.Scores;
            Assert.Equal(7, card.Scores.Single().Points);
            Assert.Equal("Rooster Shooter", card.GameName);
        }
    }
}
