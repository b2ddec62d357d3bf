using System.Collections.Generic;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Garvovex.Engine
{
	/// <summary>
	/// Engine value type; the members are those of <see cref="IGenericBookmarkProperties"/>.
	/// </summary>
	[JsonObject]
	[ValueClass]
	[PropertiesFor("Garvovex.Engine.GenericBookmarkLayout")]
	public class GenericBookmarkProperties : AbstractStructure, IGenericBookmarkProperties
	{
		/// <summary>
		/// Each accessor's key must stay equal to its JsonProperty name when members are added or
		/// renamed; otherwise the stored value and the serialized member part.
		/// </summary>
		[JsonProperty("qInfo")]
		public NxInfo Info { get { return Get<NxInfo>("qInfo"); } set { Set<NxInfo>("qInfo", value); } }

		[JsonProperty("qMetaDef")]
		public NxMetaDef MetaDef { get { return Get<NxMetaDef>("qMetaDef"); } set { Set<NxMetaDef>("qMetaDef", value); } }

		[JsonProperty("qIncludeVariables")]
		public bool IncludeVariables { get { return Get<bool>("qIncludeVariables"); } set { Set<bool>("qIncludeVariables", value); } }

		[JsonProperty("qDistinctValues")]
		public bool DistinctValues { get { return Get<bool>("qDistinctValues"); } set { Set<bool>("qDistinctValues", value); } }
	}
}
