/*
 * Counts words split on spaces, tabs and line breaks and checks the count against a maximum and an
 * optional minimum. Empty values are not checked.
 */
using APIConnectorInterfaces.Exceptions;
using System;

namespace APIConnectorInterfaces.Tables_and_Data.Parameters.ValidationRules {
	public class WordCountValidationRule : IValidationRule {
		private readonly int? _minCount;
		private readonly int? _maxCount;

		public string Description {
			get {
				string min = _minCount.HasValue ? _minCount.Value.ToString() : "null";
				string max = _maxCount.HasValue ? _maxCount.Value.ToString() : "null";
				return "Must be less than " + max + " words. Min length is " + min;
			}
		}
		public WordCountValidationRule(int maxCount) {
			_maxCount = maxCount;
		}
		public WordCountValidationRule(int minCount, int maxCount) {
			_minCount = minCount;
			_maxCount = maxCount;
		}

		/// <summary>
		/// Throws NullReferenceException for null or empty input, but Run never calls it that way.
		/// </summary>
		public int CountWords(string value) {
			if (!String.IsNullOrEmpty(value)) {
				// Empty pieces are dropped, so several separators in a row, such as two spaces or
				// a CR LF pair, still count as one break.
				return value.Split(new[] {" ", "\n", "\n\r", "\r", "\t"}, StringSplitOptions.RemoveEmptyEntries).Length;
			} 
			throw new NullReferenceException();
		}
		public void Run(string key, string value, string label) {
			if (!String.IsNullOrEmpty(value)) {
				int count = CountWords(value);
				// Equal bounds mean an exact count: with (3, 3), "a b" counts 2 and fails.
				if (_minCount.HasValue && _minCount == _maxCount) {
					if (count != _minCount) {
						throw new APIConnectorInvalidParameterException(string.Format("{0} must be exactly {1} words", label, _minCount), key, this);
					}
				} else {
					if (_minCount.HasValue) {
						// The range is inclusive: with (2, 4), "a b c d e" counts 5 and fails.
						if (count < _minCount || count > _maxCount) {
							throw new APIConnectorInvalidParameterException(string.Format("{0} must be between {1} and {2} words", label, _minCount, _maxCount), key, this);
						}
					} else {
						// Only the maximum applies, and a count equal to it passes.
						if (count > _maxCount) {
							throw new APIConnectorInvalidParameterException(string.Format("{0} must be {1} words or less", label, _maxCount), key, this);
						}
					}
				}
			}
		}

		public bool OverridableBy(IValidationRule validationRule) {
			return validationRule is WordCountValidationRule;
		}
	}
}
