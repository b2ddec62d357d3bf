/*
 * Holds the scatter plot layout as named values kept through the base Get and Set, each property
 * using the same key as its JSON attribute. The constructor seeds all eleven keys. A new layout
 * therefore starts with navigation off, a compression resolution of 5, and fresh component objects
 * for reference lines, data points, labels, grid lines, colour, legend, both axes and the
 * hypercube.
 */
using System;
using Newtonsoft.Json;
using Garvovex.Engine;
using Garvovex.Engine.Extensions;
using SelneTro.Client.Visualizations.Components;




namespace SelneTro.Client.Visualizations
{
	[LayoutFor("SelneTro.Client.Visualizations.ScatterplotProperties")]
	public class ScatterplotLayout : VisualizationBaseLayout, IScatterplotLayout
	{
		
		




			


		/// <summary>
		/// Gets or sets the refLine
		/// </summary>
		[JsonProperty("refLine")]
		public ScatterplotReferenceLines RefLine
		{
			// Uses ScatterplotReferenceLines under the same refLine key that the line chart stores
			// as ReferenceLinesContainer, so the type of that value depends on which layout holds
			// it.
			get { return Get<ScatterplotReferenceLines>("refLine"); }
			set { Set("refLine", value); }
		}


		








			


		[JsonProperty("dataPoint")]
		public ScatterplotDataPoint DataPoint
		{
			get { return Get<ScatterplotDataPoint>("dataPoint"); }
			set { Set("dataPoint", value); }
		}


		







			


		[JsonProperty("labels")]
		public ScatterplotLabels Labels
		{
			get { return Get<ScatterplotLabels>("labels"); }
			set { Set("labels", value); }
		}


		









			


		[JsonProperty("gridLine")]
		public GridLines GridLine
		{
			get { return Get<GridLines>("gridLine"); }
			set { Set("gridLine", value); }
		}


		








			


		/// <summary>
		/// Gets or sets the compressionResolution
		/// </summary>
		[JsonProperty("compressionResolution")]
		public Int32 CompressionResolution
		{
			// Stored as a 32-bit integer starting at 5; this class adds no range check to values
			// written here.
			get { return Get<Int32>("compressionResolution"); }
			set { Set("compressionResolution", value); }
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


		








			


		[JsonProperty("xAxis")]
		public ScatterplotXAxis XAxis
		{
			// XAxis and YAxis are separate types under separate keys, each seeded with its own
			// instance.
			get { return Get<ScatterplotXAxis>("xAxis"); }
			set { Set("xAxis", value); }
		}


		








			


		[JsonProperty("yAxis")]
		public ScatterplotYAxis YAxis
		{
			get { return Get<ScatterplotYAxis>("yAxis"); }
			set { Set("yAxis", value); }
		}


		








			


		/// <summary>
		/// Gets or sets the navigation
		/// </summary>
		[JsonProperty("navigation")]
		public Boolean Navigation
		{
			// Starts false from the constructor, so reading it on a new layout gives false until a
			// caller writes true.
			get { return Get<Boolean>("navigation"); }
			set { Set("navigation", value); }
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



		public ScatterplotLayout()
		{
			
			// The order of these calls carries no meaning, as each one writes a distinct key.
			Set<ScatterplotReferenceLines>("refLine", new ScatterplotReferenceLines());
			Set<ScatterplotDataPoint>("dataPoint", new ScatterplotDataPoint());
			Set<ScatterplotLabels>("labels", new ScatterplotLabels());
			Set<GridLines>("gridLine", new GridLines());
			Set<Int32>("compressionResolution", 5);
			Set<ColorMode>("color", new ColorMode());
			Set<Legend>("legend", new Legend());
			Set<ScatterplotXAxis>("xAxis", new ScatterplotXAxis());
			Set<ScatterplotYAxis>("yAxis", new ScatterplotYAxis());
			Set<Boolean>("navigation", false);
			Set<VisualizationHyperCube>("qHyperCube", new VisualizationHyperCube());
		}

		
	}




}
