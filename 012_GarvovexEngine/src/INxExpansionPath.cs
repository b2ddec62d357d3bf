using System.Collections.Generic;
using Newtonsoft.Json;

namespace Garvovex.Engine
{
	/// <summary>
	/// The members of <see cref="NxExpansionPath"/>.
	/// </summary>
	[ValueClass]
	public interface INxExpansionPath
	{
		[JsonProperty("qLeft")]
		bool Left { get; set; }

		[JsonProperty("qPositions")]
		IEnumerable<NxCellMark> Positions { get; set; }
	}
}
