using System.Collections.Generic;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Garvovex.Engine
{
	/// <summary>
	/// Engine value type; the members are those of <see cref="IGenericAppObjectMetaData"/>.
	/// </summary>
	[JsonObject]
	[ValueClass]
	public class GenericAppObjectMetaData : AbstractStructure, IGenericAppObjectMetaData
	{
		[JsonProperty("qType")]
		public string Type { get { return Get<string>("qType"); } set { Set<string>("qType", value); } }

		[JsonProperty("qId")]
		public string Id { get { return Get<string>("qId"); } set { Set<string>("qId", value); } }
	}
}
