/*
 * Exposes a map object by casting the base class's properties and layout to MapProperties and
 * MapLayout, both directly and after the base's async calls complete. The protected overrides make
 * the base deserialize responses into those map types. A static constructor registers the type as
 * the "map" subtype.
 */
using System.Threading.Tasks;
using Garvovex.Engine;
using Garvovex.Engine.Communication.IO;

namespace SelneTro.Client.Visualizations
{
    public class Map : VisualizationBase, IMap
    {
        private bool _disposed;

        public Map(int handle) : base(handle) { }

        /// <summary>
        /// A null value stays null, while properties of another type make the cast throw.
        /// </summary>
        public new MapProperties Properties
        {
            get { return (MapProperties) base.Properties; }
            set { base.Properties = value; }
        }
        public new MapLayout Layout => (MapLayout) base.Layout;

        public new Task<MapProperties> GetPropertiesAsync()
        {
            // A faulted base task makes task.Result rethrow, so the continuation faults too.
            return base.GetPropertiesAsync()
                .ContinueWith(task => (MapProperties) task.Result);
        }

        public new Task<MapLayout> GetLayoutAsync()
        {
            return base.GetLayoutAsync()
                .ContinueWith(task => (MapLayout) task.Result);
        }

        protected override GenericObjectLayout OnGetLayoutAsync(Response response)
        {
            return OnGetLayoutAsync<MapLayout>(response);
        }

        protected override GenericObjectProperties OnGetPropertiesAsync(Response response)
        {
            return OnGetPropertiesAsync<MapProperties>(response);
        }

        protected override void Dispose(bool disposing)
        {
            // Guards against double disposal so that base.Dispose runs once.
            if (_disposed) return;

            _disposed = true;

            base.Dispose(disposing);
        }

        protected override GenericObject OnGetMasterObjectAsync(Response response)
        {
            // The "qReturn" member of the response is read as a Map.
            return response.Result<Map>("qReturn");
        }

        /// <summary>
        /// Runs before the type's first use, which registers the subtype before any Map is built.
        /// </summary>
        static Map()
        {
            RegisterQixSubTypeInternal<Map>("map");
        }
    }
}
