/*
 * Builds and throws the invalid-parameter exceptions for validation rules. Each exception gets a
 * short message and a longer one that names the key and label. No method here returns normally.
 */
using System;
using System.Linq;
using APIConnectorInterfaces.Exceptions;

namespace APIConnectorInterfaces.Tables_and_Data.Parameters.ValidationRules
{
    public static class ValidationRuleHelper
    {
        public static void ThrowUnparsableParameterException(string key, string value, string label, string type, string extraInfo)
        {
            // A null extraInfo ends the text with a period; otherwise the text ends with ", " plus
            // extraInfo and no period.
            string info = (extraInfo == null ? "." : ", " + extraInfo);
            // The article comes from the type's first letter, so "integer" gives "an integer" and
            // "double" gives "a double"; an empty type makes First throw.
            string a = ("aeiou".Contains(type.First().ToString().ToLower()) ? "an" : "a");
            // For key limit, label Limit, value x and type integer, the messages are "Cannot parse
            // 'x' as an integer." and "Cannot parse the limit parameter (Limit) with value 'x' as
            // an integer."
            throw new APIConnectorInvalidParameterException(
                "Cannot parse '" + value + "' as " + a + " " + type + info + "",
                "Cannot parse the " + key + " parameter (" + label + ") with value '" + value + "' as " + a + " " + type + info + "",
                key,
                typeof(ValidationRuleHelper));
        }

        public static void ThrowGreaterThanMaxParameterException(string key, string value, long maximum, string label)
        {
            // The value argument appears in neither message; only the bound, key and label do.
            throw new APIConnectorInvalidParameterException(
                string.Format("This parameter must be less than or equal to {0}.", maximum),
                string.Format("The {0} parameter ({1}) must be less than or equal to {2}.", key, label, maximum),
                key,
                typeof(ValidationRuleHelper));
        }

        public static void ThrowLessThanMinParameterException(string key, string value, long minimum, string label)
        {
            throw new APIConnectorInvalidParameterException(
                string.Format("This parameter must be greater than or equal to {0}.", minimum),
                string.Format("The {0} parameter ({1}) must be greater than or equal to {2}.", key, label, minimum),
                key,
                typeof(ValidationRuleHelper));
        }

        public static void ThrowInvalidParameterException(string key, string value, string label, string type, string extraInfo)
        {
            throw new APIConnectorInvalidParameterException(
                "This parameter is invalid " + type + " - " + extraInfo,
                "The " + key + " parameter (" + label + ") is invalid " + type + " - " + extraInfo,
                key,
                typeof(ValidationRuleHelper));
        }
    }
}
