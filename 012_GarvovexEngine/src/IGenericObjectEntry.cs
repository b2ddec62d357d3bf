/*
 * Describes one JSON entry of a generic object: its properties, its child entries and a bookmark
 * reference, each tied to a q-prefixed key.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace Garvovex.Engine
{
	[ValueClass]
	public interface IGenericObjectEntry
	{
		[JsonProperty("qProperty")]
		GenericObjectProperties Property { get; set; }

		[JsonProperty("qChildren")]
		IEnumerable<GenericObjectEntry> Children { get; set; }

		[JsonProperty("qEmbeddedSnapshotRef")]
		GenericBookmarkEntry EmbeddedSnapshotRef { get; set; }
	}
}
