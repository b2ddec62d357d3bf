using System.Collections.Generic;
using Newtonsoft.Json;
using Garvovex.Engine.Internal;

namespace Garvovex.Engine
{
	/// <summary>
	/// The members of <see cref="Then"/>.
	/// </summary>
	[ValueClass]
	public interface IThen : IAbstractStructure
	{
	}
}
