/*
 * Presents an engine object handle as a bookmark list, with its properties, layout and async
 * getters narrowed to bookmark-list types. The base class passes engine responses to the protected
 * OnGet hooks. Each hook asks the base to deserialize the response as the narrowed type, which is
 * why the casts in the public members hold. The static constructor registers the class under
 * "bookmarklist" the first time the type is used.
 */
using System.Threading.Tasks;

using Garvovex.Engine;
using Garvovex.Engine.Communication.IO;

namespace SelneTro.Client
{
    public class BookmarkList : GenericObjectList, IBookmarkList
    {
        private bool _disposed;

        public BookmarkList(int handle) : base(handle)
        {
        }

        public new BookmarkListProperties Properties
        {
            get => (BookmarkListProperties) base.Properties;

            set => base.Properties = value;
        }

        public new BookmarkListLayout Layout
        {
            get => (BookmarkListLayout) base.Layout;
        }

        public new Task<BookmarkListProperties> GetPropertiesAsync()
        {
            // The continuation runs once the base task completes. If the base task failed,
            // task.Result rethrows inside an AggregateException, which faults the returned task.
            return base.GetPropertiesAsync().ContinueWith(task => (BookmarkListProperties) task.Result);
        }

        public new Task<BookmarkListLayout> GetLayoutAsync()
        {
            return base.GetLayoutAsync().ContinueWith(task => (BookmarkListLayout) task.Result);
        }

        protected override GenericObjectLayout OnGetLayoutAsync(Response response)
        {
            return base.OnGetLayoutAsync<BookmarkListLayout>(response);
        }

        protected override GenericObjectProperties OnGetPropertiesAsync(Response response)
        {
            return base.OnGetPropertiesAsync<BookmarkListProperties>(response);
        }

        protected override void Dispose(bool disposing)
        {
            // The flag turns repeat Dispose calls into no-ops, so the base dispose runs only once.
            if (_disposed) return;
            _disposed = true;
            base.Dispose(disposing);
        }

        protected override GenericObject OnGetMasterObjectAsync(Response response)
        {
            // Reads the response's "qReturn" entry as a BookmarkList.
            return response.Result<BookmarkList>("qReturn");
        }

        static BookmarkList()
        {
            RegisterQixSubTypeInternal<BookmarkList>("bookmarklist");
        }
    }
}
