/*
 * Wraps a caller-supplied check: Run passes only the value to the action, which signals failure by
 * throwing. Key and label are ignored.
 */
using System;

namespace APIConnectorInterfaces.Tables_and_Data.Parameters.ValidationRules  {
	public class CustomValidationRule : IValidationRule {
		public CustomValidationRule(Action<string> action, string description) {
			_action = action;
			_desc = description;
		}
		public string Description => _desc;

	    public void Run(string key, string value, string label) {
			_action(value);
		}

		public bool OverridableBy(IValidationRule validationRule) {
			// Reports that no rule can override it.
			return false;
		}

		private readonly string _desc; 
		private readonly Action<string> _action;
	}
}
