using System.Collections.Generic;
using Newtonsoft.Json;

namespace Garvovex.Engine
{
	/// <summary>
	/// The members of <see cref="MeasureList"/>.
	/// </summary>
	[ValueClass]
	public interface IMeasureList : IAbstractStructure
	{
		[JsonProperty("qItems")]
		System.Collections.Generic.IEnumerable<NxContainerEntry> Items { get; set; }
	}
}
