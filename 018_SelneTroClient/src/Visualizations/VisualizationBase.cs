/*
 * Wraps a generic engine object handle as a visualization and gives typed views of its properties
 * and layout. The overrides of OnGetPropertiesAsync and OnGetLayoutAsync make the base build
 * VisualizationBaseProperties and VisualizationBaseLayout from responses, which is what lets the
 * `new` members cast the base results without failing. The static constructor registers the type
 * under "visualizationbase" before the type is first used.
 */
using System.Threading.Tasks;
using Garvovex.Engine;
using SelneTro.Client.Visualizations;
using Garvovex.Engine.Communication.IO;

namespace SelneTro.Client.Visualizations
{
    public class VisualizationBase : GenericObject, IVisualizationBase
    {
        public VisualizationBase(int handle) : base(handle)
        {
        }

        public new Visualizations.VisualizationBaseProperties Properties
        {
            get { return (VisualizationBaseProperties)base.Properties; }
            set { base.Properties = value; }
        }

        public new Visualizations.VisualizationBaseLayout Layout
        {
            get { return (VisualizationBaseLayout)base.Layout; }
        }

        /// <summary>
        /// Hides the base method, so callers holding a GenericObject reference get the untyped
        /// result; if the base task faults, reading task.Result rethrows the error wrapped in an
        /// AggregateException.
        /// </summary>
        public new Task<Visualizations.VisualizationBaseProperties> GetPropertiesAsync()
        {
            return base.GetPropertiesAsync().ContinueWith(task =>(VisualizationBaseProperties) task.Result);
        }

        public new Task<Visualizations.VisualizationBaseLayout> GetLayoutAsync()
        {
            return base.GetLayoutAsync().ContinueWith(task => (VisualizationBaseLayout) task.Result);
        }

        protected override GenericObjectLayout OnGetLayoutAsync(Response response)
        {
            return base.OnGetLayoutAsync<VisualizationBaseLayout>(response);
        }

        protected override GenericObjectProperties OnGetPropertiesAsync(Response response)
        {
            return base.OnGetPropertiesAsync<VisualizationBaseProperties>(response);
        }

        private bool _disposed;
        /// <summary>
        /// Sets the flag before calling base, so second and later calls return at once and base
        /// disposal runs only once.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (_disposed)
            {
                return;
            }
            _disposed = true;
            base.Dispose(disposing);
        }

        protected override GenericObject OnGetMasterObjectAsync(Response response)
        {
            return response.Result<VisualizationBase>("qReturn");
        }


        static VisualizationBase()
        {
            QixClassBase.RegisterQixSubTypeInternal<VisualizationBase>("visualizationbase");
        }

    }
}
