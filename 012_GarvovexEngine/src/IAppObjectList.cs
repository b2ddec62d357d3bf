using System.Collections.Generic;
using Newtonsoft.Json;

namespace Garvovex.Engine
{
	/// <summary>
	/// The members of <see cref="AppObjectList"/>.
	/// </summary>
	[ValueClass]
	public interface IAppObjectList : IAbstractStructure
	{
		[JsonProperty("qItems")]
		IEnumerable<NxContainerEntry> Items { get; set; }
	}
}
