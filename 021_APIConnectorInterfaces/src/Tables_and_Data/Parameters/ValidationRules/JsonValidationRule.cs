/*
 * Turns the raw value into JSON text with the supplied function and file system access, then
 * checks the result with Json.ValidateJson.
 */
using System;
using static APIConnectorInterfaces.Helpers;

namespace APIConnectorInterfaces.Tables_and_Data.Parameters.ValidationRules {
	public class JsonValidationRule : IValidationRule {
		private readonly Func<string, FileSystemAccess, string> _getValue;
		private readonly FileSystemAccess _fileSystemAccess;

		public string Description => "String must be valid JSON.";

		public JsonValidationRule(Func<string, FileSystemAccess, string> getValue, FileSystemAccess fileSystemAccess) {
			_getValue = getValue;
			_fileSystemAccess = fileSystemAccess;
		}
		public void Run(string key, string value, string label) {
			// Empty values are not skipped, and any exception from the conversion or the check
			// becomes an invalid-parameter error via ValidationRuleHelper.
			try {
				Json.ValidateJson(_getValue(value, _fileSystemAccess));
			} catch (Exception e) {
				ValidationRuleHelper.ThrowInvalidParameterException(key, value, label, "JSON", e.Message);
			}
		}

		public bool OverridableBy(IValidationRule validationRule) {
			return validationRule is JsonValidationRule;
		}
	}
}
