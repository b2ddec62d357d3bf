/*
 * Binds a waterfall chart engine object, given by its handle, to WaterfallChartProperties and
 * WaterfallChartLayout. It overrides the base parsing hooks and hides the base accessors with
 * casting versions. A hypercube pager is cached on first use, disposal runs at most once, and the
 * static constructor registers the class under its sub-type name.
 */
using System.Threading.Tasks;
using Garvovex.Engine;
using Garvovex.Engine.Communication.IO;

namespace SelneTro.Client.Visualizations
{
	public class WaterfallChart : VisualizationBase, IWaterfallChart, IVisualizationBase, IGenericObject, IPropertyContainer, IQixClassBase, System.IDisposable, IChangeNotifier
	{
		private HyperCubePager _hyperCubePager;

		private bool _disposed;

		/// <summary>
		/// The handle goes unchanged to VisualizationBase. This class keeps no copy of it.
		/// </summary>
		public WaterfallChart(int handle) : base(handle)
		{
		}

		public new WaterfallChartProperties Properties { get => (WaterfallChartProperties)base.Properties; set => base.Properties = value; }

		public new WaterfallChartLayout Layout => (WaterfallChartLayout)base.Layout;

		public new Task<WaterfallChartProperties> GetPropertiesAsync() => base.GetPropertiesAsync().ContinueWith(t => (WaterfallChartProperties)t.Result);

		public new Task<WaterfallChartLayout> GetLayoutAsync() => base.GetLayoutAsync().ContinueWith(t => (WaterfallChartLayout)t.Result);
		/// <summary>
		/// This creates the pager for /qHyperCubeDef only when the field is still null.
		/// </summary>
		public HyperCubePager HyperCubePager => _hyperCubePager ?? (_hyperCubePager = GetHyperCubePager("/qHyperCubeDef"));

		protected override GenericObjectLayout OnGetLayoutAsync(Response response)
		{
			return base.OnGetLayoutAsync<WaterfallChartLayout>(response);
		}

		protected override GenericObjectProperties OnGetPropertiesAsync(Response response)
		{
			return base.OnGetPropertiesAsync<WaterfallChartProperties>(response);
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
			// Master object replies are read from "qReturn" as a WaterfallChart.
			return response.Result<WaterfallChart>("qReturn");
		}

		static WaterfallChart()
		{
			RegisterQixSubTypeInternal<WaterfallChart>("waterfallchart");
		}
	}
}
