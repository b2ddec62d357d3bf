/*
 * Typed properties for a dimension: GenericDimensionProperties plus a qMetaDef meta attributes
 * definition, read without any ExtendsId fallback.
 */
using Newtonsoft.Json;
using Garvovex.Engine;
using Garvovex.Engine.Communication;

namespace SelneTro.Client
{
	[PropertiesFor("SelneTro.Client.DimensionLayout")]
    public class DimensionProperties : GenericDimensionProperties, IDimensionProperties
	{
		/// <summary>
		/// Holds the value for MetaDef
		/// </summary>
        [JsonProperty("qMetaDef")]
        public MetaAttributesDef MetaDef
        {
            get { return Get<MetaAttributesDef>("qMetaDef"); }
            set { Set("qMetaDef", value); }
        }

		public DimensionProperties()
		{
            // Each new instance gets its own MetaAttributesDef.
            Set("qMetaDef", new MetaAttributesDef());		}
    }
}
