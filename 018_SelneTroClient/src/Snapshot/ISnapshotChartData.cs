/*
 * Holds a snapshot chart's scroll offsets, spacing, axis limits, mini-chart flag, rotation and map
 * rectangle as JSON-mapped properties, on the layout side of a pair whose properties side is
 * SnapshotChartDataDef.
 */
namespace SelneTro.Client.Snapshot
{
	using Garvovex.Engine;
	using Newtonsoft.Json;
    using System;
    
	/// <summary>
	/// The type name in LayoutForAttribute is a plain string, so renaming SnapshotChartDataDef does
	/// not update it.
	/// </summary>
	[Obsolete("Snapshot related classes will be removed from this SDK in future releases. Use GenericBookmark and AbstractStructure to interact with this client functionality.")][LayoutForAttribute("SelneTro.Client.Snapshot.SnapshotChartDataDef")]
	public interface ISnapshotChartData : IAbstractStructure {
		[JsonProperty("legendScrollOffset")]
		float LegendScrollOffset {
			get; set;
		}

		[JsonProperty("scrollOffset")]
		float ScrollOffset {
			get; set;
		}

		[JsonProperty("discreteSpacing")]
		float DiscreteSpacing {
			get; set;
		}

		[JsonProperty("axisInnerOffset")]
		float AxisInnerOffset {
			get; set;
		}

		[JsonProperty("hasMiniChart")]
		bool HasMiniChart {
			get; set;
		}

		[JsonProperty("xAxisMin")]
		float XAxisMin {
			get; set;
		}

		[JsonProperty("xAxisMax")]
		float XAxisMax {
			get; set;
		}

		[JsonProperty("yAxisMin")]
		float YAxisMin {
			get; set;
		}

		[JsonProperty("yAxisMax")]
		float YAxisMax {
			get; set;
		}

		/// <summary>
		/// MapRect nests the layout-side SnapshotMapRect, so this part of the tree stays on the
		/// layout side too.
		/// </summary>
		[JsonProperty("mapRect")]
		SnapshotMapRect MapRect {
			get; set;
		}

		[JsonProperty("rotation")]
		float Rotation {
			get; set;
		}

	}
	
}
