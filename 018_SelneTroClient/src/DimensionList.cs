/*
 * Presents an engine object handle as a dimension list, narrowing properties and layout to
 * dimension-list types and exposing the listed dimensions. The hooks deserialize engine responses
 * as DimensionListLayout or DimensionListProperties, so the public casts hold. Items reads through
 * Layout on every access, so it reflects whatever layout the base currently holds. The static
 * constructor registers the class under "dimensionlist".
 */
using System.Collections.Generic;
using System.Threading.Tasks;

using Garvovex.Engine;
using Garvovex.Engine.Communication.IO;

namespace SelneTro.Client
{
    public class DimensionList : GenericObjectList, IDimensionList
    {
        private bool _disposed;

        public DimensionList(int handle) : base(handle)
        {
        }

        public new DimensionListProperties Properties
        {
            get => (DimensionListProperties) base.Properties;

            set => base.Properties = value;
        }

        public new DimensionListLayout Layout
        {
            get => (DimensionListLayout) base.Layout;
        }

        /// <summary>
        /// The dimensions of the app, as the layout gives them.
        /// </summary>
        public IEnumerable<DimensionObjectViewListContainer> Items => Layout.DimensionList.Items;

        public new Task<DimensionListProperties> GetPropertiesAsync()
        {
            // Wraps the base task so callers get the narrowed type; a faulted base task makes
            // task.Result throw, which faults this task as well.
            return base.GetPropertiesAsync().ContinueWith(task => (DimensionListProperties) task.Result);
        }

        public new Task<DimensionListLayout> GetLayoutAsync()
        {
            return base.GetLayoutAsync().ContinueWith(task => (DimensionListLayout) task.Result);
        }

        protected override GenericObjectLayout OnGetLayoutAsync(Response response)
        {
            return base.OnGetLayoutAsync<DimensionListLayout>(response);
        }

        protected override GenericObjectProperties OnGetPropertiesAsync(Response response)
        {
            return base.OnGetPropertiesAsync<DimensionListProperties>(response);
        }

        protected override void Dispose(bool disposing)
        {
            // Guards against running the base dispose more than once.
            if (_disposed) return;
            _disposed = true;
            base.Dispose(disposing);
        }

        protected override GenericObject OnGetMasterObjectAsync(Response response)
        {
            // The master object is read from the response's "qReturn" entry as a DimensionList.
            return response.Result<DimensionList>("qReturn");
        }

        static DimensionList()
        {
            // Runs once, before the type is first used.
            RegisterQixSubTypeInternal<DimensionList>("dimensionlist");
        }
    }
}
