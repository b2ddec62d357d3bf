/*
 * Typed properties for a master object, built on VisualizationBaseProperties. They add a meta
 * attributes definition and a float masterVersion. Both getters defer to the extended object when
 * ExtendsId is not blank.
 */
using System;
using Newtonsoft.Json;
using Garvovex.Engine;
using Garvovex.Engine.Communication;
using SelneTro.Client.Visualizations;

namespace SelneTro.Client
{
	[PropertiesFor("SelneTro.Client.MasterObjectLayout")]
    public class MasterObjectProperties : VisualizationBaseProperties, IMasterObjectProperties
	{
		/// <summary>
		/// Holds the value for MetaDef
		/// </summary>
        [JsonProperty("qMetaDef")]
        public MetaAttributesDef MetaDef
        {
            get { return String.IsNullOrWhiteSpace(ExtendsId) ? Get<MetaAttributesDef>("qMetaDef") : ExtendsObject.Properties.As<MasterObjectProperties>().MetaDef; }
            set { Set("qMetaDef", value); }
        }

		/// <summary>
		/// Holds the value for MasterVersion
		/// </summary>
        [JsonProperty("masterVersion")]
        public float MasterVersion
        {
            // As a float, the value is widened when compared with a double, which affects equality
            // checks against the default.
            get { return String.IsNullOrWhiteSpace(ExtendsId) ? Get<float>("masterVersion") : ExtendsObject.Properties.As<MasterObjectProperties>().MasterVersion; }
            set { Set("masterVersion", value); }
        }

		public MasterObjectProperties()
		{
            Set("qMetaDef", new MetaAttributesDef());
            // 0.95f is stored as the nearest float, which widens to 0.949999988079071 as a double,
            // so comparing it with the double literal 0.95 gives false.
            Set("masterVersion", 0.95f);		}
    }
}
