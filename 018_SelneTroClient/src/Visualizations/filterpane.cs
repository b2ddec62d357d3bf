/*
 * Gives a filter pane object typed access to its properties and layout by casting what the generic
 * base returns. It also has the base parse responses into the filter-pane types so those casts
 * match. A static constructor registers the class under "filterpane".
 */
using Garvovex.Engine;
using Garvovex.Engine.Communication.IO;
using Newtonsoft.Json;
using System.Threading.Tasks;

namespace SelneTro.Client.Visualizations {
	public class Filterpane : VisualizationBase, IFilterpane {

    	public Filterpane(int handle) : base(handle) {}

		public new FilterpaneProperties Properties {
			get { return (FilterpaneProperties)base.Properties; }
			set { base.Properties = value; }
		}

		public new FilterpaneLayout Layout {
			get { return (FilterpaneLayout)base.Layout; }
		}
		/// <summary>
		/// ContinueWith runs even when the base task faults. Reading task.Result then rethrows the
		/// failure wrapped in an AggregateException.
		/// </summary>
		public new Task<FilterpaneProperties> GetPropertiesAsync() { 
			return base.GetPropertiesAsync().ContinueWith<FilterpaneProperties>(task => (FilterpaneProperties)task.Result);
		}

		public new Task<FilterpaneLayout> GetLayoutAsync() { 
			return base.GetLayoutAsync().ContinueWith<FilterpaneLayout>(task => (FilterpaneLayout)task.Result);
		}

		protected override GenericObjectLayout OnGetLayoutAsync(Response response) {
			return base.OnGetLayoutAsync<FilterpaneLayout>(response);
		}

		protected override GenericObjectProperties OnGetPropertiesAsync(Response response) {
			return base.OnGetPropertiesAsync<FilterpaneProperties>(response);
		}

		private bool _disposed;

		protected override void Dispose(bool disposing) {
			// The flag makes any repeated Dispose call return early, so base.Dispose runs once.
			if (_disposed) return; 
			_disposed = true;
			base.Dispose(disposing);        
		}

		protected override GenericObject OnGetMasterObjectAsync(Response response) {
			return response.Result<Filterpane>("qReturn");
		}

		/// <summary>
		/// Runs once, before the first instance is created or a static member is used, so
		/// registration comes before any use of this class.
		/// </summary>
		static Filterpane() { QixClassBase.RegisterQixSubTypeInternal<Filterpane>("filterpane"); }
	}
}
