/*
 * Holds constraints for a generic variable: its type, a numeric range, and lists of allowed text
 * and numeric values. Each property reads and writes the base structure's storage under the same
 * key as its JSON name, so the key string in the getter, the setter and the attribute must match.
 */
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;

namespace Garvovex.Engine
{
    [JsonObject]
	[ValueClass]
	public class GenericVariableConstraints : AbstractStructure, IGenericVariableConstraints
	{
		[JsonProperty("qType")]
		public GenericVariableType Type
		{
			get => Get<GenericVariableType>("qType");
			set => Set("qType", value);
		}

		[JsonProperty("qMinNum")]
		public double MinNum
		{
			get => Get<double>("qMinNum");
			set => Set("qMinNum", value);
		}

		[JsonProperty("qMaxNum")]
		public double MaxNum
		{
			get => Get<double>("qMaxNum");
			set => Set("qMaxNum", value);
		}

		[JsonProperty("qValuesText")]
		public IEnumerable<string> ValuesText
		{
			get => Get<IEnumerable<string>>("qValuesText");
			set => Set("qValuesText", value);
		}

		[JsonProperty("qValuesNum")]
		public IEnumerable<double> ValuesNum
		{
			get => Get<IEnumerable<double>>("qValuesNum");
			set => Set("qValuesNum", value);
		}

		/// <summary>
		/// Seeds both value lists with empty sequences, so reading them on a fresh instance gives
		/// an empty list.
		/// </summary>
		public GenericVariableConstraints()
		{
			Set("qValuesText", Enumerable.Empty<string>());
			Set("qValuesNum", Enumerable.Empty<double>());
		}
    }
}
