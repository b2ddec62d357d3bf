/*
 * Holds a map rectangle as x, y, width and height floats, as the layout side paired with
 * SnapshotMapRectDef.
 */
namespace SelneTro.Client.Snapshot
{
	using Garvovex.Engine;
	using Newtonsoft.Json;
    using System;
    
	[Obsolete("Snapshot related classes will be removed from this SDK in future releases. Use GenericBookmark and AbstractStructure to interact with this client functionality.")][LayoutForAttribute("SelneTro.Client.Snapshot.SnapshotMapRectDef")]
	public interface ISnapshotMapRect : IAbstractStructure {
		/// <summary>
		/// Keys are matched by name, not by position, when the JSON is read.
		/// </summary>
		[JsonProperty("x")]
		float X {
			get; set;
		}

		[JsonProperty("width")]
		float Width {
			get; set;
		}

		[JsonProperty("y")]
		float Y {
			get; set;
		}

		[JsonProperty("height")]
		float Height {
			get; set;
		}

	}
	
}
