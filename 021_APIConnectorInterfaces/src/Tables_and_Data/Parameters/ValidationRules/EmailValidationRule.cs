/*
 * Checks that a value is one email address, or a list of addresses split on a configured
 * delimiter. Each trimmed piece is tested by constructing a MailAddress from it.
 */
using APIConnectorInterfaces.Exceptions;
using static APIConnectorInterfaces.Helpers;
using System;
using System.Linq;
using System.Net.Mail;

namespace APIConnectorInterfaces.Tables_and_Data.Parameters.ValidationRules {
	public class EmailValidationRule : IValidationRule {
		private readonly string _emailDelimiter;

		public string Description {
			get {
				if (!String.IsNullOrEmpty(_emailDelimiter)) {
					return "String must be " + _emailDelimiter + " separated list of email addresses.";
				}
				return "String must be an email address.";
			}
		}
		public EmailValidationRule() {}
		public EmailValidationRule(string fieldDelimiter) {
			_emailDelimiter = fieldDelimiter;
		}

		/// <summary>
		/// A throwing MailAddress constructor means the value is invalid; the exception itself is
		/// discarded.
		/// </summary>
		private bool isValid(string val) {
			try {
				new MailAddress(val.Trim());
				return true;
			} catch {
				return false;
			}
		}

		public void Run(string key, string value, string label) {
			if (!String.IsNullOrEmpty(value)) {
				if (String.IsNullOrEmpty(_emailDelimiter)) {
					if (!isValid(value)) {
						throw new APIConnectorInvalidParameterException(label + " must be a valid email address", key, this);
					}
				} else {
					if (value.Split(_emailDelimiter, StringSplitOptions.RemoveEmptyEntries).Where(a => !String.IsNullOrEmpty(a)).Any(a => !isValid(a))) {
						throw new APIConnectorInvalidParameterException(label + " must contain one or more valid email address separated by " + _emailDelimiter, key, this);
					}
				}
			}
		}

		public bool OverridableBy(IValidationRule validationRule) {
			return validationRule is EmailValidationRule;
		}
	}
}
