using System.Collections.Generic;
using Newtonsoft.Json;
using Garvovex.Engine.Internal;

namespace Garvovex.Engine
{
	/// <summary>
	/// The members of <see cref="SearchAttributeArray"/>.
	/// </summary>
	[ValueClass]
	public interface ISearchAttributeArray : IList<SearchAttribute>
	{
	}
}
