/*
 * Builds Essbase connection properties from JSON or from a name/value map, then adds a list of
 * selectable locales and a default server locale. CreateFromJson parses the JSON into
 * EssbaseConnectionProperties, flattens it to a map with GetValues and hands that map to
 * CreateFromPropertyMap. Both entry points therefore end in the same initialization and locale
 * handling.
 */
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

using Garvovex.Connectors.Essbase.DataContracts;
using Garvovex.Connectors.SDK.Common.DataContracts;
using Garvovex.Connectors.SDK.Common.Factories;
using Garvovex.Connectors.SDK.Common.JSON;
using Garvovex.Connectors.SDK.Common.Services;

namespace Garvovex.Connectors.Essbase
{
    public class EssbaseConnectionPropertiesFactory : DefaultConnectionPropertiesFactory
    {
        public EssbaseConnectionPropertiesFactory(IConnectorMetadataService connectorMetadataService)
        : base(connectorMetadataService)
        {
        }

        public override ConnectionProperties CreateFromJson(string json, string userId, string credentialsConnectionString)
        {
            EssbaseConnectionProperties essbaseConnectionProperties = JsonUtils.ParseJson<EssbaseConnectionProperties>(json);
            IDictionary<string, string> map = GetValues(essbaseConnectionProperties).Values;

            return CreateFromPropertyMap(map, userId, credentialsConnectionString);
        }

        public override ConnectionProperties CreateFromPropertyMap(IDictionary<string, string> map, string userId, string credentialsConnectionString)
        {
            EssbaseConnectionProperties connectionProperties = new EssbaseConnectionProperties();
            Initialize(connectionProperties, map, userId, credentialsConnectionString);

            List<NameValuePair> localesList = new List<NameValuePair>();
            // Lists every culture the runtime reports, sorted by display name, as
            // display-name/LCID pairs. The LCID is formatted with the invariant culture, so the
            // stored number does not depend on the current locale.
            CultureInfo.GetCultures(CultureTypes.AllCultures).OrderBy(c => c.DisplayName).ToList().ForEach(x => localesList.Add(new NameValuePair(x.DisplayName, x.LCID.ToString(CultureInfo.InvariantCulture))));
            connectionProperties.ServerLocales = localesList.ToArray();

            //Default value
            if (connectionProperties.GetStringValue("serverLocale", null) == string.Empty)
            {
                // Only an empty serverLocale is replaced with the current culture's LCID, and a
                // stored value is kept. The reader later parses this number to choose the culture
                // it uses for double and int cells.
                connectionProperties.SetValue("serverLocale", CultureInfo.CurrentCulture.LCID.ToString(CultureInfo.InvariantCulture));
            }

            return connectionProperties;
        }
    }
}
