using System;

namespace Cylaza.BusinessEntities.Validation
{
    /// <summary>
    /// This enum specifies the type of the given data
    /// </summary>
    public enum ValidationDataType
    {
        /// <summary>
        /// First member, so a RuleMessage with no data type set reports String.
        /// </summary>
        String,
        Integer,
        Double,
        Date,
        Currency
    }
}
