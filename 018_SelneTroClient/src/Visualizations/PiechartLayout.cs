/*
 * Holds the pie chart layout as named values stored through the base Get and Set, one key per JSON
 * property. The constructor seeds all six keys. It turns the dimension title flag on and gives the
 * donut, data point, colour, legend and hypercube settings fresh objects of their own.
 */
using System;
using Newtonsoft.Json;
using Garvovex.Engine;
using Garvovex.Engine.Extensions;
using SelneTro.Client.Visualizations.Components;




namespace SelneTro.Client.Visualizations
{
	[LayoutFor("SelneTro.Client.Visualizations.PiechartProperties")]
	public class PiechartLayout : VisualizationBaseLayout, IPiechartLayout
	{
		
		




			


		[JsonProperty("donut")]
		public PiechartDonut Donut
		{
			get { return Get<PiechartDonut>("donut"); }
			set { Set("donut", value); }
		}


		








			


		/// <summary>
		/// Gets or sets the dimensionTitle
		/// </summary>
		[JsonProperty("dimensionTitle")]
		public Boolean DimensionTitle
		{
			// Starts true from the constructor, so it reads true on a new layout until a caller
			// writes false.
			get { return Get<Boolean>("dimensionTitle"); }
			set { Set("dimensionTitle", value); }
		}


		









			


		[JsonProperty("dataPoint")]
		public PiechartDataPoint DataPoint
		{
			// This is the pie-specific PiechartDataPoint, not the line chart type, even though
			// both layouts use the JSON key dataPoint.
			get { return Get<PiechartDataPoint>("dataPoint"); }
			set { Set("dataPoint", value); }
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


		





		/// <summary>
		/// Standard hypercube.
		/// 
		/// </summary>
		[JsonProperty("qHyperCube")]
		public VisualizationHyperCube HyperCube
		{
			get 
			{
				
				return Get<VisualizationHyperCube>("qHyperCube"); 

				}
			set { 
				
				Set("qHyperCube", value); 

				}
		}



		public PiechartLayout()
		{
			
			Set<PiechartDonut>("donut", new PiechartDonut());
			Set<Boolean>("dimensionTitle", true);
			Set<PiechartDataPoint>("dataPoint", new PiechartDataPoint());
			Set<ColorMode>("color", new ColorMode());
			Set<Legend>("legend", new Legend());
			Set<VisualizationHyperCube>("qHyperCube", new VisualizationHyperCube());
		}

		
	}




}
