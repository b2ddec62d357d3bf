/*
 * Typed lookup of a configuration setting by key, taking an optional defaultValue.
 */
namespace SelneTro.Logging.Configuration
{
    public interface IConfigurationSettingsProvider
    {
        T GetConfigSetting<T>(string key, T defaultValue = default);
    }
}
