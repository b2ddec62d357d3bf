/*
 * Gives a treemap engine object, reached by its handle, typed access to TreemapProperties and
 * TreemapLayout. It does this by overriding the base response hooks and hiding the base accessors
 * with casting versions. A lazily built hypercube pager and a dispose-once guard complete the
 * wrapper.
 */
using System.Threading.Tasks;
using Garvovex.Engine;
using Garvovex.Engine.Communication.IO;

namespace SelneTro.Client.Visualizations
{
	public class Treemap : VisualizationBase, ITreemap, IVisualizationBase, IGenericObject, IPropertyContainer, IQixClassBase, System.IDisposable, IChangeNotifier
	{
		private HyperCubePager _hyperCubePager;

		private bool _disposed;

		public Treemap(int handle) : base(handle)
		{
		}

		public new TreemapProperties Properties { get => (TreemapProperties)base.Properties; set => base.Properties = value; }

		public new TreemapLayout Layout => (TreemapLayout)base.Layout;

		public new Task<TreemapProperties> GetPropertiesAsync() => base.GetPropertiesAsync().ContinueWith(t => (TreemapProperties)t.Result);

		/// <summary>
		/// This continues the base task and casts its result. A faulted base task makes t.Result
		/// throw an AggregateException.
		/// </summary>
		public new Task<TreemapLayout> GetLayoutAsync() => base.GetLayoutAsync().ContinueWith(t => (TreemapLayout)t.Result);
		public HyperCubePager HyperCubePager => _hyperCubePager ?? (_hyperCubePager = GetHyperCubePager("/qHyperCubeDef"));

		protected override GenericObjectLayout OnGetLayoutAsync(Response response)
		{
			return base.OnGetLayoutAsync<TreemapLayout>(response);
		}

		protected override GenericObjectProperties OnGetPropertiesAsync(Response response)
		{
			return base.OnGetPropertiesAsync<TreemapProperties>(response);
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
			return response.Result<Treemap>("qReturn");
		}

		/// <summary>
		/// This runs once, before the first Treemap is created or any static member is used, and
		/// registers the class under "treemap".
		/// </summary>
		static Treemap()
		{
			RegisterQixSubTypeInternal<Treemap>("treemap");
		}
	}
}
