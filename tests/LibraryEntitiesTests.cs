/*
 * Checks the entity layer that scores and the shop sit on: entities whose data live in an XML node
 * state, typed collections over repeated child elements, rule message collections, and the storage
 * helpers for score cards and level bests. The private Order subclass exposes protected helpers so
 * their conversion and validation rules can be called directly, and CardWithPoints builds cards
 * through CreateItem. Several checks write entities out through OuterXml, WriteXml or
 * DataContractSerializer and read them back, asserting that values, flags and rules survive. The
 * factory test clears a static default, so its registration step must stay after the reset.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Runtime.Serialization;
using System.Xml;
using Cylaza.BusinessEntities.Base;
using Cylaza.BusinessEntities.StateTypes;
using Cylaza.BusinessEntities.Validation;
using Cylaza.Phone.Gaming.ScoreCard;
using Cylaza.Phone.Gaming.Tools.Shop;
using Xunit;

namespace Tests
{
    /// <summary>Score storage, the shop list and the business entities behind them.</summary>
    public class LibraryEntitiesTests
    {
        /// <summary>An entity of the test's own, to reach the protected rule helpers as a subclass does.</summary>
        [DataContract]
        private sealed class Order : EntityBase
        {
            /// <summary>
            /// The name passed to the base is the entity's root element, which is why an empty
            /// Order's XML is &lt;Order /&gt;.
            /// </summary>
            public Order() : base("Order")
            {
            }

            /// <summary>
            /// Nullable, so an absent discount element reads as null. A plain value read with no
            /// data throws instead, as Score.Points does below.
            /// </summary>
            public decimal? Discount
            {
                get { return GetElementValueNullable<decimal>("discount"); }
                set { SetElementValueNullable("discount", value); }
            }

            /// <summary>
            /// Passes straight through to the protected check, so the test sees its answer for a
            /// given path and target type.
            /// </summary>
            public static bool Convertible<T>(string xpath, IGraphNodeState state)
            {
                return CheckIsConvertible<T>(xpath, state);
            }

            public void ValidatePrice(RuleMessageCollection broken, RuleMessageCollection passed)
            {
                // Checks the "price" element as an int and files the outcome under the key "Price"
                // in one of the two collections.
                ValidateValue<int>("price", "Price", broken, passed);
            }

            protected override IGraphNodeState CreateGraphNodeState(string rootNode)
            {
                return new XDocumentNodeState(rootNode);
            }

            /// <summary>
            /// Both overloads supply the XML-backed state; this one uses the same root name as the
            /// constructor.
            /// </summary>
            protected override IGraphNodeState CreateGraphNodeState()
            {
                return new XDocumentNodeState("Order");
            }
        }

        private static ScordCard CardWithPoints(params int[] points)
        {
            var card = new ScordCard { GameName = "Rooster Shooter" };
            foreach (int value in points)
            {
                // Each CreateItem adds a new score to the card's list, so the given points come
                // back in the same order.
                var score = card.Scores.CreateItem();
                score.Points = value;
            }
            return card;
        }

        [Fact]
        public void ScoreCardAndLevelBestRoundTripThroughIsolatedStorage()
        {
            using (PhoneSession.Launch())
            {
                // With no saved card, reading returns a new, empty card named after the argument.
                Assert.Equal("New Game", IsolatedStorageManager.ReadScordCard("New Game").GameName);
                Assert.Equal(0, IsolatedStorageManager.ReadScordCard("New Game").Scores.Count);

                IsolatedStorageManager.SaveScoreCard(CardWithPoints(3, 9));
                // Once a card is saved, the argument is ignored: the stored game name comes back,
                // with its scores in order.
                var read = IsolatedStorageManager.ReadScordCard("Another Name");
                Assert.Equal("Rooster Shooter", read.GameName);
                Assert.Equal(new[] { 3, 9 }, read.Scores.Select(score => score.Points));

                IsolatedStorageManager.SaveLevelScore("Level3", 64);
                Assert.Equal(64, IsolatedStorageManager.RetrieveOrDefault("Level3"));
                // A level with no saved best reads as 0.
                Assert.Equal(0, IsolatedStorageManager.RetrieveOrDefault("Level4"));
                Assert.Throws<ArgumentNullException>(() => IsolatedStorageManager.SaveScoreCard(null));
            }
        }

        [Fact]
        public void ShopListIsReadWithTypedValuesEditedAndWrittenBack()
        {
            // The collection is built straight from XML text. Each shopcategory becomes a
            // category, and each shopitem becomes a typed item.
            var shop = new ShopListCollection(
                "<ShopList><shopcategory category=\"guns\">" +
                "<shopitem image=\"shotgun.png\" identification=\"shotgun\" price=\"120\" buied=\"false\" selected=\"true\" discription=\"Two barrels\" effectdiscription=\"Wider shot\" effect=\"2\"/>" +
                "</shopcategory><shopcategory category=\"hats\"/></ShopList>");

            Assert.Equal(new[] { "guns", "hats" }, shop.Select(category => category.Category));
            var shotgun = shop[0].shopitem[0];
            // Attribute text comes back typed: "120" as an int, "false" and "true" as booleans,
            // and "2" as the effect.
            Assert.Equal(120, shotgun.Price);
            Assert.False(shotgun.Buied);
            Assert.True(shotgun.Selected);
            Assert.Equal(2, shotgun.Effect);
            Assert.Equal("Two barrels", shotgun.Discription);

            shotgun.Buied = true;
            var cap = shop[1].shopitem.CreateItem();
            cap.Identification = "cap";
            cap.Price = 15;

            // Edits go into the underlying XML, so a new collection built from OuterXml sees both
            // the bought flag and the added item.
            var written = new ShopListCollection(shop.OuterXml);
            Assert.True(written[0].shopitem[0].Buied);
            Assert.Equal(15, written[1].shopitem.Single().Price);
            Assert.Equal("cap", written[1].shopitem[0].Identification);
            // A null identification is refused with InvalidOperationException rather than stored.
            Assert.Throws<InvalidOperationException>(() => cap.Identification = null);
        }

        [Fact]
        public void EntityCollectionsAddInsertRemoveIndexAndCount()
        {
            var card = CardWithPoints(1, 2, 3);
            var extra = new Score { Points = 9 };

            // Trace: 1,2,3 becomes 1,9,2,3. Inserting at 4, the count, appends 7. Inserting at 0
            // then puts 5 first, giving 5,1,9,2,3,7.
            card.Scores.Insert(1, extra);
            Assert.Equal(new[] { 1, 9, 2, 3 }, card.Scores.Select(score => score.Points));
            card.Scores.Insert(4, new Score { Points = 7 });
            Assert.Equal(new[] { 1, 9, 2, 3, 7 }, card.Scores.Select(score => score.Points));
            card.Scores.Insert(0, new Score { Points = 5 });
            Assert.Equal(5, card.Scores[0].Points);

            // An item taken from the indexer is found again at the same position.
            Assert.Equal(2, card.Scores.IndexOf(card.Scores[2]));
            Assert.True(card.Scores.Contains(card.Scores[3]));
            // Adding 4 gives seven items. Removing the 1 and then the first item leaves 9,2,3,7,4,
            // and replacing index 1 gives 9,8,3,7,4.
            card.Scores.Add(new Score { Points = 4 });
            Assert.Equal(7, card.Scores.Count);
            Assert.True(card.Scores.Remove(card.Scores[1]));
            card.Scores.RemoveAt(0);
            Assert.Equal(new[] { 9, 2, 3, 7, 4 }, card.Scores.Select(score => score.Points));
            card.Scores[1] = new Score { Points = 8 };
            Assert.Equal(new[] { 9, 8, 3, 7, 4 }, card.Scores.Select(score => score.Points));
            var copied = new Score[7];
            // The five items land in slots 2 to 6 of the seven-slot array; slots 0 and 1 stay
            // null.
            card.Scores.CopyTo(copied, 2);
            Assert.Equal(new[] { 9, 8, 3, 7, 4 }, copied.Skip(2).Select(score => score.Points));

            // Out-of-range positions raise IndexOutOfRangeException rather than
            // ArgumentOutOfRangeException, both for reading at the count and for inserting below
            // 0.
            Assert.Throws<IndexOutOfRangeException>(() => card.Scores[5]);
            Assert.Throws<IndexOutOfRangeException>(() => card.Scores.Insert(-1, new Score()));
            // A score without a points attribute throws on read rather than returning 0.
            Assert.Throws<InvalidOperationException>(() => new Score().Points);
            card.Scores.Clear();
            Assert.Equal(0, card.Scores.Count);

            var state = new XDocumentNodeState("<Scores><Score points=\"1\"/><Score points=\"2\"/></Scores>");
            // ReplaceSelf swaps the first Score element for the new one, children included, and
            // leaves its sibling unchanged.
            state[0, "Score"].ReplaceSelf(new XDocumentNodeState("<Score points=\"5\"><Note/></Score>"));
            Assert.Equal("<Scores><Score points=\"5\"><Note /></Score><Score points=\"2\" /></Scores>", state.OuterXml);
        }

        [Fact]
        public void NullableElementValuesReadBackAsNull()
        {
            var order = new Order();
            Assert.Null(order.Discount);
            order.Discount = 2;
            // A second order set through its initializer reads the same value, so the setter needs
            // no existing element.
            Assert.Equal(2m, new Order { Discount = 2 }.Discount);
            order.Discount = null;
            Assert.Null(order.Discount);

            var culture = CultureInfo.CurrentCulture;
            try
            {
                // Under a culture whose decimal separator is a comma, 2.5 must still read back as
                // 2.5. CurrentCulture is restored in finally because the thread's other tests
                // share it.
                CultureInfo.CurrentCulture = new CultureInfo("de-DE");
                order.Discount = 2.5m;
                Assert.Equal(2.5m, order.Discount);
            }
            finally
            {
                CultureInfo.CurrentCulture = culture;
            }
        }

        [Fact]
        public void ValidationRulesAreWrittenAndReadBackUnderTheirKeys()
        {
            var order = new Order();
            order.BrokenRules.AddMessage("Price", "Price.NotValid", RuleType.DomainViolation);
            order.BrokenRules.AddMessage("Name", "Name.Missing", RuleType.FieldValueMissing);
            // A passed rule carrying a data type plus minimum and maximum strings, written out
            // together with the broken ones.
            order.PassedRules.AddMessage("Date", "Date.NotValid", ValidationDataType.Date, "2012-01-01", "2012-12-31");

            var text = new StringWriter();
            using (var writer = XmlWriter.Create(text, new XmlWriterSettings { OmitXmlDeclaration = true }))
            {
                // The wrapper gives the entity a parent element to write into. On reading,
                // MoveToContent puts the reader on it before ReadXml.
                writer.WriteStartElement("Wrapper");
                order.WriteXml(writer);
                writer.WriteEndElement();
            }

            var read = new Order();
            using (var reader = XmlReader.Create(new StringReader(text.ToString())))
            {
                reader.MoveToContent();
                read.ReadXml(reader);
            }

            // The rules come back under their keys with resource name, rule type, data type and
            // bounds intact.
            Assert.Equal(new[] { "Name", "Price" }, read.BrokenRules.Keys.OrderBy(key => key));
            Assert.Equal("Name.Missing", read.BrokenRules["Name"].Single().ResourceName);
            Assert.Equal(RuleType.FieldValueMissing, read.BrokenRules["Name"].Single().RuleType);
            var date = read.PassedRules["Date"].Single();
            Assert.Equal(ValidationDataType.Date, date.DataType);
            Assert.Equal("2012-12-31", date.MaxValue);
            // Rules travel beside the entity data, not inside it: the read order's own XML is
            // still the empty root.
            Assert.Equal("<Order />", read.OuterXml);

            order.BrokenRules.AddMessage("Price", "Price.Missing", RuleType.FieldValueMissing);
            // GetMessages gathers the messages of one rule type across all keys. The second Price
            // message therefore joins the Name one, while Price.NotValid stays apart.
            Assert.Equal(new[] { "Name.Missing", "Price.Missing" }, order.BrokenRules.GetMessages(RuleType.FieldValueMissing).Select(message => message.ResourceName));
            Assert.Equal("Price.NotValid", order.BrokenRules.GetMessages(RuleType.DomainViolation).Single().ResourceName);
        }

        [Fact]
        public void DataContractCopiesKeepTheStateDirtyFlagAndRules()
        {
            var order = new Order { Discount = 3 };
            order.BrokenRules.AddMessage("Price", "Price.NotValid", RuleType.DomainViolation);
            order.IsDirty = true;
            var serializer = new DataContractSerializer(typeof(Order));
            var stream = new MemoryStream();
            serializer.WriteObject(stream, order);
            // Writing and reading share one stream, so it is rewound to 0; otherwise ReadObject
            // would start at its end.
            stream.Position = 0;

            var copy = (Order)serializer.ReadObject(stream);
            Assert.Equal(3m, copy.Discount);
            // The copy keeps the discount, the dirty flag and the broken rule.
            Assert.True(copy.IsDirty);
            Assert.Equal("Price.NotValid", copy.BrokenRules["Price"].Single().ResourceName);
        }

        [Fact]
        public void ConvertibilityChecksFollowTheTargetType()
        {
            var state = new XDocumentNodeState("<Order><price>12</price><name>abc</name><empty /></Order>");
            // "12" converts to int, but "abc" and an empty element do not. The empty element does
            // convert to int?, which accepts no value.
            Assert.True(Order.Convertible<int>("price", state));
            Assert.False(Order.Convertible<int>("name", state));
            Assert.False(Order.Convertible<int>("empty", state));
            Assert.True(Order.Convertible<int?>("empty", state));
            Assert.False(Order.Convertible<Guid>("name", state));
            // A type with no conversion rule raises NotSupportedException instead of returning
            // false.
            Assert.Throws<NotSupportedException>(() => Order.Convertible<TimeSpan>("price", state));

            var broken = new RuleMessageCollection();
            var passed = new RuleMessageCollection();
            // A new order has no price element, so the int check fails. Price.NotValid lands in
            // the broken collection, and the passed one stays empty.
            new Order().ValidatePrice(broken, passed);
            Assert.Equal("Price.NotValid", broken["Price"].Single().ResourceName);
            Assert.Empty(passed);
        }

        [Fact]
        public void TheRegisteredDefaultFactoryMakesStates()
        {
            // Clears the private static default through reflection. The field is process-wide, so
            // every test sees it cleared until the registration below.
            typeof(GraphNodeStateFactoryManager).GetField("DefaultInstance", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).SetValue(null, null);
            // With no default registered, asking for it throws InvalidOperationException.
            Assert.Throws<InvalidOperationException>(() => GraphNodeStateFactoryManager.GetDefaultInstance());

            GraphNodeStateFactoryManager.RegisterDefaultFactory<XDocumentNodeStateFactory>();
            var state = GraphNodeStateFactoryManager.GetDefaultInstance().CreateInstance("<Score points=\"4\"/>");
            // The registered factory builds a state from XML text whose attributes read back
            // typed.
            Assert.Equal(4, state.GetAttribute<int>("points"));
        }
    }
}
