namespace Cylaza.BusinessEntities.Validation
{
    /// <summary>
    /// Broken and passed rules are reported as separate collections so a caller can show both
    /// failures and successes.
    /// </summary>
    public interface IValidationObject
    {
        RuleMessageCollection BrokenRules { get; }
        RuleMessageCollection PassedRules { get; }

        /// <summary>
        /// The Business Entity should determine if the current state is valid throught this method
        /// </summary>
        /// <returns>true is there are no business rules broken, false otherwise</returns>
        bool Validate();

        /// <summary>
        /// The Business Entity should determine if the current state is valid throught this method
        /// </summary>
        /// <param name="brokenRules">The rules which must be checked (broken)</param>
        /// <param name="passedRules">The rules which have been checked (passed)</param>
        void Validate(RuleMessageCollection brokenRules, RuleMessageCollection passedRules);
    }
}
