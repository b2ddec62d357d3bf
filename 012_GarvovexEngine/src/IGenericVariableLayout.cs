/*
 * Declares the JSON layout of a variable, which holds both a text value and a numeric value;
 * LayoutFor names its properties type as a string.
 */
using Newtonsoft.Json;

namespace Garvovex.Engine
{
	[ValueClass]
	[JsonObject]
	[LayoutFor("Garvovex.Engine.GenericVariableProperties")]
	public interface IGenericVariableLayout : IAbstractStructure
	{
		[JsonProperty("qInfo")]
		NxInfo Info { get; set; }

		[JsonProperty("qMeta")]
		NxMeta Meta { get; set; }

		[JsonProperty("qText")]
		string Text { get; set; }

		[JsonProperty("qNum")]
		double Num { get; set; }

		[JsonProperty("qIsScriptCreated")]
		bool IsScriptCreated { get; set; }
	}
}
