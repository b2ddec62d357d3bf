/*
 * Defines a variable list request. VariableListProperties holds a VariableObjectViewListDef whose
 * type is "variable" and whose data def pairs one output name, tags, with the path "/tags". Only
 * the top-level getter follows ExtendsId; the nested defs read their own stored values.
 */
using System;
using Newtonsoft.Json;
using Garvovex.Engine;
using Garvovex.Engine.Communication;

namespace SelneTro.Client
{
	[PropertiesFor("SelneTro.Client.VariableListLayout")]
    public class VariableListProperties : GenericObjectListProperties, IVariableListProperties
	{
		/// <summary>
		/// Holds the value for VariableListDef
		/// </summary>
        [JsonProperty("qVariableListDef")]
        public VariableObjectViewListDef VariableListDef
        {
            // A non-blank ExtendsId redirects reads to the extended object's VariableListDef,
            // while Set still writes here.
            get { return String.IsNullOrWhiteSpace(ExtendsId) ? Get<VariableObjectViewListDef>("qVariableListDef") : ExtendsObject.Properties.As<VariableListProperties>().VariableListDef; }
            set { Set("qVariableListDef", value); }
        }

		public VariableListProperties()
		{
            Set("qVariableListDef", new VariableObjectViewListDef());		}
    }

	[PropertiesFor("SelneTro.Client.VariableObjectViewList")]
    public class VariableObjectViewListDef : VariableListDef, IVariableObjectViewListDef
	{
		/// <summary>
		/// Holds the value for Data
		/// </summary>
        [JsonProperty("qData")]
        public VariableObjectViewDef Data
        {
            get { return Get<VariableObjectViewDef>("qData"); }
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

		public VariableObjectViewListDef()
		{
            Set("qData", new VariableObjectViewDef());
            // Unlike the bookmark and dimension defs, the data def here requests only tags.
            Set("qType", @"variable");		}
    }

	[PropertiesFor("SelneTro.Client.VariableObjectView")]
    public class VariableObjectViewDef : JsonObject, IVariableObjectViewDef
	{
		/// <summary>
		/// Holds the value for Tags
		/// </summary>
        [JsonProperty("tags")]
        public string Tags
        {
            get { return Get<string>("tags"); }
            set { Set("tags", value); }
        }

		public VariableObjectViewDef()
		{
            // The path "/tags" matches the top-level tags key of VariableProperties, where tags is
            // a list of strings rather than a path.
            Set("tags", @"/tags");		}
    }
}
