/*
 * Describes one dimension entry in the qDimensionInfo list of TableHyperCube. It adds text
 * alignment and representation values to the HyperCubeDimensionq base, both stored by key and
 * seeded in the constructor.
 */
using Newtonsoft.Json;
using Garvovex.Engine;
using Garvovex.Engine.Extensions;




namespace SelneTro.Client.Visualizations
{
	[LayoutFor("SelneTro.Client.Visualizations.TableHyperCubeDimensionqDef")]
	public class TableHyperCubeDimensionq : HyperCubeDimensionq, ITableHyperCubeDimensionq
	{
		
		
		




			


		/// <summary>
		/// Gets or sets the textAlign
		/// </summary>
		[JsonProperty("textAlign")]
		public TextAlignDimension TextAlign
		{
			get { return Get<TextAlignDimension>("textAlign"); }
			set { Set("textAlign", value); }
		}


		








			


		/// <summary>
		/// Gets or sets the representation
		/// </summary>
		[JsonProperty("representation")]
		public RepresentationDimension Representation
		{
			get { return Get<RepresentationDimension>("representation"); }
			set { Set("representation", value); }
		}











		public TableHyperCubeDimensionq()
		{
			
			// Each entry gets fresh objects, so editing the alignment of one dimension's entry
			// leaves the other entries in the list untouched.
			Set<TextAlignDimension>("textAlign", new TextAlignDimension());
			Set<RepresentationDimension>("representation", new RepresentationDimension());
		}

		
	}




}
