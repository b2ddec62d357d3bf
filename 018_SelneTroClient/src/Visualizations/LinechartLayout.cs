/*
 * Holds the line chart layout as a set of named values. Each property reads and writes its entry
 * through the base Get and Set, using the same key its JSON attribute names. The constructor seeds
 * all fourteen keys before any caller touches them. A fresh layout therefore carries defaults such
 * as a Line line type, Gap for nulls and separate stacking on, plus its own new component objects.
 * Nested parts like the legend, axes and hypercube are separate objects reached through these
 * properties.
 */
using System;
using Newtonsoft.Json;
using Garvovex.Engine;
using Garvovex.Engine.Extensions;
using SelneTro.Client.Visualizations.Components;




namespace SelneTro.Client.Visualizations
{
	[LayoutFor("SelneTro.Client.Visualizations.LinechartProperties")]
	public class LinechartLayout : VisualizationBaseLayout, ILinechartLayout
	{
		
		




			


		/// <summary>
		/// Gets or sets the refLine
		/// </summary>
		[JsonProperty("refLine")]
		public ReferenceLinesContainer RefLine
		{
			// The key string here must match both the JsonProperty name and the constructor entry;
			// a different spelling would read and write a separate slot that the constructor never
			// seeds.
			get { return Get<ReferenceLinesContainer>("refLine"); }
			set { Set("refLine", value); }
		}


		










			


		/// <summary>
		/// Gets or sets the lineType
		/// </summary>
		[JsonProperty("lineType")]
		public LinechartPropertiesLineType LineType
		{
			get { return Get<LinechartPropertiesLineType>("lineType"); }
			set { Set("lineType", value); }
		}


		









			


		/// <summary>
		/// Gets or sets the stackedArea
		/// </summary>
		[JsonProperty("stackedArea")]
		public Boolean StackedArea
		{
			// StackedArea and SeparateStacking are stored as two independent flags; nothing in
			// this class makes one depend on the other.
			get { return Get<Boolean>("stackedArea"); }
			set { Set("stackedArea", value); }
		}


		









			


		/// <summary>
		/// Gets or sets the separateStacking
		/// </summary>
		[JsonProperty("separateStacking")]
		public Boolean SeparateStacking
		{
			get { return Get<Boolean>("separateStacking"); }
			set { Set("separateStacking", value); }
		}


		









			


		/// <summary>
		/// Gets or sets the preferContinuousAxis
		/// </summary>
		[JsonProperty("preferContinuousAxis")]
		public Boolean PreferContinuousAxis
		{
			get { return Get<Boolean>("preferContinuousAxis"); }
			set { Set("preferContinuousAxis", value); }
		}


		






			


		/// <summary>
		/// Gets or sets the scrollStartPos
		/// </summary>
		[JsonProperty("scrollStartPos")]
		public Single ScrollStartPos
		{
			// Stored as Single, so a value written here keeps float precision; the constructor
			// starts it at zero.
			get { return Get<Single>("scrollStartPos"); }
			set { Set("scrollStartPos", value); }
		}


		









			


		/// <summary>
		/// Gets or sets the nullMode
		/// </summary>
		[JsonProperty("nullMode")]
		public NullMode NullMode
		{
			// NullMode starts at Gap here, so reading it on a fresh layout gives Gap rather than
			// the type's default value.
			get { return Get<NullMode>("nullMode"); }
			set { Set("nullMode", value); }
		}


		









			


		/// <summary>
		/// Gets or sets the dataPoint
		/// </summary>
		[JsonProperty("dataPoint")]
		public LinechartDataPoint DataPoint
		{
			get { return Get<LinechartDataPoint>("dataPoint"); }
			set { Set("dataPoint", value); }
		}


		









			


		[JsonProperty("gridLine")]
		public GridLines GridLine
		{
			get { return Get<GridLines>("gridLine"); }
			set { Set("gridLine", value); }
		}


		








			


		[JsonProperty("color")]
		public ColorMode Color
		{
			get { return Get<ColorMode>("color"); }
			set { Set("color", value); }
		}


		









			


		/// <summary>
		/// Gets or sets the Legend
		/// </summary>
		[JsonProperty("legend")]
		public Legend Legend
		{
			get { return Get<Legend>("legend"); }
			set { Set("legend", value); }
		}


		








			


		[JsonProperty("dimensionAxis")]
		public DimensionAxis DimensionAxis
		{
			get { return Get<DimensionAxis>("dimensionAxis"); }
			set { Set("dimensionAxis", value); }
		}


		








			


		/// <summary>
		/// Gets or sets the measureAxis
		/// </summary>
		[JsonProperty("measureAxis")]
		public LinechartMeasureAxis MeasureAxis
		{
			get { return Get<LinechartMeasureAxis>("measureAxis"); }
			set { Set("measureAxis", value); }
		}


		





		/// <summary>
		/// Standard hypercube.
		/// 
		/// </summary>
		[JsonProperty("qHyperCube")]
		public VisualizationHyperCube HyperCube
		{
			get 
			{
				
				// The setter accepts any VisualizationHyperCube, so a derived cube such as
				// TableHyperCube can be stored here, but this getter hands it back typed as the
				// base class.
				return Get<VisualizationHyperCube>("qHyperCube"); 

				}
			set { 
				
				Set("qHyperCube", value); 

				}
		}



		public LinechartLayout()
		{
			
			// Each layout gets its own new component instances, so changing the legend or axes of
			// one layout does not alter another layout built by this constructor.
			Set<ReferenceLinesContainer>("refLine", new ReferenceLinesContainer());
			Set<LinechartPropertiesLineType>("lineType", LinechartPropertiesLineType.Line);
			Set<Boolean>("stackedArea", false);
			Set<Boolean>("separateStacking", true);
			Set<Boolean>("preferContinuousAxis", true);
			Set<Single>("scrollStartPos", 0F);
			Set<NullMode>("nullMode", NullMode.Gap);
			Set<LinechartDataPoint>("dataPoint", new LinechartDataPoint());
			Set<GridLines>("gridLine", new GridLines());
			Set<ColorMode>("color", new ColorMode());
			Set<Legend>("legend", new Legend());
			Set<DimensionAxis>("dimensionAxis", new DimensionAxis());
			Set<LinechartMeasureAxis>("measureAxis", new LinechartMeasureAxis());
			Set<VisualizationHyperCube>("qHyperCube", new VisualizationHyperCube());
		}

		
	}




}
