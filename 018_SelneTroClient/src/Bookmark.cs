/*
 * Wraps a bookmark handle in a typed class. The base object does the work, while the hiding
 * members cast its results to the bookmark property and layout types. The two overrides pass the
 * base the concrete type to build from a response, and the casts rely on that.
 */
using System.Threading.Tasks;
using Garvovex.Engine;
using Garvovex.Engine.Communication.IO;

namespace SelneTro.Client
{
	public class Bookmark : GenericBookmark, IBookmark
	{
		private bool _disposed;

		public Bookmark(int handle)
			: base(handle)
		{
		}

		public new BookmarkProperties Properties
		{
			get
			{
				return (BookmarkProperties)base.Properties;
			}
			set
			{
				base.Properties = value;
			}
		}

		public new BookmarkLayout Layout
		{
			get
			{
				return (BookmarkLayout)base.Layout;
			}
		}

		public new Task<BookmarkProperties> GetPropertiesAsync()
		{
			// If the base task faults, reading Result throws, so the returned task faults as well
			// instead of yielding a value.
			return base.GetPropertiesAsync().ContinueWith(task => (BookmarkProperties)task.Result);
		}

		public new Task<BookmarkLayout> GetLayoutAsync()
		{
			return base.GetLayoutAsync().ContinueWith(task => (BookmarkLayout)task.Result);
		}

		protected override GenericBookmarkLayout OnGetLayoutAsync(Response response)
		{
			return base.OnGetLayoutAsync<BookmarkLayout>(response);
		}

		protected override GenericBookmarkProperties OnGetPropertiesAsync(Response response)
		{
			return base.OnGetPropertiesAsync<BookmarkProperties>(response);
		}

		/// <summary>
		/// The flag makes a second call return early, so base disposal runs once per instance.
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

		static Bookmark()
		{
			QixClassBase.RegisterQixSubTypeInternal<Bookmark>("bookmark");
		}
	}
}
