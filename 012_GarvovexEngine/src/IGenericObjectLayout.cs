/*
 * Declares the JSON shape of a generic object's layout. Newtonsoft.Json maps each property to a
 * q-prefixed key, so renaming a C# property leaves the JSON unchanged.
 */
using Newtonsoft.Json;

namespace Garvovex.Engine
{
	[ValueClass]
	[JsonObject]
	[LayoutFor("Garvovex.Engine.GenericObjectProperties")]
	public interface IGenericObjectLayout : IAbstractStructure
	{
		[JsonProperty("qInfo")]
		NxInfo Info { get; set; }

		[JsonProperty("qMeta")]
		NxMeta Meta { get; set; }

		[JsonProperty("qExtendsId")]
		string ExtendsId { get; set; }

		[JsonProperty("qHasSoftPatches")]
		bool HasSoftPatches { get; set; }

		[JsonProperty("qError")]
		NxLayoutErrors Error { get; set; }

		[JsonProperty("qSelectionInfo")]
		NxSelectionInfo SelectionInfo { get; set; }

		[JsonProperty("qStateName")]
		string StateName { get; set; }
	}
}
