using System.Collections.Generic;
using Newtonsoft.Json;

namespace Garvovex.Engine
{
	/// <summary>
	/// A dimension of a hypercube: a library dimension or an inline definition.
	/// </summary>
	[JsonObject]
	[ValueClass]
	public class NxDimension : AbstractStructure, INxDimension
	{
		[JsonProperty("qLibraryId")]
		public string LibraryId { get => Get<string>("qLibraryId"); set => Set("qLibraryId", value); }

		[JsonProperty("qDef")]
		public NxInlineDimensionDef Def { get => Get<NxInlineDimensionDef>("qDef"); set => Set("qDef", value); }
	}
}
