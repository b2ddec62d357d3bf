/*
 * Mirrors ISnapshotChartData key for key as the properties-side shape, so one JSON object's keys,
 * such as "legendScrollOffset" or "xAxisMin", fit either type.
 */
namespace SelneTro.Client.Snapshot
{
	using Garvovex.Engine;
	using Newtonsoft.Json;
    using System;
    
	/// <summary>
	/// PropertiesForAttribute names the layout counterpart SnapshotChartData by string, so keep it
	/// in step with that type's full name.
	/// </summary>
	[Obsolete("Snapshot related classes will be removed from this SDK in future releases. Use GenericBookmark and AbstractStructure to interact with this client functionality.")][PropertiesForAttribute("SelneTro.Client.Snapshot.SnapshotChartData")]
	public interface ISnapshotChartDataDef : IAbstractStructure {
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
		/// Unlike the layout side, MapRect here is SnapshotMapRectDef, the properties-side
		/// rectangle.
		/// </summary>
		[JsonProperty("mapRect")]
		SnapshotMapRectDef MapRect {
			get; set;
		}

		[JsonProperty("rotation")]
		float Rotation {
			get; set;
		}

	}
	
}
