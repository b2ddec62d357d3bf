using System.Collections.Generic;
using Newtonsoft.Json;

namespace Garvovex.Engine
{
	/// <summary>
	/// Defines a list object: the values of one field, their states and the data the layout brings with it.
	/// </summary>
	[JsonObject]
	[ValueClass, PropertiesFor("Garvovex.Engine.ListObject")]
	public class ListObjectDef : AbstractStructure, IListObjectDef
	{
		[JsonProperty("qStateName")]
		public string StateName { get => Get<string>("qStateName"); set => Set("qStateName", value); }

		[JsonProperty("qLibraryId")]
		public string LibraryId { get => Get<string>("qLibraryId"); set => Set("qLibraryId", value); }

		[JsonProperty("qDef")]
		public NxInlineDimensionDef Def { get => Get<NxInlineDimensionDef>("qDef"); set => Set("qDef", value); }

		[JsonProperty("qShowAlternatives")]
		public bool ShowAlternatives { get => Get<bool>("qShowAlternatives"); set => Set("qShowAlternatives", value); }

		[JsonProperty("qInitialDataFetch")]
		public IEnumerable<NxPage> InitialDataFetch { get => Get<IEnumerable<NxPage>>("qInitialDataFetch"); set => Set("qInitialDataFetch", value); }
	}
}
