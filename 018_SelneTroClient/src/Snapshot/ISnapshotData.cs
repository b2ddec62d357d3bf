/*
 * Holds a snapshotted object's object and content blocks, parent size, zoom flag, element ratio,
 * scroll position and vertical scroll width, as the layout side paired with SnapshotDataDef.
 */
namespace SelneTro.Client.Snapshot
{
	using Garvovex.Engine;
	using Newtonsoft.Json;
    using System;
    
	[Obsolete("Snapshot related classes will be removed from this SDK in future releases. Use GenericBookmark and AbstractStructure to interact with this client functionality.")][LayoutForAttribute("SelneTro.Client.Snapshot.SnapshotDataDef")]
	public interface ISnapshotData : IAbstractStructure {
		[JsonProperty("object")]
		SnapshotObject Object {
			get; set;
		}

		[JsonProperty("content")]
		SnapshotContent Content {
			get; set;
		}

		/// <summary>
		/// Parent reuses the SnapshotObjectSize shape, with its w and h keys, rather than a type of
		/// its own.
		/// </summary>
		[JsonProperty("parent")]
		SnapshotObjectSize Parent {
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
