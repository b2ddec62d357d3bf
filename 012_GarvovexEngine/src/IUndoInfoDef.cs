using System.Collections.Generic;
using Newtonsoft.Json;
using Garvovex.Engine.Internal;

namespace Garvovex.Engine
{
	/// <summary>
	/// The members of <see cref="UndoInfoDef"/>.
	/// </summary>
	[ValueClass]
	public interface IUndoInfoDef : IAbstractStructure
	{
	}
}
