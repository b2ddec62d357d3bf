/*
 * Gives a master object list handle typed access to its properties and layout. Members that hide
 * the base cast its values to the master object list types, and the layout and properties
 * overrides tell the base which concrete type to parse responses into. The static constructor
 * registers the class under a key before the type is first used.
 */
using System.Threading.Tasks;
using Garvovex.Engine;
using Garvovex.Engine.Communication.IO;

namespace SelneTro.Client
{
	public class MasterObjectList : GenericObjectList, IMasterObjectList
	{
		private bool _disposed;

		public MasterObjectList(int handle)
			: base(handle)
		{
		}

		public new MasterObjectListProperties Properties
		{
			get
			{
				return (MasterObjectListProperties)base.Properties;
			}
			set
			{
				base.Properties = value;
			}
		}

		public new MasterObjectListLayout Layout
		{
			get
			{
				return (MasterObjectListLayout)base.Layout;
			}
		}

		public new Task<MasterObjectListProperties> GetPropertiesAsync()
		{
			// A faulted base task makes reading Result throw, so this continuation faults too
			// rather than producing a cast value.
			return base.GetPropertiesAsync().ContinueWith(task => (MasterObjectListProperties)task.Result);
		}

		public new Task<MasterObjectListLayout> GetLayoutAsync()
		{
			return base.GetLayoutAsync().ContinueWith(task => (MasterObjectListLayout)task.Result);
		}

		protected override GenericObjectLayout OnGetLayoutAsync(Response response)
		{
			return base.OnGetLayoutAsync<MasterObjectListLayout>(response);
		}

		protected override GenericObjectProperties OnGetPropertiesAsync(Response response)
		{
			return base.OnGetPropertiesAsync<MasterObjectListProperties>(response);
		}

		protected override void Dispose(bool disposing)
		{
			if (_disposed)
			{
				return;
			}
			else
			{
				_disposed = true;
			}

			base.Dispose(disposing);
		}

		/// <summary>
		/// Reads the response's qReturn member as a MasterObjectList, so the returned master object
		/// keeps this typed wrapper.
		/// </summary>
		protected override GenericObject OnGetMasterObjectAsync(Response response)
		{
			return response.Result<MasterObjectList>("qReturn");
		}

		static MasterObjectList()
		{
			QixClassBase.RegisterQixSubTypeInternal<MasterObjectList>("masterobjectlist");
		}
	}
}
