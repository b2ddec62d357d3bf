/*
 * Fails a trimmed, non-empty value that Uri.IsWellFormedUriString does not accept as an absolute
 * URI.
 */
using APIConnectorInterfaces.Exceptions;
using System;

namespace APIConnectorInterfaces.Tables_and_Data.Parameters.ValidationRules {
	public class UrlValidationRule : IValidationRule {
		public string Description => "String must be a valid url.";

		public void Run(string key, string value, string label)  {
			if (!String.IsNullOrEmpty(value)) {
				value = value.Trim();
				// Relative forms such as "/path" fail, while any scheme, ftp included, is
				// accepted.
				if(!Uri.IsWellFormedUriString(value, UriKind.Absolute)) {
					throw new APIConnectorInvalidParameterException(label + " must be a valid url", key, this);
				}
			}
		}

		public bool OverridableBy(IValidationRule validationRule) {
			return validationRule is UrlValidationRule;
		}
	}
}
