/*
 * Holds the layout state of a boxplot visualization as a keyed property bag. Each property reads
 * and writes its value through the inherited Get and Set, under a string key equal to its JSON
 * name, so serialization and in-memory access share one set of names. The constructor fills all
 * seven keys with a fresh component or an enum value. A new layout therefore starts vertical, with
 * its own boxplot definition, axes, gridlines, reference lines and sort settings.
 */
using Newtonsoft.Json;
using SelneTro.Client.Visualizations.BoxplotComponents;
using SelneTro.Client.Visualizations.Components;
using SelneTro.Client.Visualizations.Picasso;
using Garvovex.Engine;

namespace SelneTro.Client.Visualizations
{
	[LayoutFor("SelneTro.Client.Visualizations.BoxplotProperties")]
	public class BoxplotLayout : VisualizationBaseLayout, IBoxplotLayout
	{
		/// <summary>
		/// Boxplot definition
		/// </summary>
		[JsonProperty("boxplotDef")]
		public BoxplotComponents.Boxplot BoxplotDef
		{
			get { return Get<BoxplotComponents.Boxplot>("boxplotDef"); } 
			set { Set("boxplotDef", value); }
		}

		/// <summary>
		/// Dimension axis
		/// </summary>
		[JsonProperty("dimensionAxis")]
		public SelneTro.Client.Visualizations.Picasso.DimensionAxis DimensionAxis
		{
			// The Picasso type is spelled out in full so that this exact DimensionAxis is the one
			// bound here.
			get { return Get<SelneTro.Client.Visualizations.Picasso.DimensionAxis>("dimensionAxis"); } 
			set { Set("dimensionAxis", value); }
		}

		/// <summary>
		/// Measure axis
		/// </summary>
		[JsonProperty("measureAxis")]
		public SelneTro.Client.Visualizations.Picasso.MeasureAxis MeasureAxis
		{
			get { return Get<SelneTro.Client.Visualizations.Picasso.MeasureAxis>("measureAxis"); } 
			set { Set("measureAxis", value); }
		}

		/// <summary>
		/// Like the other properties, Gridlines has no backing field; its value lives only in the
		/// keyed store.
		/// </summary>
		[JsonProperty("gridlines")]
		public SelneTro.Client.Visualizations.Picasso.GridLines Gridlines
		{
			get { return Get<SelneTro.Client.Visualizations.Picasso.GridLines>("gridlines"); } 
			set { Set("gridlines", value); }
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
		/// Reference lines
		/// </summary>
		[JsonProperty("refLine")]
		public ReferenceLinesContainer RefLine
		{
			get { return Get<ReferenceLinesContainer>("refLine"); } 
			set { Set("refLine", value); }
		}

		[JsonProperty("sorting")]
		public SortSettings Sorting
		{
			get { return Get<SortSettings>("sorting"); } 
			set { Set("sorting", value); }
		}

		/// <summary>
		/// Each instance gets its own component objects, so changing the axes or sort settings of
		/// one layout does not touch another. The key strings here must stay identical to those in
		/// the accessors, or a default lands under a key no property reads.
		/// </summary>
		public BoxplotLayout()
		{
			Set("boxplotDef", new BoxplotComponents.Boxplot());
			Set("dimensionAxis", new SelneTro.Client.Visualizations.Picasso.DimensionAxis());
			Set("measureAxis", new SelneTro.Client.Visualizations.Picasso.MeasureAxis());
			Set("gridlines", new SelneTro.Client.Visualizations.Picasso.GridLines());
			Set("orientation", Orientation.Vertical);
			Set("refLine", new ReferenceLinesContainer());
			Set("sorting", new SortSettings());
		}
	}
}
