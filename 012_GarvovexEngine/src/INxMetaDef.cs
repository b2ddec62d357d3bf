using System.Collections.Generic;
using Newtonsoft.Json;

namespace Garvovex.Engine
{
	/// <summary>
	/// The members of <see cref="NxMetaDef"/>.
	/// </summary>
	[ValueClass]
	public interface INxMetaDef : IAbstractStructure
	{
	}
}
