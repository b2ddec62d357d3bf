/*
 * Presents an engine object handle as a dimension, narrowing the inherited properties, layout and
 * their async getters to dimension types. When a response arrives, the overridden hooks
 * deserialize it as DimensionLayout or DimensionProperties, so the casts in the public members
 * match what was built. The static constructor registers the class under "dimension".
 */
using System.Threading.Tasks;

using Garvovex.Engine;
using Garvovex.Engine.Communication.IO;

namespace SelneTro.Client
{
    public class Dimension : GenericDimension, IDimension
    {
        private bool _disposed;

        public Dimension(int handle) : base(handle)
        {
        }

        public new DimensionProperties Properties
        {
            get => (DimensionProperties) base.Properties;

            set => base.Properties = value;
        }

        public new DimensionLayout Layout
        {
            get => (DimensionLayout) base.Layout;
        }

        public new Task<DimensionProperties> GetPropertiesAsync()
        {
            // The cast relies on OnGetPropertiesAsync having built a DimensionProperties; a base
            // failure surfaces through task.Result as an AggregateException.
            return base.GetPropertiesAsync().ContinueWith(task => (DimensionProperties) task.Result);
        }

        public new Task<DimensionLayout> GetLayoutAsync()
        {
            return base.GetLayoutAsync().ContinueWith(task => (DimensionLayout) task.Result);
        }

        protected override GenericDimensionLayout OnGetLayoutAsync(Response response)
        {
            return base.OnGetLayoutAsync<DimensionLayout>(response);
        }

        protected override GenericDimensionProperties OnGetPropertiesAsync(Response response)
        {
            return base.OnGetPropertiesAsync<DimensionProperties>(response);
        }

        protected override void Dispose(bool disposing)
        {
            // Setting the flag before calling the base makes a second call return at once.
            if (_disposed) return;
            _disposed = true;
            base.Dispose(disposing);
        }

        static Dimension()
        {
            RegisterQixSubTypeInternal<Dimension>("dimension");
        }
    }
}
