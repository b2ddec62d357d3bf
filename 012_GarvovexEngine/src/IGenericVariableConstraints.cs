/*
 * Declares the JSON shape of a variable's constraints: a type, a numeric minimum and maximum, and
 * lists of allowed text and numeric values.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace Garvovex.Engine
{
	[ValueClass]
	[JsonObject]
	public interface IGenericVariableConstraints : IAbstractStructure
	{
		[JsonProperty("qType")]
		GenericVariableType Type { get; set; }

		[JsonProperty("qMinNum")]
		double MinNum { get; set; }

		[JsonProperty("qMaxNum")]
		double MaxNum { get; set; }

		[JsonProperty("qValuesText")]
		IEnumerable<string> ValuesText { get; set; }

		[JsonProperty("qValuesNum")]
		IEnumerable<double> ValuesNum { get; set; }
	}
}
