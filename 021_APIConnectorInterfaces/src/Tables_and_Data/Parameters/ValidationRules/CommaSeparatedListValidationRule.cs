/*
 * Counts comma-separated items and fails when the count falls outside 1 to the configured maximum;
 * empty values are not checked.
 */
using APIConnectorInterfaces.Exceptions;
using System;

namespace APIConnectorInterfaces.Tables_and_Data.Parameters.ValidationRules {
	public class CommaSeparatedListValidationRule : IValidationRule {
		private readonly int _minCount = 1;
		private readonly int _maxCount;

		public string Description => $"The CSV list must be less than {_maxCount} items. Min length is {_minCount}";

		public CommaSeparatedListValidationRule(int maxCount) {
			// A maximum below 1 could never be met given the fixed minimum of 1, so construction
			// rejects it.
			if (maxCount <= 0) {
				throw new ArgumentException("maxCount must be 1 or greater");
			}
			_maxCount = maxCount;
		}

		public int CountItems(string value) {
			if (!String.IsNullOrEmpty(value)) {
				// Empty entries are dropped but whitespace entries count: "a,,b," gives 2 and "a,
				// ,b" gives 3.
				return value.Split(new [] { "," }, StringSplitOptions.RemoveEmptyEntries).Length;
			}
			return 0;
		}

		public void Run(string key, string value, string label) {
			if (!String.IsNullOrEmpty(value)) {
				int count = CountItems(value);
				// A value made only of commas, such as ",,", counts 0 and fails the minimum; with
				// a maximum of 3, "a,b,c,d" fails the maximum.
				if (count < _minCount || count > _maxCount) {
					throw new APIConnectorInvalidParameterException(string.Format("{0} must contain between {1} and {2} items", label, _minCount, _maxCount), key, this);
				}
			}
		}

		public bool OverridableBy(IValidationRule validationRule) {
			return validationRule is CommaSeparatedListValidationRule;
		}
	}
}
