/*
 * A table visualization bound to an engine handle. Its properties and layout are parsed as
 * TableProperties and TableLayout through the response hooks and exposed through hiding members
 * that cast to those types. The hypercube pager is created lazily, and a static constructor
 * registers the "table" sub-type.
 */
using System.Threading.Tasks;
using Garvovex.Engine;
using Garvovex.Engine.Communication.IO;

namespace SelneTro.Client.Visualizations
{
	public class Table : VisualizationBase, ITable, IVisualizationBase, IGenericObject, IPropertyContainer, IQixClassBase, System.IDisposable, IChangeNotifier
	{
		private HyperCubePager _hyperCubePager;

		private bool _disposed;

		public Table(int handle) : base(handle)
		{
		}

		public new TableProperties Properties { get => (TableProperties)base.Properties; set => base.Properties = value; }

		/// <summary>
		/// The cast throws InvalidCastException when the base layout is not a TableLayout.
		/// OnGetLayoutAsync below is what has the base parse replies into that type.
		/// </summary>
		public new TableLayout Layout => (TableLayout)base.Layout;

		public new Task<TableProperties> GetPropertiesAsync() => base.GetPropertiesAsync().ContinueWith(t => (TableProperties)t.Result);

		public new Task<TableLayout> GetLayoutAsync() => base.GetLayoutAsync().ContinueWith(t => (TableLayout)t.Result);
		public HyperCubePager HyperCubePager => _hyperCubePager ?? (_hyperCubePager = GetHyperCubePager("/qHyperCubeDef"));

		protected override GenericObjectLayout OnGetLayoutAsync(Response response)
		{
			return base.OnGetLayoutAsync<TableLayout>(response);
		}

		protected override GenericObjectProperties OnGetPropertiesAsync(Response response)
		{
			return base.OnGetPropertiesAsync<TableProperties>(response);
		}

		protected override void Dispose(bool disposing)
		{
			if (_disposed)
			{
				return;
			}
			_disposed = true;
			base.Dispose(disposing);
		}

		protected override GenericObject OnGetMasterObjectAsync(Response response)
		{
			return response.Result<Table>("qReturn");
		}

		static Table()
		{
			// This runs once, before the first Table is created or any static member is used.
			RegisterQixSubTypeInternal<Table>("table");
		}
	}
}
