/*
 * Properties-side twin of ISnapshotMapRect with the same x, y, width and height keys, nested from
 * SnapshotChartDataDef.MapRect.
 */
namespace SelneTro.Client.Snapshot
{
	using Garvovex.Engine;
	using Newtonsoft.Json;
    using System;
    
	/// <summary>
	/// The layout counterpart is named in a string, so it is not checked at compile time.
	/// </summary>
	[Obsolete("Snapshot related classes will be removed from this SDK in future releases. Use GenericBookmark and AbstractStructure to interact with this client functionality.")][PropertiesForAttribute("SelneTro.Client.Snapshot.SnapshotMapRect")]
	public interface ISnapshotMapRectDef : IAbstractStructure {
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
