using System.Collections.Generic;
using Newtonsoft.Json;

namespace Garvovex.Engine
{
	/// <summary>
	/// The members of <see cref="DimensionListDef"/>.
	/// </summary>
	[ValueClass, PropertiesFor("Garvovex.Engine.DimensionList")]
	public interface IDimensionListDef : IAbstractStructure
	{
		[JsonProperty("qType")]
		string Type { get; set; }
		/// <summary>
		/// Data is an untyped JsonObject; it goes out as qData next to qType, unchecked here.
		/// </summary>
		[JsonProperty("qData")]
		JsonObject Data { get; set; }
	}
}
