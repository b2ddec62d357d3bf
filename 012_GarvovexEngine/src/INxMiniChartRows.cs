using System.Collections.Generic;
using Newtonsoft.Json;
using Garvovex.Engine.Internal;

namespace Garvovex.Engine
{
	/// <summary>
	/// The members of <see cref="NxMiniChartRows"/>.
	/// </summary>
	[ValueClass]
	public interface INxMiniChartRows : IList<NxMiniChartCell>
	{
	}
}
