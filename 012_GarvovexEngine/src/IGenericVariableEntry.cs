/*
 * Maps one variable entry to JSON: its numeric value, whether a script created it, and its
 * properties.
 */
using Newtonsoft.Json;

namespace Garvovex.Engine
{
	[ValueClass]
	public interface IGenericVariableEntry
	{
		[JsonProperty("qValue")]
		double Value { get; set; }

		[JsonProperty("qIsScriptCreated")]
		bool IsScriptCreated { get; set; }

		[JsonProperty("qProperties")]
		GenericVariableProperties Properties { get; set; }
	}
}
