namespace Cylaza.BusinessEntities.Validation
{
    /// <summary>
    /// enum Types which defines various types of validation rules.
    /// </summary>
    public enum RuleType
    {
        /// <summary>
        /// Default value, so a RuleMessage built without a rule type reports Undefined.
        /// </summary>
        Undefined,
        /// <summary>
        /// This type shall be used if a value is missing. For example it is used if a keyword is chosen but the name field hasn't been filled.
        /// </summary>
        FieldValueMissing,
        /// <summary>
        /// This type shall be used if a value violates the allowed domain of values. For example this type is used if 'n' chars have been entered but max 'm chars are allowed.
        /// </summary>
        DomainViolation,
        /// <summary>
        /// This type shall be used if an object is missing. For example, this type is used if a dependency  (e.g. one level of control requires a specific management tool) is missing.
        /// </summary>
        ObjectMissing,
        /// <summary>
        /// This type shall be used if a business constraint has been violated. For example this type is used if a keyword is already used by another enity (i.e. a person) therefore it cannot be used a second time.
        /// </summary>
        ConstraintViolation,
    }
}
