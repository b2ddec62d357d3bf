using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using Garvovex.Engine;
using Garvovex.Engine.Extensions;




namespace SelneTro.Client.Visualizations
{
	/// <summary>
	/// Cube shape for a pivot table; adds column widths to the standard cube.
	/// </summary>
	[LayoutFor("SelneTro.Client.Visualizations.PivotTableHyperCubeDef")]
	public class PivotTableHyperCube : VisualizationHyperCube, IPivotTableHyperCube
	{
		
		
		




			


		/// <summary>
		/// This property determines the widths of the columns of the pivot table. If this property is set to NULL then the pivot table will not have any fixed columns. Example to set the number of fixed columns in the pivot table to 2 and widths to 20 and 30: qHyperCubeDef.columnWidths = [20, 30]
		/// 
		/// </summary>
		[JsonProperty("columnWidths")]
		public IEnumerable<Int32> ColumnWidths
		{
			get { return Get<IEnumerable<Int32>>("columnWidths"); }
			set { Set("columnWidths", value); }
		}











		/// <summary>
		/// Starts with an empty width list, not null, so callers can enumerate it without a null
		/// check.
		/// </summary>
		public PivotTableHyperCube()
		{
			
			Set<IEnumerable<Int32>>("columnWidths", Enumerable.Empty<Int32>());
		}

		
	}




}
