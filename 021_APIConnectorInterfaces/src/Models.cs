/*
 * Deserializes a connector manifest from XML whose root element is Connector and splits its
 * comma-separated Tags into trimmed entries for tag lookup. Also holds fixed setting key names.
 */
using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Xml.Serialization;

namespace APIConnectorInterfaces
{
    [XmlRoot("Connector")]
    public class ConnectorManifest
    {
        public string Name;
        public string HelpUrl;

        public string Tags;
        /// <summary>
        /// Only FromXml fills this field, so a manifest built any other way reports no tags.
        /// </summary>
        [NonSerialized] private System.Collections.Generic.IEnumerable<string> _listOfTags;
        public System.Collections.Generic.IEnumerable<string> ListOfTags { get {
            if (_listOfTags == null) return new string[]{};
            return _listOfTags;
        } }

        public bool ContainsTag(string tag)
        {
            try
            {
                if (_listOfTags == null) return false;
                // Matching is exact and case-sensitive.
                return _listOfTags.Contains(tag);
            }
            catch (Exception)
            {
                return false;
            }
        }

        private static readonly XmlSerializer Connector_SERIALIZER = new XmlSerializer(typeof(ConnectorManifest));

        public static ConnectorManifest FromXml(Stream xml)
        {
            var result = (ConnectorManifest) Connector_SERIALIZER.Deserialize(xml);

            if (result.Tags != null && !string.IsNullOrEmpty(result.Tags))
            {
                // The split is lazy and runs again on each enumeration. "a, b" yields "a" and "b",
                // and a trailing comma adds an empty string.
                result._listOfTags = result.Tags.Split(',').Select(a => a.Trim());
            }

            return result;
        }
    }

    public static class IConnectorSettingsKeys
    {
        public static readonly string ClientId = "ClientID";
        public static readonly string ClientSecret = "ClientSecret";
        public static readonly string RedirectUrl = "RedirectUrl";
    }
}
