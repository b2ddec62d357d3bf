using System.Collections.Generic;
using Newtonsoft.Json;

namespace Garvovex.Engine
{
	/// <summary>
	/// The members of <see cref="DimensionList"/>.
	/// </summary>
	[ValueClass]
	public interface IDimensionList : IAbstractStructure
	{
		[JsonProperty("qItems")]
		IEnumerable<NxContainerEntry> Items { get; set; }
	}
}
