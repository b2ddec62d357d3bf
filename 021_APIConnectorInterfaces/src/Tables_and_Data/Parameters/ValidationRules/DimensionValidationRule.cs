/*
 * Fails a value that contains the configured text, compared case-insensitively, because only the
 * bare value is expected.
 */
using System;
using APIConnectorInterfaces.Exceptions;

namespace APIConnectorInterfaces.Tables_and_Data.Parameters.ValidationRules {
	public class DimensionValidationRule : IValidationRule {
		private readonly string _incorrectDimFilter;

		public DimensionValidationRule(string incorrectDimFilter) {
			_incorrectDimFilter = incorrectDimFilter;
		}

		public string Description => "Must be valid dimension.";

		public void Run(string key, string value, string label) {
			if (!String.IsNullOrEmpty(value)) {
				value = value.Trim();
				// Rechecked after trimming, so whitespace-only input passes, and an empty filter
				// turns the rule off. Example: the filter "abc:" rejects "ABC:x" and accepts "x".
				if (!String.IsNullOrEmpty(value) && !String.IsNullOrEmpty(_incorrectDimFilter) && value.ToLowerInvariant().Contains(_incorrectDimFilter.ToLowerInvariant())) {
					throw new APIConnectorInvalidParameterException("dimensionFilter parameter is incorrect - there is no need to include " + _incorrectDimFilter + " - only the value is required.", key, this);
				}
			}
		}

		public bool OverridableBy(IValidationRule validationRule) {
			return validationRule is DimensionValidationRule;
		}
	}
}
