using Garvovex.Engine;
using Garvovex.Engine.Communication.IO;
using System.Threading.Tasks;

namespace SelneTro.Client.Visualizations
{
   /// <summary>
   /// Typed wrapper for objects registered as "histogram". The Properties and Layout casts depend
   /// on the overrides below producing HistogramProperties and HistogramLayout.
   /// </summary>
   public class Histogram : VisualizationBase, IHistogram
   {
      /// <summary>
      /// Used for registering qType histogram
      /// </summary>
      static Histogram()
      {
         // The static constructor runs once, before Histogram is first used, and registers this
         // class under the "histogram" subtype string.
         RegisterQixSubTypeInternal<Histogram>("histogram");
      }

      /// <summary>
      /// Built lazily on the first read of HyperCubePager and reused afterwards. Without
      /// synchronization, concurrent first reads may each build a pager.
      /// </summary>
      private HyperCubePager _hyperCubePager;

      /// <summary>
      /// Constructor of a Garvovex Associative Engine Visualization
      /// </summary>
      /// <param name="handle">The handle.</param>
      public Histogram(int handle) : base(handle) { }

      /// <summary>
      /// Gets or sets Properties of a Visualization
      /// </summary>
      public new HistogramProperties Properties { get => (HistogramProperties)base.Properties; set => base.Properties = value; }

      /// <summary>
      /// Gets Layout
      /// </summary>
      public new HistogramLayout Layout => (HistogramLayout)base.Layout;

      /// <summary>
      /// Gets properties of a  Visualization.
      /// </summary>
      public new Task<HistogramProperties> GetPropertiesAsync() => base.GetPropertiesAsync().ContinueWith(task => (HistogramProperties)task.Result);

      /// <summary>
      /// Gets the layout of a  Visualization.
      /// </summary>
      public new Task<HistogramLayout> GetLayoutAsync() => base.GetLayoutAsync().ContinueWith(task => (HistogramLayout)task.Result);


      /// <summary>
      /// Gets the HyperCube Pager.
      /// </summary>
      /// <value>HyperCubePager.</value>
      public HyperCubePager HyperCubePager => _hyperCubePager ?? (_hyperCubePager = GetHyperCubePager("/qHyperCubeDef"));

      /// <summary>
      /// Override the implementation of the OnGetLayout to return an instance of the generated type.
      /// </summary>
      protected override GenericObjectLayout OnGetLayoutAsync(Response response) => OnGetLayoutAsync<HistogramLayout>(response);

      /// <summary>
      /// Override the implementation of the OnGetProperties to return an instance of the generated type.
      /// </summary>
      protected override GenericObjectProperties OnGetPropertiesAsync(Response response) => OnGetPropertiesAsync<HistogramProperties>(response);

      /// <summary>
      /// Tracks disposal so that repeated Dispose calls pass to the base only once.
      /// </summary>
      private bool _disposed;

      protected override void Dispose(bool disposing)
      {
         // Every call after the first returns here.
         if (_disposed)
            return;

         // The flag is set before base.Dispose, so a base call that throws is not re-run on a
         // retry.
         _disposed = true;
         base.Dispose(disposing);
      }
      /// <summary>
      /// Reads "qReturn" as a Histogram, so the master object comes back typed.
      /// </summary>
      protected override GenericObject OnGetMasterObjectAsync(Response response)
      {
         return response.Result<Histogram>("qReturn");
      }
   }
}
