/*
 * Wraps a current-selection object handle, giving typed access to its properties and layout and
 * letting callers enumerate the selection items in its layout. The overrides make base fetches
 * parse into the current-selection types, and the static constructor registers the type so base
 * machinery can construct it from responses.
 */
using System.Collections;
using System.Collections.Generic;
using System.Threading.Tasks;
using Garvovex.Engine;
using Garvovex.Engine.Communication.IO;
using Garvovex.Engine.Extensions;

namespace SelneTro.Client
{
	public class CurrentSelection : GenericObject, ICurrentSelection
	{
		private bool _disposed;

		public new CurrentSelectionProperties Properties { get => (CurrentSelectionProperties)base.Properties; set => base.Properties = value; }
		public new CurrentSelectionLayout Layout => (CurrentSelectionLayout)base.Layout;
		
		public new Task<CurrentSelectionProperties> GetPropertiesAsync()
		{
			return base.GetPropertiesAsync().ContinueWith(task => (CurrentSelectionProperties)task.Result);
		}

		public new Task<CurrentSelectionLayout> GetLayoutAsync()
		{
			return base.GetLayoutAsync().ContinueWith(task => (CurrentSelectionLayout)task.Result);
		}

		/// <summary>
		/// Enumerates the Selections list of Layout.SelectionObject; each call reads Layout again.
		/// </summary>
		public IEnumerator<NxCurrentSelectionItem> GetEnumerator()
		{
			return ((IEnumerable<NxCurrentSelectionItem>) Layout.SelectionObject.Selections).GetEnumerator();
		}

		IEnumerator IEnumerable.GetEnumerator()
		{
			return GetEnumerator();
		}

		public CurrentSelection(int handle) : base(handle)
		{
		}

		protected override GenericObjectLayout OnGetLayoutAsync(Response response)
		{
			return OnGetLayoutAsync<CurrentSelectionLayout>(response);
		}

		protected override GenericObjectProperties OnGetPropertiesAsync(Response response)
		{
			return OnGetPropertiesAsync<CurrentSelectionProperties>(response);
		}

		/// <summary>
		/// The _disposed flag makes repeated Dispose calls return early, so base disposal runs
		/// once.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (_disposed) return;
			_disposed = true;
			base.Dispose(disposing);
		}

		protected override GenericObject OnGetMasterObjectAsync(Response response)
		{
			return response.Result<CurrentSelection>("qReturn");
		}

		static CurrentSelection()
		{
			//Register the constructor
			QixClassBase.RegisterQixSubTypeInternal<CurrentSelection>("currentselection");
		}
	}
}
