using System.Collections.Generic;
using Newtonsoft.Json;

namespace Garvovex.Engine
{
	/// <summary>
	/// The members of <see cref="CyclicGroupPosition"/>.
	/// </summary>
	[ValueClass]
	public interface ICyclicGroupPosition
	{
		[JsonProperty("qInfo")]
		NxInfo Info { get; set; }

		[JsonProperty("qActiveField")]
		int ActiveField { get; set; }
	}
}
