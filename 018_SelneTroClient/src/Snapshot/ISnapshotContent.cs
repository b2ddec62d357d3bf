/*
 * Groups a snapshot's chart data and object size under the keys "chartData" and "size", as the
 * layout side paired with SnapshotContentDef.
 */
namespace SelneTro.Client.Snapshot
{
	using Garvovex.Engine;
	using Newtonsoft.Json;
    using System;
    
	/// <summary>
	/// The pairing rests only on the string in the attribute.
	/// </summary>
	[Obsolete("Snapshot related classes will be removed from this SDK in future releases. Use GenericBookmark and AbstractStructure to interact with this client functionality.")][LayoutForAttribute("SelneTro.Client.Snapshot.SnapshotContentDef")]
	public interface ISnapshotContent : IAbstractStructure {
		[JsonProperty("chartData")]
		SnapshotChartData ChartData {
			get; set;
		}

		[JsonProperty("size")]
		SnapshotObjectSize Size {
			get; set;
		}

	}
	
}
