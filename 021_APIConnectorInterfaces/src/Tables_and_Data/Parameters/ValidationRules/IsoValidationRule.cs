/*
 * Requires a non-empty value to be exactly two ASCII letters of either case; the stored code name
 * appears only in the description and message.
 */
using APIConnectorInterfaces.Exceptions;
using System;
using System.Text.RegularExpressions;

namespace APIConnectorInterfaces.Tables_and_Data.Parameters.ValidationRules {
	public class IsoValidationRule : IValidationRule {
		private static readonly Regex _validRegex = new Regex(@"^[a-zA-Z]{2}$");
		private readonly string _iso;

		public IsoValidationRule(string iso) {
			_iso = iso;
		}

		public string Description => "Is " + _iso + ".";

		public void Run(string key, string value, string label) {
			// The value is not trimmed, so a leading or trailing space makes a two-letter code
			// fail.
			if (!String.IsNullOrEmpty(value) && !_validRegex.IsMatch(value)) {
				throw new APIConnectorInvalidParameterException("Please enter a valid 2 letter " + _iso + " code.", key, this);
			}
		}

		public bool OverridableBy(IValidationRule validationRule) {
			return validationRule is IsoValidationRule;
		}
	}
}
