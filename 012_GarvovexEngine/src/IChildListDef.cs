using System.Collections.Generic;
using Newtonsoft.Json;

namespace Garvovex.Engine
{
	/// <summary>
	/// The members of <see cref="ChildListDef"/>.
	/// </summary>
	[ValueClass, PropertiesFor("Garvovex.Engine.ChildList")]
	public interface IChildListDef : IAbstractStructure
	{
		[JsonProperty("qData")]
		JsonObject Data { get; set; }
	}
}
