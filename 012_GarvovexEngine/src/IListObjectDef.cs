using System.Collections.Generic;
using Newtonsoft.Json;

namespace Garvovex.Engine
{
	/// <summary>
	/// The members of <see cref="ListObjectDef"/>.
	/// </summary>
	[ValueClass, PropertiesFor("Garvovex.Engine.ListObject")]
	public interface IListObjectDef : IAbstractStructure
	{
		[JsonProperty("qStateName")]
		string StateName { get; set; }
		[JsonProperty("qLibraryId")]
		string LibraryId { get; set; }
		/// <summary>
		/// Def is an inline NxInlineDimensionDef and LibraryId a separate string. Nothing here
		/// prevents both being set.
		/// </summary>
		[JsonProperty("qDef")]
		NxInlineDimensionDef Def { get; set; }
		[JsonProperty("qShowAlternatives")]
		bool ShowAlternatives { get; set; }
		[JsonProperty("qInitialDataFetch")]
		IEnumerable<NxPage> InitialDataFetch { get; set; }
	}
}
