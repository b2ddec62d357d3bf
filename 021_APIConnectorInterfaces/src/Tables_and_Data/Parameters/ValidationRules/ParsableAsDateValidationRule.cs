/*
 * Requires the value to parse exactly with CONSTS.FormatStrings.DATE_FORMAT_STRING in the
 * invariant culture.
 */
using System;
using System.Globalization;

namespace APIConnectorInterfaces.Tables_and_Data.Parameters.ValidationRules {
	public class ParsableAsDateValidationRule : IValidationRule {
		public string Description => "Must be parsable as date using " + CONSTS.FormatStrings.DATE_FORMAT_STRING + ".";

		public void Run(string key, string value, string label) {
			try {
				// Empty values are not skipped: ParseExact throws for null or empty input, so both
				// are reported as unparsable together with the parser's message.
				DateTime.ParseExact(value, CONSTS.FormatStrings.DATE_FORMAT_STRING, CultureInfo.InvariantCulture);
			} catch (Exception exception) {
				ValidationRuleHelper.ThrowUnparsableParameterException(key, value, label, "date", "expected format is " + CONSTS.FormatStrings.DATE_FORMAT_STRING.ToUpper() + " - " + exception.Message);
			}
		}

		public bool OverridableBy(IValidationRule validationRule) {
			return validationRule is ParsableAsDateValidationRule;
		}
	}
}
