/*
 * Typed properties for a measure: GenericMeasureProperties plus a qMetaDef definition. Each new
 * instance seeds its own MetaAttributesDef, and the getter reads only this instance, ignoring
 * ExtendsId.
 */
using Newtonsoft.Json;
using Garvovex.Engine;
using Garvovex.Engine.Communication;

namespace SelneTro.Client
{
	[PropertiesFor("SelneTro.Client.MeasureLayout")]
    public class MeasureProperties : GenericMeasureProperties, IMeasureProperties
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

		public MeasureProperties()
		{
            Set("qMetaDef", new MetaAttributesDef());		}
    }
}
