using SelneTro.Logging;
using System;

namespace SelneTro.Common.Configuration
{
    /// <summary>
    /// This interface provides helper methods to access settings from AppSettings
    /// </summary>
    public interface IAppSettingsUtil
    {
        /// <summary>
        /// Log that receives messages about missing or bad settings.
        /// </summary>
        IQSLog SystemLog { get; }

        /// <summary>
        /// Determines whether the specified key exists.
        /// </summary>
        /// <param name="key">The key.</param>
        bool KeyExists(string key);        

        /// <summary>
        /// Gets the specified value from the AppSettings. If the value does not exists or does not convert meaningfully, the specified default is returned.
        /// </summary>
        /// <param name="key">The key.</param>
        /// <param name="defaultValue">The default value.</param>
        /// <param name="unit">a string describing the unit the value is represented with. Like second, milliseconds, bytes, megabyte, gigabyte etc</param>
        T GetValue<T>(string key, T defaultValue, string unit = null);

        /// <summary>
        /// Gets the specified value from the AppSettings and parse it to specified type T.
        /// </summary>
        /// <param name="key">The key.</param>
        /// <param name="value">The value.</param>
        bool TryParse<T>(string key, out T value);

        /// <summary>
        /// Gets the specified value from the AppSettings and parse it to specified type T.
        /// </summary>
        /// <param name="key">The key.</param>
        /// <param name="value">The value.</param>
        /// <param name="exception">The exception.</param>
        bool TryParse<T>(string key, out T value, out Exception exception);        
    }
}
