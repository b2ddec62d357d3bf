/*
 * Checks that a start date parameter is not later than the value being validated, parsing both
 * with DATE_FORMAT_STRING.
 */
using APIConnectorInterfaces.Interfaces.Connector_Services;
using System;
using System.Globalization;

namespace APIConnectorInterfaces.Tables_and_Data.Parameters.ValidationRules {
	public class ValidateStartDate : IValidationRule {
		private readonly ParameterSimple _startDate;
		private string _currentEndDate;

		public ValidateStartDate(ParameterSimple startDate) {
			_startDate = startDate;
		}

		public void Run(string key, string value, string label) {
			// Reads the start parameter's CurrentValue at call time, so the result depends on what
			// it holds when this runs; if either date is empty, the check is skipped.
			string startDateStr = _startDate.CurrentValue;
			// Kept for Description, which shows the last value checked.
			_currentEndDate = value;
			if (!string.IsNullOrEmpty(_currentEndDate) && !string.IsNullOrEmpty(startDateStr)) {
				DateTime startDate = DateTime.ParseExact(startDateStr, CONSTS.FormatStrings.DATE_FORMAT_STRING, CultureInfo.InvariantCulture);
				// A string not in the expected format makes ParseExact throw FormatException,
				// which this rule does not catch.
				DateTime endDate = DateTime.ParseExact(_currentEndDate, CONSTS.FormatStrings.DATE_FORMAT_STRING, CultureInfo.InvariantCulture);
				if (startDate > endDate) {
					// Equal dates pass; the error is reported against the start parameter's key
					// and label.
					ValidationRuleHelper.ThrowInvalidParameterException(_startDate.Key, _currentEndDate, _startDate.Label, "date", "Must be before or the same as '" + _currentEndDate + "'.");
				}
			}
		}

		public string Description => $"Compare {_startDate} with {_currentEndDate}.";

		public bool OverridableBy(IValidationRule validationRule) {
			return validationRule is ValidateStartDate;
		}
	}
}
