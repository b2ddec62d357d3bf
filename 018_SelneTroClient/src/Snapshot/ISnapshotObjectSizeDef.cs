/*
 * Properties-side twin of ISnapshotObjectSize with the same "w" and "h" keys, used by the Def
 * types for object, content and parent sizes.
 */
namespace SelneTro.Client.Snapshot
{
	using Garvovex.Engine;
	using Newtonsoft.Json;
    using System;
    
	[Obsolete("Snapshot related classes will be removed from this SDK in future releases. Use GenericBookmark and AbstractStructure to interact with this client functionality.")][PropertiesForAttribute("SelneTro.Client.Snapshot.SnapshotObjectSize")]
	public interface ISnapshotObjectSizeDef : IAbstractStructure {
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
