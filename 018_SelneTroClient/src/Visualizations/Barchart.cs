using Garvovex.Engine;
using Garvovex.Engine.Communication.IO;
using System.Threading.Tasks;

namespace SelneTro.Client.Visualizations
{
   /// <summary>
   /// Typed wrapper for objects registered as "barchart". The Properties and Layout casts depend on
   /// the overrides below creating BarchartProperties and BarchartLayout.
   /// </summary>
   public class Barchart : VisualizationBase, IBarchart
   {
      /// <summary>
      /// Used for registering qType barchart
      /// </summary>
      static Barchart()
      {
         // The static constructor runs once, before Barchart is first used, and registers this
         // class under the "barchart" subtype string.
         RegisterQixSubTypeInternal<Barchart>("barchart");
      }

      /// <summary>
      /// Built when HyperCubePager is first read and cached after that. Nothing synchronizes it, so
      /// parallel first reads can each create a pager.
      /// </summary>
      private HyperCubePager _hyperCubePager;

      /// <summary>
      /// Constructor of a Garvovex Associative Engine Visualization
      /// </summary>
      /// <param name="handle">The handle.</param>
      public Barchart(int handle) : base(handle) { }

      /// <summary>
      /// Gets or sets Properties of a Visualization
      /// </summary>
      public new BarchartProperties Properties { get => (BarchartProperties)base.Properties; set => base.Properties = value; }

      /// <summary>
      /// Gets Layout
      /// </summary>
      public new BarchartLayout Layout => (BarchartLayout)base.Layout;

      /// <summary>
      /// Gets properties of a  Visualization.
      /// </summary>
      public new Task<BarchartProperties> GetPropertiesAsync() => base.GetPropertiesAsync().ContinueWith(task => (BarchartProperties)task.Result);

      /// <summary>
      /// Gets the layout of a  Visualization.
      /// </summary>
      public new Task<BarchartLayout> GetLayoutAsync() => base.GetLayoutAsync().ContinueWith(task => (BarchartLayout)task.Result);


      /// <summary>
      /// Gets the HyperCube Pager.
      /// </summary>
      /// <value>HyperCubePager.</value>
      public HyperCubePager HyperCubePager => _hyperCubePager ?? (_hyperCubePager = GetHyperCubePager("/qHyperCubeDef"));

      /// <summary>
      /// Override the implementation of the OnGetLayout to return an instance of the generated type.
      /// </summary>
      protected override GenericObjectLayout OnGetLayoutAsync(Response response) => OnGetLayoutAsync<BarchartLayout>(response);

      /// <summary>
      /// Override the implementation of the OnGetProperties to return an instance of the generated type.
      /// </summary>
      protected override GenericObjectProperties OnGetPropertiesAsync(Response response) => OnGetPropertiesAsync<BarchartProperties>(response);

      /// <summary>
      /// Tracks disposal so that extra Dispose calls never reach the base again.
      /// </summary>
      private bool _disposed;

      protected override void Dispose(bool disposing)
      {
         // Any call after the first one returns here.
         if (_disposed)
            return;

         // The flag is set before base.Dispose, so a throwing base call is not repeated on a
         // retry.
         _disposed = true;
         base.Dispose(disposing);
      }
      /// <summary>
      /// Reads "qReturn" as a Barchart, so callers get the typed master object.
      /// </summary>
      protected override GenericObject OnGetMasterObjectAsync(Response response)
      {
         return response.Result<Barchart>("qReturn");
      }
   }
}
