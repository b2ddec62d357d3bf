/*
 * Describes a snapshot bookmark's layout on top of the generic bookmark layout: title, sheet id,
 * snapshot data, source visualization type and id, timestamp, clone flag and meta; it is paired by
 * string with SnapshotProperties.
 */
namespace SelneTro.Client.Snapshot
{
	using Garvovex.Engine;
	using Newtonsoft.Json;
    using System;
    
	[Obsolete("Snapshot related classes will be removed from this SDK in future releases. Use GenericBookmark and AbstractStructure to interact with this client functionality.")][LayoutForAttribute("SelneTro.Client.Snapshot.SnapshotProperties")]
	public interface ISnapshotLayout : IGenericBookmarkLayout, IAbstractStructure {
		[JsonProperty("title")]
		string Title {
			get; set;
		}

		[JsonProperty("sheetId")]
		string SheetId {
			get; set;
		}

		[JsonProperty("snapshotData")]
		SnapshotData SnapshotData {
			get; set;
		}

		[JsonProperty("visualizationType")]
		string VisualizationType {
			get; set;
		}

		[JsonProperty("timestamp")]
		float Timestamp {
			get; set;
		}

		[JsonProperty("sourceObjectId")]
		string SourceObjectId {
			get; set;
		}

		[JsonProperty("isClone")]
		bool IsClone {
			get; set;
		}

		/// <summary>
		/// Meta is read from "qMeta", while the properties side holds "qMetaDef", so the two shapes
		/// do not share this key.
		/// </summary>
		[JsonProperty("qMeta")]
		MetaAttributes Meta {
			get; set;
		}

	}
	
}
