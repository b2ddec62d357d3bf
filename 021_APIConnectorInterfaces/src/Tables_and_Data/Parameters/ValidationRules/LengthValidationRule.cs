/*
 * Checks the trimmed length of a non-empty value against an optional minimum and a maximum that
 * defaults to DefaultMaxLength.
 */
using APIConnectorInterfaces.Exceptions;
using System;

namespace APIConnectorInterfaces.Tables_and_Data.Parameters.ValidationRules {
	public class LengthValidationRule : IValidationRule {
		public const int IdMaxLength = 50;
		public const int DefaultMaxLength = 1000;
		public const int DefaultTokenMaxLength = 5000;
		public const int DefaultMultiLineMaxLength = 50000;

		private readonly int? _minLength;
		/// <summary>
		/// Kept when the parameterless constructor runs; the minimum then stays null, so only the
		/// upper bound applies.
		/// </summary>
		private readonly int _maxLength = DefaultMaxLength;

		public string Description {
			get {
				string min = _minLength.HasValue ? _minLength.Value.ToString() : "null";

				return $"Must be less than {_maxLength} characters. Min length is {min}";
			}
		}

		public LengthValidationRule() { }

		public LengthValidationRule(int maxLength) {
			_maxLength = maxLength;
		}
		public LengthValidationRule(int minLength, int maxLength) {
			_minLength = minLength;
			_maxLength = maxLength;
		}

		public void Run(string key, string value, string label)  {
			if (!String.IsNullOrEmpty(value)) {
				value = value.Trim();
				if (_minLength.HasValue) {
					// Equal bounds mean an exact length: with (5, 5), "abcd" fails as not exactly
					// 5 characters.
					if (_minLength == _maxLength) {
						if (value.Length != _minLength) {
							throw new APIConnectorInvalidParameterException(string.Format("{0} must be exactly {1} characters", label, _minLength), key, this);
						}
					} else if (value.Length < _minLength || value.Length > _maxLength) {
						throw new APIConnectorInvalidParameterException(string.Format("{0} must be between {1} and {2} characters", label, _minLength, _maxLength), key, this);
					}
				} else {
					// Only the maximum applies, and a value of exactly _maxLength characters
					// passes.
					if (value.Length > _maxLength) {
						throw new APIConnectorInvalidParameterException(string.Format("{0} must be {1} characters or less", label, _maxLength), key, this);
					}
				}
			}
		}

		public bool OverridableBy(IValidationRule validationRule) {
			return validationRule is LengthValidationRule;
		}
	}
}
