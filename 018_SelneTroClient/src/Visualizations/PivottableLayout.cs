/*
 * Pivot table layout whose only own value is the hypercube, stored under qHyperCube and seeded by
 * the constructor.
 */
using Newtonsoft.Json;
using Garvovex.Engine;
using Garvovex.Engine.Extensions;




namespace SelneTro.Client.Visualizations
{
	[LayoutFor("SelneTro.Client.Visualizations.PivottableProperties")]
	public class PivottableLayout : VisualizationBaseLayout, IPivottableLayout
	{
		
		
		



		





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



		public PivottableLayout()
		{
			
			// The seeded cube is the base VisualizationHyperCube type; derived cubes such as
			// PivotTableHyperCube can replace it through the HyperCube setter.
			Set<VisualizationHyperCube>("qHyperCube", new VisualizationHyperCube());
		}

		
	}




}
