/*
 * Checks that a parameter value parses as an int and, when bounds are given, lies within them;
 * otherwise it throws an invalid-parameter exception.
 */
using APIConnectorInterfaces.Exceptions;

namespace APIConnectorInterfaces.Tables_and_Data.Parameters.ValidationRules
{
    public class ParsableAsIntValidationRule : IValidationRule
    {
        private readonly int? _minimum;
        private readonly int? _maximum;

        public string Description
        {
            get
            {
                return "Must be parsable as int.";
            }
        }

        public ParsableAsIntValidationRule(int? minimum, int? maximum)
        {
            _minimum = minimum;
            _maximum = maximum;
        }

        public void Run(string key, string value, string label)
        {
            int i;

            // int.TryParse uses the current culture: "3.0", an empty string and values beyond
            // Int32's range, such as "3000000000", all fail here as unparsable.
            if (!int.TryParse(value, out i))
            {
                ValidationRuleHelper.ThrowUnparsableParameterException(key, value, label, "integer", null);
            }

            // The maximum is checked before the minimum; with bounds 1 and 100, "0" passes the
            // maximum check and fails the minimum one.
            if (_maximum.HasValue && i > _maximum.Value)
            {
                ValidationRuleHelper.ThrowGreaterThanMaxParameterException(key, value, _maximum.Value, label);
            }

            if (_minimum.HasValue && i < _minimum.Value)
            {
                ValidationRuleHelper.ThrowLessThanMinParameterException(key, value, _minimum.Value, label);
            }
        }

        public bool OverridableBy(IValidationRule validationRule)
        {
            // Any instance of this rule type can override it, whatever its bounds.
            return validationRule is ParsableAsIntValidationRule;
        }
    }
}
