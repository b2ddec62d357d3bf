using Newtonsoft.Json;
using System.Collections.Generic;

namespace Garvovex.Engine
{
    /// <summary>
    /// Internal, unlike the public derived field list, so callers outside this library never see
    /// it.
    /// </summary>
    [ValueClass]
	internal interface IGenericDerivedDefinitionEntryList
	{
		///<summary>
		/// List of derived definitions.
		///</summary> 
		[JsonProperty("qEntryList")]
		IEnumerable<GenericDerivedDefinitionEntry> EntryList { get; set; }
	}
}
