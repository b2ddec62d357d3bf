/*
 * Empty NxDimension subtype tagged through LayoutFor with the HyperCubeDimensionDef name; it adds
 * no members of its own.
 */
using Newtonsoft.Json;
using Garvovex.Engine;
using Garvovex.Engine.Extensions;




namespace SelneTro.Client.Visualizations
{
	[LayoutFor("SelneTro.Client.Visualizations.HyperCubeDimensionDef")]
	public class HyperCubeDimension : NxDimension, IHyperCubeDimension
	{
		
		
		
		








		public HyperCubeDimension()
		{
			
		}

		
	}




}
