/*
 * Properties-side twin of ISnapshotData with identical JSON keys, where each nested block (object,
 * content, parent) is the matching Def type instead of the layout type.
 */
namespace SelneTro.Client.Snapshot
{
	using Garvovex.Engine;
	using Newtonsoft.Json;
    using System;
    
	[Obsolete("Snapshot related classes will be removed from this SDK in future releases. Use GenericBookmark and AbstractStructure to interact with this client functionality.")][PropertiesForAttribute("SelneTro.Client.Snapshot.SnapshotData")]
	public interface ISnapshotDataDef : IAbstractStructure {
		[JsonProperty("object")]
		SnapshotObjectDef Object {
			get; set;
		}

		[JsonProperty("content")]
		SnapshotContentDef Content {
			get; set;
		}

		/// <summary>
		/// Parent reuses SnapshotObjectSizeDef, the same w/h shape as the object's own size.
		/// </summary>
		[JsonProperty("parent")]
		SnapshotObjectSizeDef Parent {
			get; set;
		}

		[JsonProperty("isZoomed")]
		bool IsZoomed {
			get; set;
		}

		[JsonProperty("elementRatio")]
		float ElementRatio {
			get; set;
		}

		[JsonProperty("scrollTopPercent")]
		float ScrollTopPercent {
			get; set;
		}

		[JsonProperty("verticalScrollWidth")]
		float VerticalScrollWidth {
			get; set;
		}

	}
	
}
