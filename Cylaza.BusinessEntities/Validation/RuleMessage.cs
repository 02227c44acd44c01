/*
 * Holds one validation rule message: an id, an optional resource name and rule type, and either a
 * regular-expression check or a data-type range check. Constructors chain to ones with fewer
 * arguments, so each sets the message id first and then adds its own fields. The regex and range
 * forms always set RuleType to DomainViolation. The static CreateRuleMessage overloads each
 * forward to the matching constructor, and DataContract serialization reads the private fields
 * directly, not the properties.
 */
using System;
using System.Runtime.Serialization;

namespace Cylaza.BusinessEntities.Validation
{
    [DataContract]
    public class RuleMessage
    {
        /// <summary>
        /// These fields carry DataMember, so renaming one changes the serialized contract. Fields a
        /// constructor does not set keep their defaults: RuleType.Undefined and
        /// ValidationDataType.String as the first enum members, and null for strings.
        /// </summary>
        [DataMember]
        private RuleType _ruleType;
        [DataMember]
        private string _messageId;
        [DataMember]
        private string _resourceName;
        [DataMember]
        private string _messageText;
        [DataMember]
        private string _regularExpression;
        [DataMember]
        private string _regularExpressionResourceName;
        [DataMember]
        private ValidationDataType _dataType;   
        [DataMember]
        private string _maxValue;
        [DataMember]
        private string _minValue;
    
        /// <summary>
        /// Base of every constructor chain; messageId is stored as given, null included.
        /// </summary>
        public RuleMessage(string messageId)
        { _messageId = messageId; }
        public RuleMessage(string messageId, string resourceName) : this(messageId)
        { _resourceName = resourceName; }
        public RuleMessage(string messageId, RuleType ruleType) : this(messageId)
        { _ruleType = ruleType; }
        public RuleMessage(string messageId, string resourceName, RuleType ruleType) : this(messageId, ruleType)
        { _resourceName = resourceName; }

        /// <summary>
        /// Runs through (messageId, RuleType) first, so RuleType is already DomainViolation when
        /// the check runs. Example: ("X", "", "Res") passes the check, while ("X", null, "") throws
        /// ArgumentNullException naming regularExpression.
        /// </summary>
        public RuleMessage(string messageId, string regularExpression, string regularExpressionResourceName)
            : this(messageId, RuleType.DomainViolation)
        { 
            if (string.IsNullOrEmpty(regularExpression) && string.IsNullOrEmpty(regularExpressionResourceName))
            {
                throw new ArgumentNullException("regularExpression", "At least on parameter should not be null or empty. Please ensure that either the parameter 'regularExpression' or the parameter 'regularExpressionResourceName' contains a valid string.");
            }
            _regularExpression = regularExpression;
            _regularExpressionResourceName = regularExpressionResourceName; 
        }
        /// <summary>
        /// Chain: this four-string form runs the three-string regex form, which runs (messageId,
        /// RuleType), which runs (messageId); resourceName is set last.
        /// </summary>
        public RuleMessage(string messageId, string regularExpression, string regularExpressionResourceName, string resourceName) : this(messageId, regularExpression, regularExpressionResourceName)
        { _resourceName = resourceName; }

        /// <summary>
        /// Bounds are kept as unparsed strings next to datatype; no parsing and no
        /// min-not-above-max check happens here, and either bound may be null.
        /// </summary>
        public RuleMessage(string messageId, ValidationDataType datatype, string minValue, string maxValue)
            : this(messageId, RuleType.DomainViolation)
        {
            _dataType = datatype;
            _minValue = minValue;
            _maxValue = maxValue;
        }

        public RuleMessage(string messageId, ValidationDataType datatype, string minValue, string maxValue, string resourceName)
            : this(messageId, datatype, minValue, maxValue)
        { _resourceName = resourceName; }

        /// <summary>
        /// Setters do no checks, so the regex constructor's rule that one of the two expression
        /// fields is non-empty holds only at construction.
        /// </summary>
        public RuleType RuleType
        {
            get { return _ruleType; }
            set { _ruleType = value; }
        }
        public string MessageId
        {
            get { return _messageId; }
            set { _messageId = value; }
        }
        public string ResourceName
        {
            get { return _resourceName; }
            set { _resourceName = value; }
        }
        public string MessageText
        {
            get { return _messageText; }
            set { _messageText = value; }
        }
        public string RegularExpression
        {
            get { return _regularExpression; }
            set { _regularExpression = value; }
        }
        public string RegularExpressionResourceName
        {
            get { return _regularExpressionResourceName; }
            set { _regularExpressionResourceName = value; }
        }
        public ValidationDataType DataType
        {
            get { return _dataType; }
            set { _dataType = value; }
        }
        public string MaxValue
        {
            get { return _maxValue; }
            set { _maxValue = value; }
        }
        public string MinValue
        {
            get { return _minValue; }
            set { _minValue = value; }
        }

        public static RuleMessage CreateRuleMessage(string messageId)
        { return new RuleMessage(messageId); }

        public static RuleMessage CreateRuleMessage(string messageId, string resourceName)
        { return new RuleMessage(messageId, resourceName); }

        public static RuleMessage CreateRuleMessage(string messageId, RuleType ruleType)
        { return new RuleMessage(messageId, ruleType); }

        public static RuleMessage CreateRuleMessage(string messageId, string resourceName, RuleType ruleType)
        { return new RuleMessage(messageId, resourceName, ruleType); }

        /// <summary>
        /// Overload choice goes by argument count and types: two strings give a resource name,
        /// three strings the regex form, and four strings the regex form plus a resource name.
        /// </summary>
        public static RuleMessage CreateRuleMessage(string messageId, string regularExpression, string regularExpressionResourceName)
        { return new RuleMessage(messageId, regularExpression, regularExpressionResourceName); }

        public static RuleMessage CreateRuleMessage(string messageId, string regularExpression, string regularExpressionResourceName, string resourceName)
        { return new RuleMessage(messageId, regularExpression, regularExpressionResourceName, resourceName); }

        public static RuleMessage CreateRuleMessage(string messageId, ValidationDataType datatype, string minValue, string maxValue)
        { return new RuleMessage(messageId, datatype, minValue, maxValue); }

        public static RuleMessage CreateRuleMessage(string messageId, ValidationDataType datatype, string minValue, string maxValue, string resourceName)
        { return new RuleMessage(messageId, datatype, minValue, maxValue, resourceName); }

    }
}
