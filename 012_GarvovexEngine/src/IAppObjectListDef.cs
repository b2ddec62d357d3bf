using System.Collections.Generic;
using Newtonsoft.Json;

namespace Garvovex.Engine
{
	/// <summary>
	/// The members of <see cref="AppObjectListDef"/>.
	/// </summary>
	[ValueClass]
	public interface IAppObjectListDef : IAbstractStructure
	{
		[JsonProperty("qType")]
		string Type { get; set; }

		[JsonProperty("qData")]
		JsonObject Data { get; set; }
	}
}
