/*
 * Builds a two-level lookup of connector settings (connector id, then setting key, then value)
 * from XML loaded from an embedded resource or a file, or directly from a dictionary for tests.
 * Both loaders go through CreateFromXml and wrap its failures in QwcException, keeping the
 * original as the inner exception. Each child element of the first Connectors element is a
 * connector, and each of its child elements is a setting. A setting's text goes through the
 * supplied decrypt function when its encrypted attribute is "true". Get returns null rather than
 * throwing when the connector or key is absent.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Xml;
using APIConnectorInterfaces;
using APIConnectorInterfaces.Exceptions;
using static APIConnectorInterfaces.Helpers;
using APIConnectorInterfaces.Interfaces.Connector_Services;

namespace APIConnectorEngine
{
	public sealed class ConnectorSettingsHelper : IConnectorSettingsSource
	{
		public static ConnectorSettingsHelper CreateFromEmbeddedResource(Assembly assembly, string nameWithExtension, Func<string, string> decrypt, IQwcLogger logger)
		{
			try
			{
				return CreateFromXml(Resources.GetEmbeddedResource(assembly, nameWithExtension), decrypt, logger);
			}
			catch (Exception e)
			{
				throw new QwcException("Could not load settings from embedded resource (ConnectorSettingsHelper).", e);
			}
		}

		public static ConnectorSettingsHelper CreateFromFile(string filePath, Func<string, string> decrypt, IQwcLogger logger)
		{
			// The existence check sits outside the try, so a missing file gets its own message and
			// is not re-wrapped by the generic catch below.
			if (!System.IO.File.Exists(filePath))
			{
				throw new QwcException("Could not load settings from non-existent file '" + filePath + "' (ConnectorSettingsHelper).");
			}

			try
			{
				return CreateFromXml(System.IO.File.ReadAllText(filePath), decrypt, logger);
			}
			catch (Exception e)
			{
				throw new QwcException("Could not load settings from file '" + filePath + "' (ConnectorSettingsHelper).", e);
			}
		}

		private static ConnectorSettingsHelper CreateFromXml(string xml, Func<string, string> decrypt, IQwcLogger logger)
		{
			var allConnectorSettings = new Dictionary<string, Dictionary<string, string>>();
			var data = Xml.CreateSafeXmlDocument();

			data.LoadXml(xml);

			// The "//Connectors" search takes the first matching element anywhere in the document.
			// If there is none, First() throws, and the calling loader turns that into
			// QwcException.
			var connectorsParentNode = data.SafeSelectNodes("//Connectors").OfType<XmlElement>().First();

			// GetAttribute returns an empty string when the attribute is missing. The version is
			// only logged and never affects parsing.
			if (!string.IsNullOrWhiteSpace(connectorsParentNode.GetAttribute("version")))
			{
				logger.Info(typeof(ConnectorSettingsHelper), "About to read connector settings version=" + connectorsParentNode.GetAttribute("version") + ".");
			}

			foreach (var connectorNode in connectorsParentNode.SafeSelectNodes("child::*").OfType<XmlElement>())
			{
				// The element name itself is the connector id. For example,
				// <Connectors><Foo><ClientId>abc</ClientId></Foo></Connectors> yields Foo mapped
				// to a dictionary holding ClientId mapped to abc.
				var connectorId = connectorNode.Name;
				var settings = new Dictionary<string, string>();

				foreach (var settingNode in connectorNode.SafeSelectNodes("child::*").OfType<XmlElement>())
				{
					var key = settingNode.Name;
					string value;

					// ToLower makes the match case-insensitive, so "True" also triggers
					// decryption. A missing attribute yields "", so the text is taken as plain.
					if (settingNode.GetAttribute("encrypted").ToLower() == "true")
					{
						try
						{
							value = decrypt(settingNode.InnerText);
						}
						catch (System.Security.Cryptography.CryptographicException e)
						{
							// Only CryptographicException is rewrapped here with the key name. Any
							// other exception from decrypt propagates and is wrapped by the
							// calling loader.
							throw new QwcException("Failed to decrypt connector setting '" + key + "'.", e);
						}
					}
					else
					{
						value = settingNode.InnerText;
					}

					settings.Add(key, value);
				}

				allConnectorSettings.Add(connectorId, settings);
			}

			return new ConnectorSettingsHelper(allConnectorSettings);
		}

		/// <summary>
		/// The given dictionary is stored as is. Later changes the caller makes to it are seen by
		/// Get.
		/// </summary>
		public static ConnectorSettingsHelper CreateForTest(Dictionary<string, Dictionary<string, string>> allConnectorSettings)
		{
			return new ConnectorSettingsHelper(allConnectorSettings);
		}

		private readonly Dictionary<string, Dictionary<string, string>> _allConnectorSettings;
		
		private ConnectorSettingsHelper(Dictionary<string, Dictionary<string, string>> allConnectorSettings)
		{
			if (allConnectorSettings == null)
			{
				throw new ArgumentNullException("Connector settings cannot be null!");
			}
			_allConnectorSettings = allConnectorSettings;
		}

		public string Get(string connectorId, string settingsKey)
		{
			if (_allConnectorSettings.ContainsKey(connectorId))
			{
				var connectorSettings = _allConnectorSettings[connectorId];

				// A null inner dictionary can only arrive through CreateForTest, because
				// CreateFromXml always creates one. A null inner dictionary is treated as having
				// no keys.
				if (connectorSettings != null)
				{
					if (connectorSettings.ContainsKey(settingsKey))
					{
						return connectorSettings[settingsKey];
					}
				}
			}

			return null;
		}
	}
}
