/*
 * Groups variable entries under an identifier, mapped to the qId and qEntryList JSON keys.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace Garvovex.Engine
{
	[ValueClass]
	public interface IGenericVariableEntryList
	{
		[JsonProperty("qId")]
		string Id { get; set; }

		[JsonProperty("qEntryList")]
		IEnumerable<GenericVariableEntry> EntryList { get; set; }
	}
}
