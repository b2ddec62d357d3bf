/*
 * Fails non-empty values that the configured pattern does not match, reporting the caller's error
 * message.
 */
using APIConnectorInterfaces.Exceptions;
using System;
using System.Text.RegularExpressions;

namespace APIConnectorInterfaces.Tables_and_Data.Parameters.ValidationRules {
	public class RegexValidationRule : IValidationRule {
		private readonly Regex _validRegex;
		private readonly string _errorMessage;

		public RegexValidationRule(string regex, string errorMessage) {
			// An invalid pattern throws ArgumentException here, at construction rather than at
			// validation.
			_validRegex = new Regex(regex);
			_errorMessage = errorMessage;
		}

		public string Description => $"RegEx: {_validRegex}.";

		public void Run(string key, string value, string label) {
			// IsMatch searches anywhere in the string unless the pattern is anchored, so the
			// pattern \d accepts "a1".
			if (!String.IsNullOrEmpty(value) && !_validRegex.IsMatch(value)) {
				throw new APIConnectorInvalidParameterException(_errorMessage, key, this);
			}
		}

		public bool OverridableBy(IValidationRule validationRule) {
			return validationRule is RegexValidationRule;
		}
	}
}
