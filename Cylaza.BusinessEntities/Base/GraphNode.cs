/*
 * Base of the entities and entity collections: wraps an IGraphNodeState that holds the XML data
 * and forwards attribute and element access, dirty flags and XML reading and writing to it.
 * Derived types supply the state through the two abstract CreateGraphNodeState methods, which
 * constructors, ReadXml and data-contract deserialization call. Two serialization routes exist:
 * for data contracts, OnSerializing copies the state's outer XML and flags into the Internal
 * fields and OnDeserialized rebuilds the state from them; for ReadXml and WriteXml, the flags
 * travel as attributes and the broken and passed rules follow the state as BrokenRules and
 * PassedRules elements. Validation collects messages into two RuleMessageCollections and raises
 * Validating.
 */
using System;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;
using System.Runtime.Serialization;
using System.Collections.Concurrent;
using System.Collections.Generic;
using Cylaza.BusinessEntities.Validation;


namespace Cylaza.BusinessEntities.Base
{
    [DataContract]
    public abstract class GraphNode : IValidationObject, IGraphNodeStateAccessor
    {
        /// <summary>
        /// The single backing state; every accessor goes through it, so it must be set before any
        /// other member is used.
        /// </summary>
        [IgnoreDataMember]
        private IGraphNodeState _nodeState;

        /// <summary>
        /// Kept out of the contract; the public BrokenRules and PassedRules properties carry the
        /// rules instead and recreate these fields when they are null.
        /// </summary>
        [IgnoreDataMember]
        private RuleMessageCollection _brokenRules = new RuleMessageCollection();

        [IgnoreDataMember]
        private RuleMessageCollection _passedRules = new RuleMessageCollection();

        /// <summary>
        /// Holds the state's outer XML during data-contract serialization; filled by Serialize,
        /// read back by Deserialize.
        /// </summary>
        [DataMember]
        public string InternalSerializedState;

        /// <summary>
        /// Mirror of the state's dirty flag for serialization; ReadXml also uses it as a TryParse
        /// target.
        /// </summary>
        [DataMember]
        public bool InternalIsDirty;

        [DataMember]
        public bool InternalTrackDirty;

        /// <summary>
        /// Per-type cache of the element name read from the XmlRoot or DataContract attribute; a
        /// type with neither gets no entry and is reflected on again at every call.
        /// </summary>
        private static ConcurrentDictionary<Type, string> ElementNames = new ConcurrentDictionary<Type, string>();

        /// <summary>
        /// A plain delegate field rather than an event; OnValidating invokes it with this node as
        /// sender.
        /// </summary>
        [XmlIgnore]
        public EventHandler<ValidationEventArguments> Validating;



        protected GraphNode()
        {
            // The abstract factory runs from the base constructor, so a derived override runs
            // before the derived constructor body and must not rely on anything set there.
            this.NodeState = this.CreateGraphNodeState();
        }


        protected GraphNode(string elementName)
        {
            if (elementName == null)
            {
                throw new ArgumentNullException("elementName");
            }
            if (elementName.Length == 0)
            {
                throw new ArgumentException("Parameter 'element' should not be empty.", "elementName");
            }

            // The name is passed as the root to CreateGraphNodeState(string); null throws
            // ArgumentNullException and empty throws ArgumentException.
            this.NodeState = this.CreateGraphNodeState(elementName);
        }


        protected GraphNode(IGraphNodeState nodeState)
        {
            if (nodeState == null)
            {
                throw new ArgumentNullException("nodeSate");
            }

            // The given state is adopted by reference, so this node and any other holder of it see
            // the same changes.
            this.NodeState = nodeState;
        }


        protected GraphNode(IGraphNodeState parentNodeState, string elementName)
        {
            if (parentNodeState == null)
            {
                throw new ArgumentNullException("parentNodeState");
            }
            if (elementName == null)
            {
                throw new ArgumentNullException("elementName");
            }
            if (elementName.Length == 0)
            {
                throw new ArgumentException("Parameter 'element' should not be empty.", "elementName");
            }


            // Binds to whatever the parent returns for the first child named elementName; a null
            // result is rejected by the NodeState setter.
            this.NodeState = parentNodeState.GetFirstItem(elementName);
        }


        protected abstract IGraphNodeState CreateGraphNodeState(string rootNode);


        protected abstract IGraphNodeState CreateGraphNodeState();


        public bool IsReadOnly
        {
            // These read _nodeState directly, as do OuterXml and IsRoot.
            get { return this._nodeState.IsReadOnly; }
        }


        public virtual string OuterXml
        {
            get { return this._nodeState.OuterXml; }
        }


        public bool IsRoot
        {
            get { return this._nodeState.IsRoot; }
        }


        [DataMember]
        public virtual RuleMessageCollection BrokenRules
        {
            // Recreated on demand, since the field can be null when the data contract serializer
            // skips field initializers; marked DataMember so the rules travel with the entity.
            get { return this._brokenRules ?? (this._brokenRules = new RuleMessageCollection()); }
        }


        [IgnoreDataMember]
        RuleMessageCollection IValidationObject.BrokenRules
        {
            // The interface member maps onto the virtual property, so overrides apply through the
            // interface too.
            get { return this.BrokenRules; }
        }


        [DataMember]
        public virtual RuleMessageCollection PassedRules
        {
            get { return this._passedRules ?? (this._passedRules = new RuleMessageCollection()); }
        }


        [IgnoreDataMember]
        RuleMessageCollection IValidationObject.PassedRules
        {
            get { return this.PassedRules; }
        }


        [IgnoreDataMember]
        public bool IsDirty
        {
            // Forwards to the state; the Internal fields only mirror it during serialization.
            get { return this.NodeState.IsDirty; }
            set { this.NodeState.IsDirty = value; }
        }


        [IgnoreDataMember]
        public bool TrackDirty
        {
            get { return this.NodeState.TrackDirty; }
            set { this.NodeState.TrackDirty = value; }
        }
        

        [IgnoreDataMember]
        protected internal IGraphNodeState NodeState
        {
            get { return this._nodeState; }
            set
            {
                // The protected setter rejects null; the explicit accessor version below writes
                // the field without that check.
                if (value == null)
                {
                    throw new ArgumentNullException("value");
                }

                _nodeState = value;
            }
        }


        IGraphNodeState IGraphNodeStateAccessor.NodeState
        {
            get { return this._nodeState; }
            // Writes the field directly, so a null can be stored through the interface.
            set { _nodeState = value; }
        }


        /// <summary>
        /// Reads the BrokenRules and PassedRules elements that follow the state (on the state's own
        /// level, up to the end of its parent), each Message under the Key it stands in.
        /// </summary>
        private static void DeserializeRules(XmlReader reader, RuleMessageCollection brokenRules, RuleMessageCollection passedRules)
        {
            // Depth of the starting position; the loop ends once the reader rises above it, which
            // is at the parent's end tag.
            int depth = reader.Depth;

            while (reader.Read() && reader.Depth >= depth)
            {
                RuleMessageCollection rules = null;
                // Only elements at the starting depth are matched, so a BrokenRules element nested
                // deeper is skipped.
                if (reader.NodeType == XmlNodeType.Element && reader.Depth == depth)
                {
                    rules = reader.LocalName == "BrokenRules" ? brokenRules : reader.LocalName == "PassedRules" ? passedRules : null;
                }
                if (rules == null)
                {
                    continue;
                }

                // ReadSubtree confines the Key scan to this rules element; when it is disposed the
                // outer reader is left on the element's end tag and the next outer Read moves past
                // it.
                using (XmlReader rulesReader = reader.ReadSubtree())
                {
                    while (rulesReader.ReadToFollowing("Key"))
                    {
                        // A Key without a value attribute yields null, which the dictionary lookup
                        // rejects with ArgumentNullException.
                        IList<RuleMessage> messages = GetMessage(rules, rulesReader.GetAttribute("value"));

                        using (XmlReader keyReader = rulesReader.ReadSubtree())
                        {
                            while (keyReader.ReadToFollowing("Message"))
                            {
                                DeserializeMessage(keyReader, messages);
                            }
                        }
                    }
                }
            }
        }


        private static void DeserializeMessage(XmlReader reader, IList<RuleMessage> messages)
        {

            // ruleType must be present and match a RuleType name exactly, case-sensitive;
            // otherwise Enum.Parse throws and the rest of the read stops.
            RuleType ruleType = (RuleType)Enum.Parse(typeof(RuleType), reader.GetAttribute("ruleType"), false);

            string messageId = reader.GetAttribute("messageId");
            RuleMessage message = new RuleMessage(messageId, ruleType);

            // optional attributes
            message.MessageText = reader.GetAttribute("messageText");
            message.ResourceName = reader.GetAttribute("resourceName");

            message.RegularExpression = reader.GetAttribute("regularExpression");
            message.RegularExpressionResourceName = reader.GetAttribute("regularExpressionResourceName");

            message.MaxValue = reader.GetAttribute("maxValue");
            message.MinValue = reader.GetAttribute("minValue");

            string dataTypeAttributeValue = reader.GetAttribute("dataType");
            // dataType is parsed only when present, so an absent attribute leaves the message's
            // own default.
            if (dataTypeAttributeValue != null)
            {
                message.DataType = (ValidationDataType)Enum.Parse(typeof(ValidationDataType), reader.GetAttribute("dataType"), false);
            }

            messages.Add(message);
        }


        /// <summary>
        /// Adds straight to the dictionary rather than through AddMessage, so messages read here do
        /// not show up in GetMessages(RuleType).
        /// </summary>
        private static IList<RuleMessage> GetMessage(RuleMessageCollection rules, string messageKey)
        {
            IList<RuleMessage> messages = null;

            if (rules.ContainsKey(messageKey))
            {
                messages = rules[messageKey];
            }
            else
            {
                messages = new List<RuleMessage>();
                rules.Add(messageKey, messages);
            }

            return messages;
        }


        private static void SerializeRules(XmlWriter writer, string elementName, RuleMessageCollection rules)
        {
            // Nothing is written for a null or empty collection; ReadXml then finds no element and
            // keeps its new empty collection.
            if (rules != null && rules.Count > 0)
            {
                writer.WriteStartElement(elementName);

                foreach (KeyValuePair<string, IList<RuleMessage>> keyValue in rules)
                {
                    writer.WriteStartElement("Key");
                    writer.WriteAttributeString("value", keyValue.Key);

                    foreach (RuleMessage message in keyValue.Value)
                    {
                        SerializeMessage(writer, message);
                    }

                    writer.WriteEndElement();
                }

                writer.WriteEndElement();
            }
        }


        private static void SerializeMessage(XmlWriter writer, RuleMessage message)
        {
            writer.WriteStartElement("Message");

            // DataType and RuleType are always written as enum names, which DeserializeMessage
            // parses back with Enum.Parse.
            writer.WriteAttributeString("dataType", message.DataType.ToString());
            writer.WriteAttributeString("maxValue", message.MaxValue);
            writer.WriteAttributeString("messageId", message.MessageId);
            writer.WriteAttributeString("messageText", message.MessageText);
            writer.WriteAttributeString("minValue", message.MinValue);
            writer.WriteAttributeString("regularExpression", message.RegularExpression);
            writer.WriteAttributeString("regularExpressionResourceName", message.RegularExpressionResourceName);
            writer.WriteAttributeString("resourceName", message.ResourceName);
            writer.WriteAttributeString("ruleType", message.RuleType.ToString());

            writer.WriteEndElement();
        }


        private static string GetElementNameFromType(Type graphNodeType)
        {
            string elementName = null;

            // Double-checked lookup: a cache hit skips the lock, and the second check inside it
            // keeps reflection to one run per type.
            if (ElementNames.ContainsKey(graphNodeType))
            {
                elementName = ElementNames[graphNodeType];
            }
            else
            {
                lock (ElementNames)
                {
                    if (ElementNames.ContainsKey(graphNodeType))
                    {
                        elementName = ElementNames[graphNodeType];
                    }
                    else
                    {
                        // XmlRoot wins over DataContract; an attribute without a name yields null
                        // or empty, which ReadXml treats the same as no attribute.
                        Object[] attrs = graphNodeType.GetCustomAttributes(typeof(XmlRootAttribute), true);
                        if (attrs.Length > 0)
                        {
                            ElementNames[graphNodeType] = elementName = ((XmlRootAttribute)attrs[0]).ElementName;
                        }
                        else
                        {
                            attrs = graphNodeType.GetCustomAttributes(typeof(DataContractAttribute), true);
                            if (attrs.Length > 0)
                            {
                                ElementNames[graphNodeType] = elementName = ((DataContractAttribute)attrs[0]).Name;
                            }
                        }
                    }
                }
            }

            return elementName;
        }


        /// <summary>
        /// Used when the type names no element: moves to the current or next element, treats it as
        /// the wrapper, and loads the next element found after it into a new state.
        /// </summary>
        private void ReadXmlFromFirstElement(XmlReader reader)
        {
            // bubble up to next element
            while (reader.NodeType != XmlNodeType.Element && reader.Read()) ;
            // skip the parent element
            while (reader.Read() && (reader.NodeType != XmlNodeType.Element)) ;

            //  read the child element
            this.NodeState = this.CreateGraphNodeState();
            // subTree.Read positions on that element so the state reads only its subtree.
            using (XmlReader subTree = reader.ReadSubtree())
            {
                subTree.Read();
                this.NodeState.ReadXml(subTree);
            }
        }


        private void ReadXmlFromKnownElement(XmlReader reader, string elementName)
        {
            // Scans forward at any depth for the first element with this name; on failure the old
            // state is kept and the exception is thrown.
            if (reader.ReadToFollowing(elementName))
            {
                this.NodeState = this.CreateGraphNodeState();
                using (XmlReader subTree = reader.ReadSubtree())
                {
                    subTree.Read();
                    this.NodeState.ReadXml(subTree);
                }
            }
            else
            {
                throw new InvalidOperationException(string.Format("The excpeted node '{0}' could not befound in the given xml.", elementName));
            }
        }


        protected virtual void Serialize(StreamingContext context)
        {
            // Runs from OnSerializing so the data members hold a snapshot of the state just before
            // they are written.
            this.InternalSerializedState = this.NodeState.OuterXml;
            this.InternalIsDirty = this.NodeState.IsDirty;
            this.InternalTrackDirty = this.NodeState.TrackDirty;
        }


        /// <summary>
        /// Called after deserialization has filled the data members; an empty
        /// InternalSerializedState yields a fresh state.
        /// </summary>
        protected virtual void Deserialize(StreamingContext context)
        {
            if (string.IsNullOrEmpty(this.InternalSerializedState))
            {
                this.NodeState = CreateGraphNodeState();
            }
            else
            {
                // The overload that takes an element name in the constructor receives the saved
                // outer XML here, so implementations are handed both kinds of string.
                this.NodeState = CreateGraphNodeState(this.InternalSerializedState);
            }

            // Flags are applied after the state is built, overriding whatever the factory set.
            this.NodeState.IsDirty = this.InternalIsDirty;
            this.NodeState.TrackDirty = this.InternalTrackDirty;
        }


        protected T GetAttribute<T>(string name) where T : struct
        {
            // These helpers forward to the state unchanged; only the string SetElementValue below
            // adds checks of its own.
            return this.NodeState.GetAttribute<T>(name);
        }


        protected T? GetAttributeNullable<T>(string name) where T : struct
        {
            return this.NodeState.GetAttributeNullable<T>(name);
        }


        protected string GetAttribute(string name, bool required)
        {
            return this.NodeState.GetAttribute(name, required);
        }


        protected void SetAttribute(string name, object value, bool required)
        {
            this.NodeState.SetAttribute(name, value, required);
        }

        
        protected void SetAttribute<T>(string name, T value) where T : struct
        {
            this.NodeState.SetAttribute(name, value);
        }



        protected void SetAttributeNullable<T>(string name, T? value) where T : struct
        {
            this.NodeState.SetAttributeNullable(name, value);
        }


        protected T? GetElementValueNullable<T>(string xpath) where T : struct
        {
            return this.NodeState.GetElementValueNullable<T>(xpath);
        }


        protected T GetElementValue<T>(string xpath) where T : struct
        {
            return this.NodeState.GetElementValue<T>(xpath);
        }


        protected string GetElementValue(string xpath, bool required)
        {
            return this.NodeState.GetElementValue(xpath, required);
        }


        protected void SetElementValueNullable<T>(string xpath, T? value) where T : struct
        {
            this.NodeState.SetElementValueNullable(xpath, value);
        }


        protected void SetElementValue<T>(string xpath, T value) where T : struct
        {
            this.NodeState.SetElementValue(xpath, value);
        }


        protected void SetElementValue(string xpath, string value, bool required)
        {
            // value.Length is read only when required is true, so a null value passes through when
            // required is false; the empty check comes before the read-only check.
            if (required && value.Length == 0)
            {
                throw new ArgumentException("Element value should not be empty.", "value");
            }

            if (this.IsReadOnly)
            {
                throw new InvalidOperationException("The structure is readonly so the element value could not be set.");
            }

            this.NodeState.SetElementValue(xpath, value, required);
        }


        protected virtual void OnValidating(ValidationEventArguments e)
        {
            // Invokes the handler only when one is set; overriding this lets a derived type act
            // around the call.
            if (Validating != null)
            {
                Validating(this, e);
            }
        }



        protected void ValidateValue<T>(string xpath, string messageId, RuleMessageCollection brokenRules, RuleMessageCollection passedRules)
        {
            // Either outcome records the same id and resource name, only in a different
            // collection; e.g. messageId "Age" with text "abc" and T int adds Age with resource
            // Age.NotValid to brokenRules.
            bool isConvertible = GraphNode.CheckIsConvertible<T>(xpath, this.NodeState);
            
            if (isConvertible)
            {
                passedRules.AddMessage(messageId, messageId + ".NotValid", RuleType.DomainViolation);
            }
            else
            {
                brokenRules.AddMessage(messageId, messageId + ".NotValid", RuleType.DomainViolation);
            }
        }


        /// <summary>
        /// Check whether the value of the given xpath could be converted to the supported type.
        /// </summary>
        /// <typeparam name="T">the type for which the value should be converted.</typeparam>
        /// <param name="xpath"></param>
        /// <param name="nodeState"></param>
        /// <returns>true if the underlying value is covertible otherwise false.</returns>
        protected static bool CheckIsConvertible<T>(string xpath, IGraphNodeState nodeState)
        {
            string value = nodeState.GetElementValue(xpath, false); // get value of the current element

            bool isConvertible;
            Type type = typeof(T);

            // An empty or missing value is convertible only for Nullable types; e.g. int? passes,
            // int fails.
            if (string.IsNullOrEmpty(value))
            {
                if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(Nullable<>))
                {
                    isConvertible = true;
                }
                else
                {
                    isConvertible = false;
                }
            }

            else if (type == typeof(bool) || type == typeof(bool?))
            {
                bool interim;
                // Each branch accepts both T and T?, checks with TryParse and discards the parsed
                // value; numbers and dates are parsed with the current culture.
                isConvertible = Boolean.TryParse(value, out interim);
            }
            else if (type == typeof(byte) || type == typeof(byte?))
            {
                byte interim;
                isConvertible = Byte.TryParse(value, out interim);
            }
            else if (type == typeof(char) || type == typeof(char?))
            {
                char interim;
                isConvertible = Char.TryParse(value, out interim);
            }
            else if (type == typeof(DateTime) || type == typeof(DateTime?))
            {
                DateTime interim;
                isConvertible = DateTime.TryParse(value, out interim);
            }
            else if (type == typeof(decimal) || type == typeof(decimal?))
            {
                decimal interim;
                isConvertible = decimal.TryParse(value, out interim);
            }
            else if (type == typeof(double) || type == typeof(double?))
            {
                double interim;
                isConvertible = double.TryParse(value, out interim);
            }
            else if (type == typeof(short) || type == typeof(short?))
            {
                short interim;
                isConvertible = Int16.TryParse(value, out interim);
            }
            else if (type == typeof(int) || type == typeof(int?))
            {
                int interim;
                isConvertible = Int32.TryParse(value, out interim);
            }
            else if (type == typeof(long) || type == typeof(long?))
            {
                long interim;
                isConvertible = long.TryParse(value, out interim);
            }
            else if (type == typeof(float) || type == typeof(float?))
            {
                float interim;
                isConvertible = float.TryParse(value, out interim);
            }
            else if (type == typeof(System.Guid) || type == typeof(System.Guid?))
            {
                // Parsed by constructing a Guid; only FormatException counts as not convertible.
                isConvertible = true;
                try
                {
                    new System.Guid(value);
                }
                catch (FormatException)
                {
                    isConvertible = false;
                }
            }
            else
            {
                // Any other T, string included, throws instead of returning false.
                throw new NotSupportedException(String.Format("The given type '{0}' is not supported.", type.Name));
            }

            return isConvertible;
        }


        public virtual XmlSchema GetSchema()
        {
            return this.NodeState.GetSchema();
        }


        public virtual void ReadXml(XmlReader reader)
        {
            if (reader == null)
            {
                throw new ArgumentNullException("reader");
            }

            // The flag attributes are read from the current element before the reader moves on to
            // the state.
            string xmlTrackDirty = reader.GetAttribute("TrackDirty");
            string xmlIsDirty = reader.GetAttribute("IsDirty");

            string elementName = GraphNode.GetElementNameFromType(this.GetType());

            if (!string.IsNullOrEmpty(elementName))
            {
                this.ReadXmlFromKnownElement(reader, elementName);
            }
            else
            {
                this.ReadXmlFromFirstElement(reader);
            }
            

            // TryParse sets the field to false when it fails, so a missing attribute clears
            // InternalTrackDirty, while the state is changed only on success.
            if (Boolean.TryParse(xmlTrackDirty, out InternalTrackDirty))
            {
                this.NodeState.TrackDirty = InternalTrackDirty;
            }

            if (Boolean.TryParse(xmlIsDirty, out InternalIsDirty))
            {
                this.NodeState.IsDirty = InternalIsDirty;
            }

            // Replaced rather than cleared, so collections handed out earlier keep their old
            // contents.
            _brokenRules = new RuleMessageCollection();
            _passedRules = new RuleMessageCollection();
            
            // Must follow the state read: the reader then sits past the state's element, where
            // WriteXml put the rule elements.
            DeserializeRules(reader, this.BrokenRules, this.PassedRules);
        }


        public virtual void WriteXml(XmlWriter writer)
        {
            // Attributes come first, so the writer must be inside an open element; then the state
            // and the two rule elements, in the order ReadXml reads them.
            writer.WriteAttributeString("IsDirty", this.IsDirty.ToString());
            writer.WriteAttributeString("TrackDirty", this.TrackDirty.ToString());

            this.NodeState.WriteXml(writer);
            SerializeRules(writer, "BrokenRules", BrokenRules);
            SerializeRules(writer, "PassedRules", PassedRules);
        }

        /// <summary>
        /// Data-contract hook; derived types change the behaviour through the virtual Serialize.
        /// </summary>
        [OnSerializing()]
        public void OnSerializing(StreamingContext context)
        {
            this.Serialize(context);
        }

        /// <summary>
        /// Runs on OnDeserialized, after the data members are set.
        /// </summary>
        [OnDeserialized()]
        public void OnDeserializedMethod(StreamingContext context)
        {
            this.Deserialize(context);
        }


        public override string ToString()
        {
            // The string form is the state's whole outer XML.
            return this.NodeState.OuterXml;
        }


        public virtual bool Validate()
        {
            // Validates into this node's own collections without clearing them, so messages from
            // earlier calls stay and count toward the result.
            this.Validate(this._brokenRules, this._passedRules);
            return this._brokenRules.Count == 0;
        }


        bool IValidationObject.Validate()
        {
            return this.Validate();
        }


        public virtual void Validate(RuleMessageCollection brokenRules, RuleMessageCollection passedRules)
        {
            // The base behaviour only raises Validating; the collection override calls it after
            // validating its items.
            this.OnValidating(new ValidationEventArguments(this));
        }


        void IValidationObject.Validate(RuleMessageCollection brokenRules, RuleMessageCollection passedRules)
        {
            this.Validate(brokenRules, passedRules);
        }
    }
}
