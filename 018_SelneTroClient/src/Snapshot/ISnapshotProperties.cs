/*
 * Properties side of a snapshot bookmark, paired with SnapshotLayout, carrying a meta definition
 * plus title, sheet id, snapshot data definition, visualization type, timestamp, source object id
 * and clone flag.
 */
namespace SelneTro.Client.Snapshot
{
	using Garvovex.Engine;
	using Newtonsoft.Json;
    using System;
    
	[Obsolete("Snapshot related classes will be removed from this SDK in future releases. Use GenericBookmark and AbstractStructure to interact with this client functionality.")][PropertiesForAttribute("SelneTro.Client.Snapshot.SnapshotLayout")]
	public interface ISnapshotProperties : IGenericBookmarkProperties, IAbstractStructure {
		/// <summary>
		/// The meta definition sits under "qMetaDef", while the layout exposes meta under "qMeta".
		/// </summary>
		[JsonProperty("qMetaDef")]
		MetaAttributesDef MetaDef {
			get; set;
		}

		[JsonProperty("title")]
		string Title {
			get; set;
		}

		[JsonProperty("sheetId")]
		string SheetId {
			get; set;
		}

		/// <summary>
		/// SnapshotData here is SnapshotDataDef, while the layout side uses SnapshotData under the
		/// same key.
		/// </summary>
		[JsonProperty("snapshotData")]
		SnapshotDataDef SnapshotData {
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

	}
	
}
