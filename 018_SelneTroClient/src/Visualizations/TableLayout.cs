/*
 * Layout state of a table: totals placement, scrolling, multiline options and the table hypercube,
 * each kept in the keyed store under its JSON name. The constructor gives every new table its own
 * instance of all four component objects.
 */
using Newtonsoft.Json;
using SelneTro.Client.Visualizations.Components;
using Garvovex.Engine;

namespace SelneTro.Client.Visualizations
{
	[LayoutFor("SelneTro.Client.Visualizations.TableProperties")]
	public class TableLayout : VisualizationBaseLayout, ITableLayout
	{
		/// <summary>
		/// Visible and placement of totals
		/// </summary>
		[JsonProperty("totals")]
		public TableTotals Totals
		{
			get { return Get<TableTotals>("totals"); } 
			set { Set("totals", value); }
		}

		/// <summary>
		/// Scrolling configuration
		/// </summary>
		[JsonProperty("scrolling")]
		public TableScrolling Scrolling
		{
			get { return Get<TableScrolling>("scrolling"); } 
			set { Set("scrolling", value); }
		}

		[JsonProperty("multiline")]
		public TableMultiline Multiline
		{
			get { return Get<TableMultiline>("multiline"); } 
			set { Set("multiline", value); }
		}

		/// <summary>
		/// Table hypercube data
		/// </summary>
		[JsonProperty("qHyperCube")]
		public TableHyperCube HyperCube
		{
			get { return Get<TableHyperCube>("qHyperCube"); } 
			set { Set("qHyperCube", value); }
		}

		/// <summary>
		/// The keys set here must match the accessor keys, qHyperCube included, for the getters to
		/// return these defaults.
		/// </summary>
		public TableLayout()
		{
			Set("totals", new TableTotals());
			Set("scrolling", new TableScrolling());
			Set("multiline", new TableMultiline());
			Set("qHyperCube", new TableHyperCube());
		}
	}
}
