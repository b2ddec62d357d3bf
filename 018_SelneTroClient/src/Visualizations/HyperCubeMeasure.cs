/*
 * Empty NxMeasure subtype tagged through LayoutFor with the HyperCubeMeasureDef name; it adds no
 * members of its own.
 */
using Newtonsoft.Json;
using Garvovex.Engine;
using Garvovex.Engine.Extensions;




namespace SelneTro.Client.Visualizations
{
	[LayoutFor("SelneTro.Client.Visualizations.HyperCubeMeasureDef")]
	public class HyperCubeMeasure : NxMeasure, IHyperCubeMeasure
	{
		
		
		
		








		public HyperCubeMeasure()
		{
			
		}

		
	}




}
