using System.Collections.Generic;
using Newtonsoft.Json;

namespace Garvovex.Engine
{
	/// <summary>
	/// The members of <see cref="ChildList"/>.
	/// </summary>
	[ValueClass]
	public interface IChildList : IAbstractStructure
	{
		[JsonProperty("qItems")]
		IEnumerable<NxContainerEntry> Items { get; set; }
	}
}
