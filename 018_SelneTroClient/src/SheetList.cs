/*
 * Gives a sheet list handle typed properties and layout by hiding the base members and casting
 * their results. The overrides name the sheet list types the base should parse responses into,
 * which is what makes those casts hold. The static constructor registers the class before first
 * use.
 */
using System.Threading.Tasks;
using Garvovex.Engine;
using Garvovex.Engine.Communication.IO;

namespace SelneTro.Client
{
	public class SheetList : GenericObjectList, ISheetList
	{
		private bool _disposed;

		public SheetList(int handle)
			: base(handle)
		{
		}

		public new SheetListProperties Properties
		{
			get
			{
				return (SheetListProperties)base.Properties;
			}
			set
			{
				base.Properties = value;
			}
		}

		public new SheetListLayout Layout
		{
			get
			{
				return (SheetListLayout)base.Layout;
			}
		}

		public new Task<SheetListProperties> GetPropertiesAsync()
		{
			// Reading Result on a faulted base task throws, so the returned task faults in turn.
			return base.GetPropertiesAsync().ContinueWith(task => (SheetListProperties)task.Result);
		}

		public new Task<SheetListLayout> GetLayoutAsync()
		{
			return base.GetLayoutAsync().ContinueWith(task => (SheetListLayout)task.Result);
		}

		protected override GenericObjectLayout OnGetLayoutAsync(Response response)
		{
			return base.OnGetLayoutAsync<SheetListLayout>(response);
		}

		protected override GenericObjectProperties OnGetPropertiesAsync(Response response)
		{
			return base.OnGetPropertiesAsync<SheetListProperties>(response);
		}

		/// <summary>
		/// The flag lets only the first call reach base disposal. Later calls return at once.
		/// </summary>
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

		protected override GenericObject OnGetMasterObjectAsync(Response response)
		{
			return response.Result<SheetList>("qReturn");
		}

		static SheetList()
		{
			QixClassBase.RegisterQixSubTypeInternal<SheetList>("sheetlist");
		}
	}
}
