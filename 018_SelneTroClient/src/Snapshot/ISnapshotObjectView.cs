/*
 * Describes one snapshot entry as held in a snapshot list container: library title, description,
 * title, source object id, visualization type, timestamp, snapshot data and clone flag, as a JSON
 * object paired with SnapshotObjectViewDef.
 */
namespace SelneTro.Client.Snapshot
{
	using Garvovex.Engine;
	using Newtonsoft.Json;
    using System;
    
	[Obsolete("Storytelling related classes will be removed from this SDK in future releases. Use GenericObject and AbstractStructure to interact with this client functionality.")][LayoutForAttribute("SelneTro.Client.Snapshot.SnapshotObjectViewDef")]
	public interface ISnapshotObjectView : IJsonObject, IAbstractStructure {
		[JsonProperty("libraryTitle")]
		string LibraryTitle {
			get; set;
		}

		[JsonProperty("description")]
		string Description {
			get; set;
		}

		[JsonProperty("title")]
		string Title {
			get; set;
		}

		[JsonProperty("sourceObjectId")]
		string SourceObjectId {
			get; set;
		}

		[JsonProperty("visualizationType")]
		string VisualizationType {
			get; set;
		}

		/// <summary>
		/// Timestamp is a float and IsClone a bool here, matching the types ISnapshotLayout uses
		/// for the same keys.
		/// </summary>
		[JsonProperty("timestamp")]
		float Timestamp {
			get; set;
		}

		[JsonProperty("snapshotData")]
		SnapshotData SnapshotData {
			get; set;
		}

		[JsonProperty("isClone")]
		bool IsClone {
			get; set;
		}

	}
	
}
