/*
 * Presents an engine object handle as a measure, narrowing the inherited properties, layout and
 * their async getters to measure types. The overridden hooks deserialize each response as
 * MeasureLayout or MeasureProperties, so the casts in the public members match. The static
 * constructor registers the class under "measure".
 */
using System.Threading.Tasks;

using Garvovex.Engine;
using Garvovex.Engine.Communication.IO;

namespace SelneTro.Client
{
    public class Measure : GenericMeasure, IMeasure
    {
        private bool _disposed;

        public Measure(int handle) : base(handle)
        {
        }

        public new MeasureProperties Properties
        {
            get => (MeasureProperties) base.Properties;

            set => base.Properties = value;
        }

        public new MeasureLayout Layout
        {
            get => (MeasureLayout) base.Layout;
        }

        public new Task<MeasureProperties> GetPropertiesAsync()
        {
            // task.Result rethrows a base failure inside an AggregateException; on success the
            // cast depends on the hook's MeasureProperties.
            return base.GetPropertiesAsync().ContinueWith(task => (MeasureProperties) task.Result);
        }

        public new Task<MeasureLayout> GetLayoutAsync()
        {
            return base.GetLayoutAsync().ContinueWith(task => (MeasureLayout) task.Result);
        }

        protected override GenericMeasureLayout OnGetLayoutAsync(Response response)
        {
            return base.OnGetLayoutAsync<MeasureLayout>(response);
        }

        protected override GenericMeasureProperties OnGetPropertiesAsync(Response response)
        {
            return base.OnGetPropertiesAsync<MeasureProperties>(response);
        }

        protected override void Dispose(bool disposing)
        {
            // The flag makes any later Dispose call return before reaching the base.
            if (_disposed) return;
            _disposed = true;
            base.Dispose(disposing);
        }

        static Measure()
        {
            RegisterQixSubTypeInternal<Measure>("measure");
        }
    }
}
