using System.Collections.Generic;
using Newtonsoft.Json;

namespace Garvovex.Engine
{
	/// <summary>
	/// The members of <see cref="NxDimension"/>.
	/// </summary>
	[ValueClass]
	public interface INxDimension : IAbstractStructure
	{
		[JsonProperty("qLibraryId")]
		string LibraryId { get; set; }
		[JsonProperty("qDef")]
		NxInlineDimensionDef Def { get; set; }
	}
}
