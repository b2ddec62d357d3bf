using System.Collections.Generic;
using Newtonsoft.Json;

namespace Garvovex.Engine
{
	/// <summary>
	/// The members of <see cref="DynamicStructure"/>.
	/// </summary>
	[ValueClass]
	public interface IDynamicStructure : IAbstractStructure
	{
	}
}
