using System.Collections.Generic;
using Newtonsoft.Json;
using Garvovex.Engine.Internal;

namespace Garvovex.Engine
{
	/// <summary>
	/// The members of <see cref="UndoInfo"/>.
	/// </summary>
	[ValueClass]
	public interface IUndoInfo : IAbstractStructure
	{
		[JsonProperty("qUndoCount")]
		int UndoCount { get; set; }

		[JsonProperty("qRedoCount")]
		int RedoCount { get; set; }
	}
}
