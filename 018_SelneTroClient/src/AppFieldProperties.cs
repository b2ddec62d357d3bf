/*
 * Typed properties for an app field that store a list object definition under "qListObjectDef".
 * The constructor sets no default.
 */
using System;
using Newtonsoft.Json;
using Garvovex.Engine;
using Garvovex.Engine.Communication;

namespace SelneTro.Client
{
	[PropertiesFor("SelneTro.Client.AppFieldLayout")]
    public class AppFieldProperties : GenericObjectProperties, IAppFieldProperties
	{
		/// <summary>
		/// Holds the value for ListObjectDef
		/// </summary>
        [JsonProperty("qListObjectDef")]
        public Garvovex.Engine.ListObjectDef ListObjectDef
        {
            // When ExtendsId is not blank, reads come from the extended object, so a value set
            // here with Set is not read back.
            get { return String.IsNullOrWhiteSpace(ExtendsId) ? Get<Garvovex.Engine.ListObjectDef>("qListObjectDef") : ExtendsObject.Properties.As<AppFieldProperties>().ListObjectDef; }
            set { Set("qListObjectDef", value); }
        }

		public AppFieldProperties()
		{
		}
    }
}
