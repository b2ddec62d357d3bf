/*
 * Fails a trimmed, non-empty value that Web.IsLocalHost reports as localhost.
 */
using APIConnectorInterfaces.Exceptions;
using static APIConnectorInterfaces.Helpers;
using System;

namespace APIConnectorInterfaces.Tables_and_Data.Parameters.ValidationRules {
	public class BlockLocalhostNameValidationRule : IValidationRule {
		public string Description => "String must not represent a localhost";

		public void Run(string key, string value, string label)  {
			if (!String.IsNullOrEmpty(value)) {
				value = value.Trim();
				try {
					if (Web.IsLocalHost(value)) {
						throw new APIConnectorInvalidParameterException("Access to localhost is denied", key, this);
					}
				} catch (Exception e) {
					// Wraps both the localhost error and any exception from Web.IsLocalHost in a
					// new invalid-parameter exception that carries the caught message.
					throw new APIConnectorInvalidParameterException(e.Message, e.Message, key, this);
				}
			}
		}

		public bool OverridableBy(IValidationRule validationRule) {
			return validationRule is BlockLocalhostNameValidationRule;
		}
	}
}
