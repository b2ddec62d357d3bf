/*
 * Looks up connector settings across sources in the order they were added, returning the first
 * non-empty value. Get and the client id, secret and redirect URL accessors throw QwcException
 * when no source has a value. GetOverride falls back to a default instead. An empty string counts
 * as missing, so a later source can supply the value.
 */
using System.Collections.Generic;
using APIConnectorInterfaces;
using APIConnectorInterfaces.Exceptions;

namespace APIConnectorEngine
{
	public class StandaloneConnectorSettings : IConnectorSettings
	{
		public StandaloneConnectorSettings()
		{
		}

		/// <summary>
		/// Earlier sources take precedence. Duplicates are not checked.
		/// </summary>
		public void AddSource(IConnectorSettingsSource connectorSettingsSource)
		{
			_connectorSettingsSource.Add(connectorSettingsSource);
		}

		public string Get(string connectorId, string key)
		{
			var value = GetInternal(connectorId, key);
			if (!string.IsNullOrEmpty(value))
			{
				return value;
			}

			throw new QwcException("Could not find setting with key '" + key + "' for connector '" + connectorId + "' (StandaloneConnectorSettings).");
		}

		public string GetOverride(string connectorId, string key, string defaultValue)
		{
			var value = GetInternal(connectorId, key);
			if (!string.IsNullOrEmpty(value))
			{
				return value;
			}

			return defaultValue;
		}

		private string GetInternal(string connectorId, string key)
		{
			foreach (var settings in _connectorSettingsSource)
			{
				var value = settings.Get(connectorId, key);

				if (!string.IsNullOrEmpty(value))
				{
					return value;
				}
			}

			return null;
		}

		public string GetClientId(string connectorId)
		{
			return Get(connectorId, ConnectorSettingsKeys.ClientId);
		}

		public string GetClientSecret(string connectorId)
		{
			return Get(connectorId, ConnectorSettingsKeys.ClientSecret);
		}

		public string GetRedirectUrl(string connectorId)
		{
			return Get(connectorId, ConnectorSettingsKeys.RedirectUrl);
		}

		public bool AllowLocalHostAccess(string connectorId)
		{
			var value = GetInternal(connectorId, ConnectorSettingsKeys.AllowLocalHostAccess);

			// A missing or empty value gives false, without throwing.
			return !string.IsNullOrEmpty(value) && value.EXT_AreSameLetters("true", true);
		}
		
		/// <summary>
		/// Empty until AddSource is called. With no sources, Get always throws.
		/// </summary>
		private readonly List<IConnectorSettingsSource> _connectorSettingsSource = new List<IConnectorSettingsSource>();
	}
}
