/*
 * Passes trimmed, non-empty values to Validation.ValidateUrlIsNotLocalhost while blocking is on,
 * without checking the URL scheme first.
 */
using System;
using APIConnectorInterfaces.Exceptions;
using static APIConnectorInterfaces.Helpers;
using Validation = APIConnectorInterfaces.Helpers.Validation;

namespace APIConnectorInterfaces.Tables_and_Data.Parameters.ValidationRules {
	public class BlockLocalhostUrlValidationRule : IValidationRule {
		public string Description => "String must not represent a localhost URL.";

		/// <summary>
		/// True by default, so the parameterless constructor gives a rule that always checks.
		/// </summary>
		private readonly bool _shouldBlock = true;

		public BlockLocalhostUrlValidationRule() {
		}

		public BlockLocalhostUrlValidationRule(bool shouldBlock) {
			_shouldBlock = shouldBlock;
		}

		public void Run(string key, string value, string label) {
			if (!String.IsNullOrEmpty(value)) {
				value = value.Trim();
				if (_shouldBlock) {
					Validation.ValidateUrlIsNotLocalhost(key, value);
				}
			}
		}

		public bool OverridableBy(IValidationRule validationRule) {
			return validationRule is BlockLocalhostUrlValidationRule;
		}
	}
}
