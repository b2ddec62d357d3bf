/*
 * Gives a pivot table engine object, addressed by its handle, typed access to its properties, its
 * layout and its hypercube pages. The response hooks make the base parse replies into
 * PivottableProperties and PivottableLayout, and the hiding members cast them back to those types.
 * The static constructor binds the class to its sub-type name before it is first used.
 */
using System.Threading.Tasks;
using Garvovex.Engine;
using Garvovex.Engine.Communication.IO;

namespace SelneTro.Client.Visualizations
{
	public class Pivottable : VisualizationBase, IPivottable, IVisualizationBase, IGenericObject, IPropertyContainer, IQixClassBase, System.IDisposable, IChangeNotifier
	{
		private HyperCubePager _hyperCubePager;

		private bool _disposed;

		public Pivottable(int handle) : base(handle)
		{
		}

		public new PivottableProperties Properties { get => (PivottableProperties)base.Properties; set => base.Properties = value; }

		public new PivottableLayout Layout => (PivottableLayout)base.Layout;

		public new Task<PivottableProperties> GetPropertiesAsync() => base.GetPropertiesAsync().ContinueWith(t => (PivottableProperties)t.Result);

		public new Task<PivottableLayout> GetLayoutAsync() => base.GetLayoutAsync().ContinueWith(t => (PivottableLayout)t.Result);
		/// <summary>
		/// The pager is built for the /qHyperCubeDef path on first access and reused after that.
		/// </summary>
		public HyperCubePager HyperCubePager => _hyperCubePager ?? (_hyperCubePager = GetHyperCubePager("/qHyperCubeDef"));

		protected override GenericObjectLayout OnGetLayoutAsync(Response response)
		{
			return base.OnGetLayoutAsync<PivottableLayout>(response);
		}

		protected override GenericObjectProperties OnGetPropertiesAsync(Response response)
		{
			return base.OnGetPropertiesAsync<PivottableProperties>(response);
		}

		protected override void Dispose(bool disposing)
		{
			if (_disposed)
			{
				return;
			}
			// The flag is set before base.Dispose runs, so a second or re-entrant call returns at
			// once and the base cleanup happens once per instance.
			_disposed = true;
			base.Dispose(disposing);
		}

		protected override GenericObject OnGetMasterObjectAsync(Response response)
		{
			return response.Result<Pivottable>("qReturn");
		}

		static Pivottable()
		{
			RegisterQixSubTypeInternal<Pivottable>("pivot-table");
		}
	}
}
