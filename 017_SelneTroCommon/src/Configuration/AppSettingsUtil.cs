/*
 * Reads typed values from the appSettings section through ConfigurationManager. GetValue calls
 * TryParse, which converts the raw string according to the target type. On failure GetValue logs a
 * warning naming the key and the config file and returns the caller's default; on success it logs
 * the value at info level.
 */
using System;
using System.Configuration;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.IO;

using SelneTro.ExtendedFramework.Extensions;
using SelneTro.Logging;

namespace SelneTro.Common.Configuration
{
	internal class AppSettingsUtil : IAppSettingsUtil
	{
		private const string DEFAULT_CONFIGURATION_FILE_NAME = "app.config";

		public IQSLog SystemLog { get; }

		/// <summary>
		/// The running domain's configuration file name, lowercased, or "app.config" when no
		/// configuration file path is set.
		/// </summary>
		public static string AppConfigFileName => Path.GetFileName(AppDomain.CurrentDomain.SetupInformation.ConfigurationFile)?.ToLowerInvariant() ?? DEFAULT_CONFIGURATION_FILE_NAME;

		public AppSettingsUtil(IQSLogManager logManager)
		{
			SystemLog = logManager.GetLogger(Facility.Utility, GetType());
		}

		/// <summary>
		/// Any exception while reading settings is reported as a missing key.
		/// </summary>
		public bool KeyExists(string key)
		{
			try {
				return ConfigurationManager.AppSettings[key] != null;
			} catch {
				return false;
			}
		}

		public T GetValue<T>(string key, T defaultValue, string unit = null)
		{
			// A missing key, an unparsable string and an unsupported T all come back with no
			// exception, so all three log the "Invalid format" warning.
			if (!TryParse<T>(key, out var value, out var exception)) {
				if (exception != null) {
					SystemLog.Warn(((FormattableString) $"Failed to parse {key} setting in {AppConfigFileName}; using default value").AsInvariant(), exception);
				} else {
					SystemLog.Warn(((FormattableString) $"Invalid format of {key} setting in {AppConfigFileName}; using default value").AsInvariant());
				}
				return defaultValue;
			}

			// With key "Timeout", value 30 and unit "s", the logged line reads
			// "[AppConfig.Timeout: 30 s]".
			unit = unit != null ? $" {unit}" : string.Empty;
			SystemLog.Info(((FormattableString) $"[AppConfig.{key}: {value}{unit}]").AsInvariant());

			return value;
		}

		public bool TryParse<T>(string key, out T value)
		{
			return TryParse(key, out value, out _);
		}

		/// <summary>
		/// Returns true only when the key exists and its string converts to T; otherwise value
		/// stays default(T). Types are matched by exact full name, so any T outside the cases
		/// below, nullable ones included, returns false.
		/// </summary>
		[SuppressMessage("ReSharper", "AssignmentInConditionalExpression")]
		public bool TryParse<T>(string key, out T value, out Exception exception)
		{
			value = default;
			exception = null;

			var isValid = false;

			try {
				var stringValue = ConfigurationManager.AppSettings[key];
				if (stringValue == null) {
					return false;
				}

				switch (typeof(T).FullName) {
					case "System.String":
						value = (T) (object) stringValue;
						isValid = true;
						break;
					case "System.Boolean":
						if (isValid = bool.TryParse(stringValue, out var boolValue)) {
							value = (T) (object) boolValue;
						}
						break;
					case "System.Int32":
						if (isValid = int.TryParse(stringValue, out var intValue)) {
							value = (T) (object) intValue;
						}
						break;
					case "System.Int64":
						if (isValid = long.TryParse(stringValue, out var longValue)) {
							value = (T) (object) longValue;
						}
						break;
					case "System.Double":
						// Invariant culture makes "1.5" parse as 1.5 whatever the machine's
						// culture.
						if (isValid = double.TryParse(stringValue, NumberStyles.Float, CultureInfo.InvariantCulture, out var doubleValue)) {
							value = (T) (object) doubleValue;
						}
						break;
					case "System.TimeSpan":
						// Days and milliseconds are optional: "01:30:00" is 90 minutes, and
						// "2.03:00:00.250" is 2 days, 3 hours and 250 ms.
						if (isValid = TimeSpan.TryParseExact(stringValue, new[] { "hh\\:mm\\:ss", "hh\\:mm\\:ss\\.fff", "d\\.hh\\:mm\\:ss", "d\\.hh\\:mm\\:ss\\.fff" }, CultureInfo.InvariantCulture, out var timeSpanValue)) {
							value = (T) (object) timeSpanValue;
						}
						break;
				}

			} catch (Exception ex) {
				exception = ex;
			}

			return isValid;
		}
	}
}
