/*
 * Exposes a listbox object through typed views of the base class's shared properties and layout.
 * The getters and async methods cast what the base returns, and the protected overrides make the
 * base build ListboxLayout and ListboxProperties from engine responses. A static constructor
 * registers the type under the "listbox" subtype, and the list pager is created on first request.
 */
using System.Threading.Tasks;
using Garvovex.Engine;
using Garvovex.Engine.Communication.IO;

namespace SelneTro.Client.Visualizations
{
    public class Listbox : VisualizationBase, IListbox
    {
        private ListObjectPager _listObjectPager;
        private bool _disposed;

        public Listbox(int handle) : base(handle) { }

        /// <summary>
        /// A null value passes through the cast as null, while properties of any other type throw
        /// InvalidCastException.
        /// </summary>
        public new ListboxProperties Properties
        {
            get { return (ListboxProperties) base.Properties; }
            set { base.Properties = value; }
        }
        public new ListboxLayout Layout => (ListboxLayout) base.Layout;

        public new Task<ListboxProperties> GetPropertiesAsync()
        {
            // If the base task faults, reading task.Result in the continuation rethrows, so the
            // returned task faults too.
            return base.GetPropertiesAsync()
                .ContinueWith(task => (ListboxProperties) task.Result);
        }

        public new Task<ListboxLayout> GetLayoutAsync()
        {
            return base.GetLayoutAsync()
                .ContinueWith(task => (ListboxLayout) task.Result);
        }

        public ListObjectPager ListObjectPager
        {
            get
            {
                // Built for the "/qListObjectDef" path on first access and then reused.
                if (_listObjectPager == null)
                    _listObjectPager = base.GetListObjectPager("/qListObjectDef");

                return _listObjectPager;
            }
        }

        protected override GenericObjectLayout OnGetLayoutAsync(Response response)
        {
            return OnGetLayoutAsync<ListboxLayout>(response);
        }

        protected override GenericObjectProperties OnGetPropertiesAsync(Response response)
        {
            return OnGetPropertiesAsync<ListboxProperties>(response);
        }

        protected override void Dispose(bool disposing)
        {
            // The flag turns repeated Dispose calls into no-ops, so the base is disposed once.
            if (_disposed) return;

            _disposed = true;

            base.Dispose(disposing);
        }

        protected override GenericObject OnGetMasterObjectAsync(Response response)
        {
            // Reads the response's "qReturn" member as a Listbox.
            return response.Result<Listbox>("qReturn");
        }

        /// <summary>
        /// Runs before the type's first use, so the subtype is registered before any instance
        /// exists.
        /// </summary>
        static Listbox()
        {
            RegisterQixSubTypeInternal<Listbox>("listbox");
        }
    }
}
