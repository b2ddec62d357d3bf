namespace APIConnectorEngine
{
	/// <summary>
	/// Provides a way to get some settings from APP.CONFIG
	/// </summary>
	public interface IConnectorSettingsSource
	{
		/// <summary>
		/// Returns a setting value for one connector and key.
		/// </summary>
		string Get(string connectorId, string settingsKey);
	}
}
