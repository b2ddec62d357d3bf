using System.Collections.Generic;
using Newtonsoft.Json;
using Garvovex.Engine.Internal;

namespace Garvovex.Engine
{
	/// <summary>
	/// The members of <see cref="VariableList"/>.
	/// </summary>
	[ValueClass]
	public interface IVariableList : IAbstractStructure
	{
		[JsonProperty("qItems")]
		IEnumerable<NxVariableListItem> Items { get; set; }
	}
}
