/*
 * Typed properties for a variable: GenericVariableProperties plus a list of tag strings, read
 * without any ExtendsId fallback.
 */
using Newtonsoft.Json;
using Garvovex.Engine;
using Garvovex.Engine.Communication;

namespace SelneTro.Client
{
	[PropertiesFor("SelneTro.Client.VariableLayout")]
    public class VariableProperties : GenericVariableProperties, IVariableProperties
	{
		/// <summary>
		/// Holds the value for Tags
		/// </summary>
        [JsonProperty("tags")]
        public System.Collections.Generic.IEnumerable<string> Tags
        {
            get { return Get<System.Collections.Generic.IEnumerable<string>>("tags"); }
            set { Set("tags", value); }
        }

		public VariableProperties()
		{
            // Defaults to an empty sequence, so enumerating Tags on a new instance yields no
            // items.
            Set("tags", System.Linq.Enumerable.Empty<string>());		}
    }
}
