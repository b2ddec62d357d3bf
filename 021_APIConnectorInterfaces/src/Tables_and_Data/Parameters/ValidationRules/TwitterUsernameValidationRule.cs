/*
 * Fails a trimmed, non-empty value that is not an optional leading @ followed by one or more
 * letters, digits or underscores.
 */
using APIConnectorInterfaces.Exceptions;
using System;
using System.Text.RegularExpressions;

namespace APIConnectorInterfaces.Tables_and_Data.Parameters.ValidationRules {
	public class TwitterUsernameValidationRule : IValidationRule {
		public string Description => "Twitter username can contain only A-Z, 0-9, or underscores";

		private readonly Regex _valid = new Regex(@"^@?[a-zA-Z0-9_]+$");

		public void Run(string key, string value, string label)  {
			if (!String.IsNullOrEmpty(value)) {
				value = value.Trim();
				try {
					if (!_valid.IsMatch(value)) {
						throw new APIConnectorInvalidParameterException(label + " can contain only A-Z, 0-9, or underscores", key, this);
					}
				} catch (Exception e) {
					// Also catches the exception just above and rethrows it with its message in
					// both message arguments.
					throw new APIConnectorInvalidParameterException(e.Message, e.Message, key, this);
				}
			}
		}

		public bool OverridableBy(IValidationRule validationRule) {
			return validationRule is TwitterUsernameValidationRule;
		}
	}
}
