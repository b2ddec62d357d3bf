using Garvovex.Engine;
using Garvovex.Engine.Communication.IO;
using System.Threading.Tasks;

namespace SelneTro.Client.Visualizations
{
   /// <summary>
   /// Typed wrapper for objects registered as "gauge". The Properties and Layout casts assume the
   /// overrides below produced GaugeProperties and GaugeLayout.
   /// </summary>
   public class Gauge : VisualizationBase, IGauge
   {
      /// <summary>
      /// Used for registering qType gauge
      /// </summary>
      static Gauge()
      {
         // The static constructor runs once, before Gauge is first used, and registers this class
         // under the "gauge" subtype string.
         RegisterQixSubTypeInternal<Gauge>("gauge");
      }

      /// <summary>
      /// Made on the first read of HyperCubePager and kept after that. The assignment is not
      /// synchronized, so parallel first reads can each create a pager.
      /// </summary>
      private HyperCubePager _hyperCubePager;

      /// <summary>
      /// Constructor of a Garvovex Associative Engine Visualization
      /// </summary>
      /// <param name="handle">The handle.</param>
      public Gauge(int handle) : base(handle) { }

      /// <summary>
      /// Gets or sets Properties of a Visualization
      /// </summary>
      public new GaugeProperties Properties { get => (GaugeProperties)base.Properties; set => base.Properties = value; }

      /// <summary>
      /// Gets Layout
      /// </summary>
      public new GaugeLayout Layout => (GaugeLayout)base.Layout;

      /// <summary>
      /// Gets properties of a  Visualization.
      /// </summary>
      public new Task<GaugeProperties> GetPropertiesAsync() => base.GetPropertiesAsync().ContinueWith(task => (GaugeProperties)task.Result);

      /// <summary>
      /// Gets the layout of a  Visualization.
      /// </summary>
      public new Task<GaugeLayout> GetLayoutAsync() => base.GetLayoutAsync().ContinueWith(task => (GaugeLayout)task.Result);


      /// <summary>
      /// Gets the HyperCube Pager.
      /// </summary>
      /// <value>HyperCubePager.</value>
      public HyperCubePager HyperCubePager => _hyperCubePager ?? (_hyperCubePager = GetHyperCubePager("/qHyperCubeDef"));

      /// <summary>
      /// Override the implementation of the OnGetLayout to return an instance of the generated type.
      /// </summary>
      protected override GenericObjectLayout OnGetLayoutAsync(Response response) => OnGetLayoutAsync<GaugeLayout>(response);

      /// <summary>
      /// Override the implementation of the OnGetProperties to return an instance of the generated type.
      /// </summary>
      protected override GenericObjectProperties OnGetPropertiesAsync(Response response) => OnGetPropertiesAsync<GaugeProperties>(response);

      /// <summary>
      /// Tracks disposal so that repeated Dispose calls reach the base only once.
      /// </summary>
      private bool _disposed;

      protected override void Dispose(bool disposing)
      {
         // A second or later call returns here.
         if (_disposed)
            return;

         // The flag is set ahead of the base call, so a throwing base.Dispose is not repeated.
         _disposed = true;
         base.Dispose(disposing);
      }
      /// <summary>
      /// Reads "qReturn" as a Gauge, so callers receive the typed master object.
      /// </summary>
      protected override GenericObject OnGetMasterObjectAsync(Response response)
      {
         return response.Result<Gauge>("qReturn");
      }
   }
}
