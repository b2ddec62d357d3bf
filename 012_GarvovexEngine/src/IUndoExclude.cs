using System.Collections.Generic;
using Newtonsoft.Json;

namespace Garvovex.Engine
{
	/// <summary>
	/// The members of <see cref="UndoExclude"/>.
	/// </summary>
	[ValueClass]
	public interface IUndoExclude : IAbstractStructure
	{
	}
}
