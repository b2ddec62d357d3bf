/*
 * Wraps a scatterplot engine object, known by its handle, with typed views of its properties and
 * layout and a cached hypercube pager. The overridden response hooks parse replies into the
 * Scatterplot types, which the hiding members cast back. Disposal is guarded so that it runs once,
 * and a static constructor registers the sub-type.
 */
using System.Threading.Tasks;
using Garvovex.Engine;
using Garvovex.Engine.Communication.IO;

namespace SelneTro.Client.Visualizations
{
	public class Scatterplot : VisualizationBase, IScatterplot, IVisualizationBase, IGenericObject, IPropertyContainer, IQixClassBase, System.IDisposable, IChangeNotifier
	{
		private HyperCubePager _hyperCubePager;

		private bool _disposed;

		public Scatterplot(int handle) : base(handle)
		{
		}

		public new ScatterplotProperties Properties { get => (ScatterplotProperties)base.Properties; set => base.Properties = value; }

		public new ScatterplotLayout Layout => (ScatterplotLayout)base.Layout;

		/// <summary>
		/// If the base call fails, reading t.Result rethrows the failure as an AggregateException.
		/// On success the result is cast to ScatterplotProperties.
		/// </summary>
		public new Task<ScatterplotProperties> GetPropertiesAsync() => base.GetPropertiesAsync().ContinueWith(t => (ScatterplotProperties)t.Result);

		public new Task<ScatterplotLayout> GetLayoutAsync() => base.GetLayoutAsync().ContinueWith(t => (ScatterplotLayout)t.Result);
		public HyperCubePager HyperCubePager => _hyperCubePager ?? (_hyperCubePager = GetHyperCubePager("/qHyperCubeDef"));

		protected override GenericObjectLayout OnGetLayoutAsync(Response response)
		{
			return base.OnGetLayoutAsync<ScatterplotLayout>(response);
		}

		protected override GenericObjectProperties OnGetPropertiesAsync(Response response)
		{
			return base.OnGetPropertiesAsync<ScatterplotProperties>(response);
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
			// Reads the "qReturn" part of the reply as a Scatterplot.
			return response.Result<Scatterplot>("qReturn");
		}

		static Scatterplot()
		{
			RegisterQixSubTypeInternal<Scatterplot>("scatterplot");
		}
	}
}
