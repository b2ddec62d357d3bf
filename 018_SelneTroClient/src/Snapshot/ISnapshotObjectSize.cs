/*
 * A width-and-height pair stored under the short keys "w" and "h", used on the layout side for
 * object, content and parent sizes.
 */
namespace SelneTro.Client.Snapshot
{
	using Garvovex.Engine;
	using Newtonsoft.Json;
    using System;
    
	[Obsolete("Snapshot related classes will be removed from this SDK in future releases. Use GenericBookmark and AbstractStructure to interact with this client functionality.")][LayoutForAttribute("SelneTro.Client.Snapshot.SnapshotObjectSizeDef")]
	public interface ISnapshotObjectSize : IAbstractStructure {
		[JsonProperty("w")]
		float W {
			get; set;
		}

		[JsonProperty("h")]
		float H {
			get; set;
		}

	}
	
}
