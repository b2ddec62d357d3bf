/*
 * Fails a trimmed value unless every character counts as a Unicode number for Char.IsNumber;
 * whitespace-only input trims to empty and passes.
 */
using APIConnectorInterfaces.Exceptions;
using System;
using System.Linq;

namespace APIConnectorInterfaces.Tables_and_Data.Parameters.ValidationRules {
	public class NumericValidationRule : IValidationRule {
		public string Description => "Must be numeric after trimming.";

		public void Run(string key, string value, string label)  {
			if (!String.IsNullOrEmpty(value)) {
				value = value.Trim();
				try {
					// Signs and decimal points are not numbers, so "-1" and "1.5" fail.
					if (!value.All(Char.IsNumber)) {
						throw new APIConnectorInvalidParameterException(label + " must be numeric", key, this);
					}
				} catch (Exception e) {
					// Also catches the exception above and rethrows it with its message in both
					// message arguments.
					throw new APIConnectorInvalidParameterException(e.Message, e.Message, key, this);
				}
			}
		}

		public bool OverridableBy(IValidationRule validationRule) {
			return validationRule is NumericValidationRule;
		}
	}
}
