/*
 * Checks that a parameter value parses as a double and, when bounds are given, lies within them;
 * otherwise it throws an invalid-parameter exception.
 */
using APIConnectorInterfaces.Exceptions;

namespace APIConnectorInterfaces.Tables_and_Data.Parameters.ValidationRules
{
    public class ParsableAsDoubleValidationRule : IValidationRule
    {
        private readonly long? _minimum;
        private readonly long? _maximum;

        public string Description
        {
            get
            {
                return "Must be parsable as double.";
            }
        }

        public ParsableAsDoubleValidationRule (long? minimum, long? maximum)
        {
            _minimum = minimum;
            _maximum = maximum;
        }

        public void Run(string key, string value, string label)
        {
            double d;

            if (!Helpers.Parsing.TryParseStandardDouble(value, out d))
            {
                ValidationRuleHelper.ThrowUnparsableParameterException(key, value, label, "double", null);
            }

            // The checks run in the order parse, maximum, minimum. Each helper throws, so only the
            // first failure is reported; with bounds 0 and 10, "12.5" fails the maximum check
            // against 10.
            if (_maximum.HasValue && d > _maximum.Value)
            {
                ValidationRuleHelper.ThrowGreaterThanMaxParameterException(key, value, _maximum.Value, label);
            }

            // The bounds are whole numbers compared against the double, so a minimum of 1 rejects
            // 0.5.
            if (_minimum.HasValue && d < _minimum.Value)
            {
                ValidationRuleHelper.ThrowLessThanMinParameterException(key, value, _minimum.Value, label);
            }
        }

        public bool OverridableBy(IValidationRule validationRule)
        {
            // Any instance of this rule type can override it, whatever its bounds.
            return validationRule is ParsableAsDoubleValidationRule;
        }
    }
}
