/*
 * A text and image visualization tied to an engine handle, with the same shape as the other
 * visualization wrappers. The response hooks produce TextImageProperties and TextImageLayout, and
 * the hiding accessors cast back to those types. The hypercube pager is cached on first use, and
 * disposal is guarded against repeated calls.
 */
using System.Threading.Tasks;
using Garvovex.Engine;
using Garvovex.Engine.Communication.IO;

namespace SelneTro.Client.Visualizations
{
	public class TextImage : VisualizationBase, ITextImage, IVisualizationBase, IGenericObject, IPropertyContainer, IQixClassBase, System.IDisposable, IChangeNotifier
	{
		private HyperCubePager _hyperCubePager;

		private bool _disposed;

		public TextImage(int handle) : base(handle)
		{
		}

		public new TextImageProperties Properties { get => (TextImageProperties)base.Properties; set => base.Properties = value; }

		public new TextImageLayout Layout => (TextImageLayout)base.Layout;

		public new Task<TextImageProperties> GetPropertiesAsync() => base.GetPropertiesAsync().ContinueWith(t => (TextImageProperties)t.Result);

		public new Task<TextImageLayout> GetLayoutAsync() => base.GetLayoutAsync().ContinueWith(t => (TextImageLayout)t.Result);
		/// <summary>
		/// The pager is created once for the /qHyperCubeDef path and then returned from the field
		/// on every later read.
		/// </summary>
		public HyperCubePager HyperCubePager => _hyperCubePager ?? (_hyperCubePager = GetHyperCubePager("/qHyperCubeDef"));

		protected override GenericObjectLayout OnGetLayoutAsync(Response response)
		{
			return base.OnGetLayoutAsync<TextImageLayout>(response);
		}

		protected override GenericObjectProperties OnGetPropertiesAsync(Response response)
		{
			return base.OnGetPropertiesAsync<TextImageProperties>(response);
		}

		protected override void Dispose(bool disposing)
		{
			// When Dispose has already run, it returns without calling the base again.
			if (_disposed)
			{
				return;
			}
			_disposed = true;
			base.Dispose(disposing);
		}

		protected override GenericObject OnGetMasterObjectAsync(Response response)
		{
			return response.Result<TextImage>("qReturn");
		}

		static TextImage()
		{
			RegisterQixSubTypeInternal<TextImage>("text-image");
		}
	}
}
