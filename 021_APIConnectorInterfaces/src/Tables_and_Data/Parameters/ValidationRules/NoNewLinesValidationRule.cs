/*
 * Fails any non-empty value that contains a line feed or a carriage return.
 */
using APIConnectorInterfaces.Exceptions;
using System;

namespace APIConnectorInterfaces.Tables_and_Data.Parameters.ValidationRules {
	public class NoNewLinesValidationRule : IValidationRule {
		public string Description => "Must not contain new lines.";

		public void Run(string key, string value, string label)  {
			if (!String.IsNullOrEmpty(value)) {
				// The value is not trimmed first, so even a trailing newline fails.
				if (value.Contains("\n") || value.Contains("\r")) {
					throw new APIConnectorInvalidParameterException(label + " must not contain new line characters", key, this);
				}
			}
		}

		public bool OverridableBy(IValidationRule validationRule) {
			return validationRule is NoNewLinesValidationRule;
		}
	}
}
