/*
 * Describes one measure entry in the qMeasureInfo list of TableHyperCube, adding a textAlign value
 * to the HyperCubeMeasureq base; the constructor gives each entry its own new TextAlignMeasure.
 */
using Newtonsoft.Json;
using Garvovex.Engine;
using Garvovex.Engine.Extensions;




namespace SelneTro.Client.Visualizations
{
	[LayoutFor("SelneTro.Client.Visualizations.TableHyperCubeMeasureqDef")]
	public class TableHyperCubeMeasureq : HyperCubeMeasureq, ITableHyperCubeMeasureq
	{
		
		
		




			


		/// <summary>
		/// Gets or sets the textAlign
		/// </summary>
		[JsonProperty("textAlign")]
		public TextAlignMeasure TextAlign
		{
			get { return Get<TextAlignMeasure>("textAlign"); }
			set { Set("textAlign", value); }
		}











		public TableHyperCubeMeasureq()
		{
			
			Set<TextAlignMeasure>("textAlign", new TextAlignMeasure());
		}

		
	}




}
