/*
 * Definition side of the snapshot list entry, declaring the same eight JSON keys as
 * ISnapshotObjectView; it is reached through ISnapshotObjectViewListDef.Data.
 */
namespace SelneTro.Client.Snapshot
{
	using Garvovex.Engine;
	using Newtonsoft.Json;
    using System;
    
	[Obsolete("Storytelling related classes will be removed from this SDK in future releases. Use GenericObject and AbstractStructure to interact with this client functionality.")][PropertiesForAttribute("SelneTro.Client.Snapshot.SnapshotObjectView")]
	public interface ISnapshotObjectViewDef : IJsonObject, IAbstractStructure {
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
		/// Every member of this Def is a string, including timestamp, snapshotData and isClone,
		/// which the layout side types as float, SnapshotData and bool.
		/// </summary>
		[JsonProperty("timestamp")]
		string Timestamp {
			get; set;
		}

		[JsonProperty("snapshotData")]
		string SnapshotData {
			get; set;
		}

		[JsonProperty("isClone")]
		string IsClone {
			get; set;
		}

	}
	
}
