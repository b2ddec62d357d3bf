/*
 * Defines a dimension list request in three nested layers. DimensionListProperties holds a
 * DimensionObjectViewListDef whose type is fixed to "dimension". That def in turn holds a
 * DimensionObjectViewDef of slash paths. Only the top-level getter follows ExtendsId to the
 * extended object; the nested types read their own values.
 */
using System;
using Newtonsoft.Json;
using Garvovex.Engine;
using Garvovex.Engine.Communication;

namespace SelneTro.Client
{
	[PropertiesFor("SelneTro.Client.DimensionListLayout")]
    public class DimensionListProperties : GenericObjectListProperties, IDimensionListProperties
	{
		/// <summary>
		/// Holds the value for DimensionListDef
		/// </summary>
        [JsonProperty("qDimensionListDef")]
        public DimensionObjectViewListDef DimensionListDef
        {
            // Example: with ExtendsId blank, a Set followed by a get returns the same def. With
            // ExtendsId set, the get returns the extended object's def instead.
            get { return String.IsNullOrWhiteSpace(ExtendsId) ? Get<DimensionObjectViewListDef>("qDimensionListDef") : ExtendsObject.Properties.As<DimensionListProperties>().DimensionListDef; }
            set { Set("qDimensionListDef", value); }
        }

		public DimensionListProperties()
		{
            // Each instance gets its own nested def, so changing one list's paths does not change
            // another's.
            Set("qDimensionListDef", new DimensionObjectViewListDef());		}
    }

	[PropertiesFor("SelneTro.Client.DimensionObjectViewList")]
    public class DimensionObjectViewListDef : DimensionListDef, IDimensionObjectViewListDef
	{
		/// <summary>
		/// Holds the value for Data
		/// </summary>
        [JsonProperty("qData")]
        public DimensionObjectViewDef Data
        {
            // Read and written directly, with no ExtendsId check.
            get { return Get<DimensionObjectViewDef>("qData"); }
            set { Set("qData", value); }
        }

		/// <summary>
		/// Holds the value for Type
		/// </summary>
        [JsonProperty("qType")]
        public string Type
        {
            get { return Get<string>("qType"); }
            set { Set("qType", value); }
        }

		public DimensionObjectViewListDef()
		{
            Set("qData", new DimensionObjectViewDef());
            // The type is the literal "dimension"; the other list defs differ only in this string
            // and in their data def.
            Set("qType", @"dimension");		}
    }

	[PropertiesFor("SelneTro.Client.DimensionObjectView")]
    public class DimensionObjectViewDef : JsonObject, IDimensionObjectViewDef
	{
		/// <summary>
		/// Holds the value for Title
		/// </summary>
        [JsonProperty("title")]
        public string Title
        {
            get { return Get<string>("title"); }
            set { Set("title", value); }
        }

		/// <summary>
		/// Holds the value for Description
		/// </summary>
        [JsonProperty("description")]
        public string Description
        {
            get { return Get<string>("description"); }
            set { Set("description", value); }
        }

		/// <summary>
		/// Holds the value for Tags
		/// </summary>
        [JsonProperty("tags")]
        public string Tags
        {
            get { return Get<string>("tags"); }
            set { Set("tags", value); }
        }

		/// <summary>
		/// Holds the value for Grouping
		/// </summary>
        [JsonProperty("grouping")]
        public string Grouping
        {
            get { return Get<string>("grouping"); }
            set { Set("grouping", value); }
        }

		public DimensionObjectViewDef()
		{
            // Title, description and tags point under "/qMetaDef", matching the qMetaDef key that
            // DimensionProperties adds. Grouping points under "/qDim".
            Set("title", @"/qMetaDef/title");
            Set("description", @"/qMetaDef/description");
            Set("tags", @"/qMetaDef/tags");
            Set("grouping", @"/qDim/qGrouping");		}
    }
}
