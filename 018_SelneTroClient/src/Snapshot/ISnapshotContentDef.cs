/*
 * Properties-side twin of ISnapshotContent that uses the same "chartData" and "size" keys but
 * nests the Def types SnapshotChartDataDef and SnapshotObjectSizeDef.
 */
namespace SelneTro.Client.Snapshot
{
	using Garvovex.Engine;
	using Newtonsoft.Json;
    using System;
    
	[Obsolete("Snapshot related classes will be removed from this SDK in future releases. Use GenericBookmark and AbstractStructure to interact with this client functionality.")][PropertiesForAttribute("SelneTro.Client.Snapshot.SnapshotContent")]
	public interface ISnapshotContentDef : IAbstractStructure {
		[JsonProperty("chartData")]
		SnapshotChartDataDef ChartData {
			get; set;
		}

		[JsonProperty("size")]
		SnapshotObjectSizeDef Size {
			get; set;
		}

	}
	
}
