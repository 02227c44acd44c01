/*
 * Rule messages keyed by MessageId, with a second index by RuleType that AddMessage keeps
 * alongside. Messages added through AddMessage and its overloads land in both; entries put
 * straight into the dictionary, as GraphNode's XML reading does, reach only the first, so
 * GetMessages(RuleType) misses them. The RuleType index is a plain private field, not one of the
 * collection's entries.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;


namespace Cylaza.BusinessEntities.Validation
{
    [CollectionDataContract]
    public sealed class RuleMessageCollection : Dictionary<string, IList<RuleMessage>>
    {
        private Dictionary<RuleType, IList<RuleMessage>> _ruleTypeMessageList = new Dictionary<RuleType, IList<RuleMessage>>();
        
        /// <summary>
        /// Re-adds each message through AddMessage so both indexes fill; each message goes under
        /// its own MessageId, not the source key.
        /// </summary>
        public void AddMessageRange(RuleMessageCollection messages)
        {
            foreach (KeyValuePair<string, IList<RuleMessage>> item in messages)
            {
                foreach (RuleMessage message in item.Value)
                {
                    this.AddMessage(message);
                }
            }
        }


        /// <summary>
        /// The RuleType index keeps a list of its own per type, so GetMessages returns the messages
        /// of that type under every MessageId.
        /// </summary>
        public void AddMessage(RuleMessage message)
        {
            IList<RuleMessage> messages = null;

            // Duplicates are kept: adding the same message twice lists it twice under its id and
            // its type.
            if (this.ContainsKey(message.MessageId))
            {
                messages = this[message.MessageId];
            }
            else
            {
                messages = this[message.MessageId] = new List<RuleMessage>();
            }

            messages.Add(message);

            if (!this._ruleTypeMessageList.ContainsKey(message.RuleType))
            {
                this._ruleTypeMessageList[message.RuleType] = new List<RuleMessage>();
            }

            this._ruleTypeMessageList[message.RuleType].Add(message);
        }



        public void AddMessage(string messageId, string resourceName, RuleType ruleType)
        {
            RuleMessage message = new RuleMessage(messageId, resourceName, ruleType);
            this.AddMessage(message);
        }


        public void AddMessage(string messageId, string resourceName, string regularExpression, string regularExpressionResourceName)
        {
            RuleMessage message = new RuleMessage(messageId, resourceName, regularExpression, regularExpressionResourceName);
            this.AddMessage(message);
        }


        /// <summary>
        /// The RuleMessage constructor takes resourceName last, after datatype, minValue and
        /// maxValue, unlike this method's order.
        /// </summary>
        public void AddMessage(string messageId, string resourceName, ValidationDataType datatype, string minValue, string maxValue)
        {
            RuleMessage message = new RuleMessage(messageId, datatype, minValue, maxValue, resourceName);
            this.AddMessage(message);
        }


        public IList<RuleMessage> GetMessages(RuleType ruleType)
        {
            IList<RuleMessage> messages = null;

            if (this._ruleTypeMessageList.ContainsKey(ruleType))
            {
                messages = this._ruleTypeMessageList[ruleType];
            }
            else
            {
                // An unknown type returns a new empty list that is not stored, so adding to it
                // changes nothing here.
                messages = new List<RuleMessage>();
            }

            return messages;
        }
    }
}
