using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using Garvovex.Engine;
using Garvovex.Engine.Extensions;




namespace SelneTro.Client.Visualizations
{
	/// <summary>
	/// Cube shape for a plain table; the dimension and measure lists use table-specific item types.
	/// </summary>
	[LayoutFor("SelneTro.Client.Visualizations.TableHyperCubeDef")]
	public class TableHyperCube : VisualizationHyperCube, ITableHyperCube
	{
		
		
		




			


		/// <summary>
		/// This property determines the widths of the columns of the table. If this property is set to NULL then the table will not have any fixed columns. Example to set the number of fixed columns in the table to 2 and widths to 20 and 30: qHyperCubeDef.columnWidths = [20, 30]
		/// 
		/// </summary>
		[JsonProperty("columnWidths")]
		public IEnumerable<Int32> ColumnWidths
		{
			get { return Get<IEnumerable<Int32>>("columnWidths"); }
			set { Set("columnWidths", value); }
		}


		








			


		/// <summary>
		/// This array is used to describe each dimension, in the same order. For instance the first item describes the first dimension, the second item describes the second dimension etc. An item describes the properties of a dimension and the properties are explained in the description of qDimensionInfo. The visualization engine currently does not support function type properties, properties specific to extension or currently any type of property that requires input data context from inside the engine.
		/// 
		/// </summary>
		[JsonProperty("qDimensionInfo")]
		public virtual IEnumerable<TableHyperCubeDimensionq> DimensionInfo
		{
			get { return Get<IEnumerable<TableHyperCubeDimensionq>>("qDimensionInfo"); }
			set { Set("qDimensionInfo", value); }
		}


		





		/// <summary>
		/// This array is used to describe each measure, in the same order. For instance the first item describes the first measure, the second item describes the second measure etc. An item describes the properties of a measure and the properties are explained in the description of qMeasureInfo. The visualization engine currently does not support function type properties, properties specific to extension or currently any type of property that requires input data context from inside the engine.
		/// 
		/// </summary>
		[JsonProperty("qMeasureInfo")]
		public virtual IEnumerable<TableHyperCubeMeasureq> MeasureInfo
		{
			get { return Get<IEnumerable<TableHyperCubeMeasureq>>("qMeasureInfo"); }
			set { Set("qMeasureInfo", value); }
		}



		/// <summary>
		/// All three lists start empty rather than null, so enumeration is safe on a new cube.
		/// </summary>
		public TableHyperCube()
		{
			
			Set<IEnumerable<Int32>>("columnWidths", Enumerable.Empty<Int32>());
			// Item order must follow the dimension order, so an empty list means no per-dimension
			// settings yet.
			Set<IEnumerable<TableHyperCubeDimensionq>>("qDimensionInfo", Enumerable.Empty<TableHyperCubeDimensionq>());
			Set<IEnumerable<TableHyperCubeMeasureq>>("qMeasureInfo", Enumerable.Empty<TableHyperCubeMeasureq>());
		}

		
	}




}
