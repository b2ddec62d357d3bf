using System.Collections.Generic;
using Newtonsoft.Json;

namespace Garvovex.Engine
{
	/// <summary>
	/// The members of <see cref="MeasureListDef"/>.
	/// </summary>
	[ValueClass, PropertiesFor("Garvovex.Engine.MeasureList")]
	public interface IMeasureListDef : IAbstractStructure
	{
		[JsonProperty("qType")]
		string Type { get; set; }
		/// <summary>
		/// Data is an untyped JsonObject and goes unchecked on this side.
		/// </summary>
		[JsonProperty("qData")]
		JsonObject Data { get; set; }
	}
}
