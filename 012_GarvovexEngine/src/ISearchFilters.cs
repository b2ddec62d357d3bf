using System.Collections.Generic;
using Newtonsoft.Json;

namespace Garvovex.Engine
{
	/// <summary>
	/// The members of <see cref="SearchFilters"/>.
	/// </summary>
	[ValueClass]
	public interface ISearchFilters : IList<SearchFilterHit>
	{
	}
}
