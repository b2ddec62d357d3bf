/*
 * Describes one measure entry in the qMeasureInfo list of WaterfallChartHyperCube. It adds
 * subtotal and value type settings to the HyperCubeMeasureq base, both read and written by key.
 */
using System;
using Newtonsoft.Json;
using Garvovex.Engine;
using Garvovex.Engine.Extensions;




namespace SelneTro.Client.Visualizations
{
	[LayoutFor("SelneTro.Client.Visualizations.WaterfallChartHyperCubeMeasureqDef")]
	public class WaterfallChartHyperCubeMeasureq : HyperCubeMeasureq, IWaterfallChartHyperCubeMeasureq
	{
		
		
		




			


		/// <summary>
		/// Gets or sets the subtotal
		/// </summary>
		[JsonProperty("subtotal")]
		public SubtotalMeasure Subtotal
		{
			get { return Get<SubtotalMeasure>("subtotal"); }
			set { Set("subtotal", value); }
		}


		








			


		/// <summary>
		/// Gets or sets the valueType
		/// </summary>
		[JsonProperty("valueType")]
		public ValueTypeMeasure ValueType
		{
			get { return Get<ValueTypeMeasure>("valueType"); }
			set { Set("valueType", value); }
		}







		public WaterfallChartHyperCubeMeasureq()
		{
			
			// Subtotal gets a new object for each entry, while valueType starts at
			// ValueTypeMeasure.NORMAL until a caller changes it.
			Set<SubtotalMeasure>("subtotal", new SubtotalMeasure());
			Set<ValueTypeMeasure>("valueType", ValueTypeMeasure.NORMAL);
		}

		
	}




}
