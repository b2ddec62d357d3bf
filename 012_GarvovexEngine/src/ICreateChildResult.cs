using System.Collections.Generic;
using Newtonsoft.Json;

namespace Garvovex.Engine
{
	/// <summary>
	/// The members of <see cref="CreateChildResult"/>.
	/// </summary>
	[ValueClass]
	public interface ICreateChildResult<T> : IAbstractStructure where T : GenericObject
	{
		[JsonProperty("qInfo")]
		NxInfo Info { get; set; }

		[JsonProperty("qReturn")]
		T Return { get; set; }
	}
}
