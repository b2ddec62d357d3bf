/*
 * Keeps the layout state of a combo chart in the same keyed store, with each property reading and
 * writing under its JSON name. Besides the visual settings, it carries the chart's hypercube under
 * qHyperCube and a sequence of measure axes. The constructor seeds all eleven keys. A new layout
 * starts with gap null handling, vertical orientation, scroll position zero and a preference for a
 * continuous axis.
 */
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using SelneTro.Client.Visualizations.Components;
using Garvovex.Engine;

namespace SelneTro.Client.Visualizations
{
	[LayoutFor("SelneTro.Client.Visualizations.CombochartProperties")]
	public class CombochartLayout : VisualizationBaseLayout, ICombochartLayout
	{
		[JsonProperty("barGrouping")]
		public BarGrouping BarGrouping
		{
			get { return Get<BarGrouping>("barGrouping"); } 
			set { Set("barGrouping", value); }
		}

		/// <summary>
		/// Null display mode
		/// </summary>
		[JsonProperty("nullMode")]
		public NullMode NullMode
		{
			get { return Get<NullMode>("nullMode"); } 
			set { Set("nullMode", value); }
		}

		/// <summary>
		/// Orientation
		/// </summary>
		[JsonProperty("orientation")]
		public Orientation Orientation
		{
			get { return Get<Orientation>("orientation"); } 
			set { Set("orientation", value); }
		}

		/// <summary>
		/// Position of scroll (recorded when scrolling)
		/// </summary>
		[JsonProperty("scrollStartPos")]
		public float ScrollStartPos
		{
			get { return Get<float>("scrollStartPos"); } 
			set { Set("scrollStartPos", value); }
		}

		/// <summary>
		/// Data point settings
		/// </summary>
		[JsonProperty("dataPoint")]
		public CombochartDataPoint DataPoint
		{
			get { return Get<CombochartDataPoint>("dataPoint"); } 
			set { Set("dataPoint", value); }
		}

		[JsonProperty("color")]
		public ColorMode Color
		{
			get { return Get<ColorMode>("color"); } 
			set { Set("color", value); }
		}

		/// <summary>
		/// Legend
		/// </summary>
		[JsonProperty("legend")]
		public Legend Legend
		{
			get { return Get<Legend>("legend"); } 
			set { Set("legend", value); }
		}

		/// <summary>
		/// Dimension axis
		/// </summary>
		[JsonProperty("dimensionAxis")]
		public DimensionAxis DimensionAxis
		{
			get { return Get<DimensionAxis>("dimensionAxis"); } 
			set { Set("dimensionAxis", value); }
		}

		/// <summary>
		/// Measure axes
		/// </summary>
		[JsonProperty("measureAxes")]
		public IEnumerable<MeasureAxis> MeasureAxes
		{
			// Typed as IEnumerable, so the property offers no add or remove; changing the axes
			// means assigning a whole new sequence through the setter.
			get { return Get<IEnumerable<MeasureAxis>>("measureAxes"); } 
			set { Set("measureAxes", value); }
		}

		/// <summary>
		/// Prefer continuous axis
		/// </summary>
		[JsonProperty("preferContinuousAxis")]
		public bool PreferContinuousAxis
		{
			get { return Get<bool>("preferContinuousAxis"); } 
			set { Set("preferContinuousAxis", value); }
		}

		/// <summary>
		/// Hypercube settings
		/// </summary>
		[JsonProperty("qHyperCube")]
		public CombochartHyperCube HyperCube
		{
			get { return Get<CombochartHyperCube>("qHyperCube"); } 
			set { Set("qHyperCube", value); }
		}

		/// <summary>
		/// Component defaults such as bar grouping, data point, color, legend, dimension axis and
		/// hypercube are new objects per layout, so no two layouts share them.
		/// </summary>
		public CombochartLayout()
		{
			Set("barGrouping", new BarGrouping());
			Set("nullMode", NullMode.Gap);
			Set("orientation", Orientation.Vertical);
			// The f suffix stores a float, matching the type the getter requests with Get<float>.
			Set("scrollStartPos", 0f);
			Set("dataPoint", new CombochartDataPoint());
			Set("color", new ColorMode());
			Set("legend", new Legend());
			Set("dimensionAxis", new DimensionAxis());
			// Enumerable.Empty supplies an empty sequence rather than null, so a new chart starts
			// with no measure axes yet still has something to enumerate.
			Set("measureAxes", Enumerable.Empty<MeasureAxis>());
			Set("preferContinuousAxis", true);
			Set("qHyperCube", new CombochartHyperCube());
		}
	}
}
