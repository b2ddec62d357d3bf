/*
 * Associates a state name with a list of FieldValue entries held for that state.
 */
using System.Collections.Generic;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Garvovex.Engine;
using Garvovex.Engine.Internal;

namespace Garvovex.Engine
{
	[ValueClass]
	public interface IStateFieldValues
	{
		[JsonProperty("qStateName")]
		string StateName { get; set; }

		[JsonProperty("qFieldValues")]
		IEnumerable<FieldValue> FieldValues { get; set; }
	}
}
