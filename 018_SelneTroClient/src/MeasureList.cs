/*
 * Wraps a measure list handle so callers get typed properties and layout, and Items reaches
 * straight into the layout's measure entries. The base object does the engine work, while the
 * hiding members and overrides only choose the measure list types and cast to them.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Garvovex.Engine;
using Garvovex.Engine.Communication.IO;

namespace SelneTro.Client
{
	public class MeasureList : GenericObjectList, IMeasureList
	{
		private bool _disposed;

		public MeasureList(int handle)
			: base(handle)
		{
		}

		public new MeasureListProperties Properties
		{
			get
			{
				return (MeasureListProperties)base.Properties;
			}
			set
			{
				base.Properties = value;
			}
		}

		public new MeasureListLayout Layout
		{
			get
			{
				// Items reads through this cast, so a layout of another type fails here with
				// InvalidCastException.
				return (MeasureListLayout)base.Layout;
			}
		}

		/// <summary>
		/// The measures of the app, as the layout gives them.
		/// </summary>
		public IEnumerable<MeasureObjectViewListContainer> Items => Layout.MeasureList.Items;

		public new Task<MeasureListProperties> GetPropertiesAsync()
		{
			return base.GetPropertiesAsync().ContinueWith(task => (MeasureListProperties)task.Result);
		}

		public new Task<MeasureListLayout> GetLayoutAsync()
		{
			return base.GetLayoutAsync().ContinueWith(task => (MeasureListLayout)task.Result);
		}

		protected override GenericObjectLayout OnGetLayoutAsync(Response response)
		{
			return base.OnGetLayoutAsync<MeasureListLayout>(response);
		}

		protected override GenericObjectProperties OnGetPropertiesAsync(Response response)
		{
			return base.OnGetPropertiesAsync<MeasureListProperties>(response);
		}

		/// <summary>
		/// Repeated calls stop at the flag, so base disposal runs once.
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
			return response.Result<MeasureList>("qReturn");
		}

		/// <summary>
		/// Runs once before the type's first use, so the registration exists before any instance is
		/// built.
		/// </summary>
		static MeasureList()
		{
			QixClassBase.RegisterQixSubTypeInternal<MeasureList>("measurelist");
		}
	}
}
