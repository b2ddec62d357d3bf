using Newtonsoft.Json;
using System.Collections.Generic;

namespace Garvovex.Engine
{
    /// <summary>
    /// Wraps the derived field entries under the "qEntryList" key.
    /// </summary>
    [ValueClass]
	public interface IGenericDerivedFieldEntryList
	{
		///<summary>
		/// List of derived fields.
		///</summary> 
		[JsonProperty("qEntryList")]
		IEnumerable<GenericDerivedFieldEntry> EntryList { get; set; }
	}
}
