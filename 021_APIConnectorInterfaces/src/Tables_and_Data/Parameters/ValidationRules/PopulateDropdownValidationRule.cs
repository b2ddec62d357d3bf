/*
 * Fails a value that, after trimming, equals CONSTS.ERROR_POPULATING_DROPDOWN; any other value
 * passes.
 */
using System;
using APIConnectorInterfaces.Exceptions;

namespace APIConnectorInterfaces.Tables_and_Data.Parameters.ValidationRules {
	public class PopulateDropdownValidationRule : IValidationRule {
		public string Description => "Throw error message if dropdown contains known error message";

		public void Run(string key, string value, string label)  {
			if (!String.IsNullOrEmpty(value)) {
				value = value.Trim();
				if (value == CONSTS.ERROR_POPULATING_DROPDOWN) {
					// The message gives only the label, not the offending text.
					throw new APIConnectorInvalidParameterException("Invalid " + label, key, this);
				}
			}
		}

		public bool OverridableBy(IValidationRule validationRule) {
			return validationRule is PopulateDropdownValidationRule;
		}
	}
}
