/*
 * Rejects values that, after trimming, contain anything other than Unicode letters or digits;
 * null, empty and whitespace-only values pass.
 */
using APIConnectorInterfaces.Exceptions;
using System;
using System.Linq;

namespace APIConnectorInterfaces.Tables_and_Data.Parameters.ValidationRules {
	public class AlphaNumericValidationRule : IValidationRule {
		public string Description => "String must be letters or digits";

		public void Run(string key, string value, string label)  {
			if (!String.IsNullOrEmpty(value)) {
				value = value.Trim();
				try {
					if (!value.All(Char.IsLetterOrDigit)) {
						throw new APIConnectorInvalidParameterException(label + " must be alphanumeric", key, this);
					}
				} catch (Exception e) {
					// Also catches the exception thrown just above, so every failure is rethrown
					// with its message used as both message arguments.
					throw new APIConnectorInvalidParameterException(e.Message, e.Message, key, this);
				}
			}
		}

		public bool OverridableBy(IValidationRule validationRule) {
			return validationRule is AlphaNumericValidationRule;
		}
	}
}
