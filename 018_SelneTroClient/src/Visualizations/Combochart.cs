using Garvovex.Engine;
using Garvovex.Engine.Communication.IO;
using System.Threading.Tasks;

namespace SelneTro.Client.Visualizations
{
   /// <summary>
   /// Typed wrapper for objects registered as "combochart". The Properties and Layout casts hold
   /// only because the overrides below create CombochartProperties and CombochartLayout.
   /// </summary>
   public class Combochart : VisualizationBase, ICombochart
   {
      /// <summary>
      /// Used for registering qType combochart
      /// </summary>
      static Combochart()
      {
         // The static constructor runs once, before Combochart is first used, and registers this
         // class under the "combochart" subtype string.
         RegisterQixSubTypeInternal<Combochart>("combochart");
      }

      /// <summary>
      /// Filled on the first read of HyperCubePager and reused afterwards. There is no lock, so
      /// simultaneous first reads can each build their own pager.
      /// </summary>
      private HyperCubePager _hyperCubePager;

      /// <summary>
      /// Constructor of a Garvovex Associative Engine Visualization
      /// </summary>
      /// <param name="handle">The handle.</param>
      public Combochart(int handle) : base(handle) { }

      /// <summary>
      /// Gets or sets Properties of a Visualization
      /// </summary>
      public new CombochartProperties Properties { get => (CombochartProperties)base.Properties; set => base.Properties = value; }

      /// <summary>
      /// Gets Layout
      /// </summary>
      public new CombochartLayout Layout => (CombochartLayout)base.Layout;

      /// <summary>
      /// Gets properties of a  Visualization.
      /// </summary>
      public new Task<CombochartProperties> GetPropertiesAsync() => base.GetPropertiesAsync().ContinueWith(task => (CombochartProperties)task.Result);

      /// <summary>
      /// Gets the layout of a  Visualization.
      /// </summary>
      public new Task<CombochartLayout> GetLayoutAsync() => base.GetLayoutAsync().ContinueWith(task => (CombochartLayout)task.Result);


      /// <summary>
      /// Gets the HyperCube Pager.
      /// </summary>
      /// <value>HyperCubePager.</value>
      public HyperCubePager HyperCubePager => _hyperCubePager ?? (_hyperCubePager = GetHyperCubePager("/qHyperCubeDef"));

      /// <summary>
      /// Override the implementation of the OnGetLayout to return an instance of the generated type.
      /// </summary>
      protected override GenericObjectLayout OnGetLayoutAsync(Response response) => OnGetLayoutAsync<CombochartLayout>(response);

      /// <summary>
      /// Override the implementation of the OnGetProperties to return an instance of the generated type.
      /// </summary>
      protected override GenericObjectProperties OnGetPropertiesAsync(Response response) => OnGetPropertiesAsync<CombochartProperties>(response);

      /// <summary>
      /// Tracks disposal so that repeated Dispose calls pass to the base only once.
      /// </summary>
      private bool _disposed;

      protected override void Dispose(bool disposing)
      {
         // Any later call returns here.
         if (_disposed)
            return;

         // The flag is set before the base call, so a failure inside base.Dispose is not repeated
         // on a retry.
         _disposed = true;
         base.Dispose(disposing);
      }
      /// <summary>
      /// Reads "qReturn" as a Combochart, so the master object comes back as this typed class.
      /// </summary>
      protected override GenericObject OnGetMasterObjectAsync(Response response)
      {
         return response.Result<Combochart>("qReturn");
      }
   }
}
