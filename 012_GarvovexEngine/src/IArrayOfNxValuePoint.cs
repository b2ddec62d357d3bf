using System.Collections.Generic;
using Newtonsoft.Json;
using Garvovex.Engine.Internal;

namespace Garvovex.Engine
{
	/// <summary>
	/// The members of <see cref="ArrayOfNxValuePoint"/>.
	/// </summary>
	[ValueClass]
	public interface IArrayOfNxValuePoint : IList<NxPivotValuePoint>
	{
	}
}
