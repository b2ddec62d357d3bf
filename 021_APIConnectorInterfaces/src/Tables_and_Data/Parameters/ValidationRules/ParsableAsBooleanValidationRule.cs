/*
 * Accepts empty values and values that EXT_AreSameLetters matches to "true" or "false". Anything
 * else is reported through ValidationRuleHelper as an invalid boolean.
 */
using static APIConnectorInterfaces.Helpers;
using System;

namespace APIConnectorInterfaces.Tables_and_Data.Parameters.ValidationRules {
	public class ParsableAsBooleanValidationRule : IValidationRule {
		public string Description => "Must be true or false (case insensitive).";

		public void Run(string key, string value, string label) {
			if (!String.IsNullOrEmpty(value) && !value.EXT_AreSameLetters("true", true) && !value.EXT_AreSameLetters("false", true)) {
				ValidationRuleHelper.ThrowInvalidParameterException(key, value, label, "boolean", "Value should be either 'true' or 'false' or empty.");
			}
		}

		public bool OverridableBy(IValidationRule validationRule) {
			return validationRule is ParsableAsBooleanValidationRule;
		}
	}
}
