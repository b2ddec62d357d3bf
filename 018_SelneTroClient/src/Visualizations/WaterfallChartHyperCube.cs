using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using Garvovex.Engine;
using Garvovex.Engine.Extensions;




namespace SelneTro.Client.Visualizations
{
	/// <summary>
	/// Cube shape for a waterfall chart; it overrides only the measure list to carry waterfall
	/// measure items.
	/// </summary>
	[LayoutFor("SelneTro.Client.Visualizations.WaterfallChartHyperCubeDef")]
	public class WaterfallChartHyperCube : VisualizationHyperCube, IWaterfallChartHyperCube
	{
		
		
		




















			


		/// <summary>
		/// This array is used to describe each measure, in the same order. For instance the first item describes the first measure, the second item describes the second measure etc. An item describes the properties of a measure and the properties are explained in the description of qMeasureInfo. The visualization engine currently does not support function type properties, properties specific to extension or currently any type of property that requires input data context from inside the engine.
		/// 
		/// </summary>
		[JsonProperty("qMeasureInfo")]
		public virtual IEnumerable<WaterfallChartHyperCubeMeasureq> MeasureInfo
		{
			get { return Get<IEnumerable<WaterfallChartHyperCubeMeasureq>>("qMeasureInfo"); }
			set { Set("qMeasureInfo", value); }
		}



		/// <summary>
		/// The measure list starts empty; items are matched to measures by position, so order
		/// matters.
		/// </summary>
		public WaterfallChartHyperCube()
		{
			
			Set<IEnumerable<WaterfallChartHyperCubeMeasureq>>("qMeasureInfo", Enumerable.Empty<WaterfallChartHyperCubeMeasureq>());
		}

		
	}




}
