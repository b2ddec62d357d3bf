/*
 * Gives a rule's description, runs it on a key, value and label, and tests whether another rule
 * overrides it.
 */
namespace APIConnectorInterfaces.Tables_and_Data.Parameters.ValidationRules
{
    public interface IValidationRule
    {
        string Description { get; }

        void Run(string key,string value,string label);

        bool OverridableBy(IValidationRule validationRule);
    }
}
