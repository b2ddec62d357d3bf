/*
 * Per-connector settings lookup keyed by connector id, with a plain key getter, a getter taking a
 * default, and dedicated client, redirect and localhost getters.
 */
namespace APIConnectorInterfaces
{
	public interface IConnectorSettings
	{
		string Get(string connectorId, string key);
		string GetOverride(string connectorId, string key, string defaultValue);

		string GetClientId(string connectorId);
		string GetClientSecret(string connectorId);
		string GetRedirectUrl(string connectorId);
		bool AllowLocalHostAccess(string connectorId);
	}
}
