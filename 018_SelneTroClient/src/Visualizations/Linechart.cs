using Garvovex.Engine;
using Garvovex.Engine.Communication.IO;
using System.Threading.Tasks;

namespace SelneTro.Client.Visualizations
{
   /// <summary>
   /// Typed wrapper for objects registered as "linechart". The Properties and Layout casts assume
   /// the overrides below create LinechartProperties and LinechartLayout.
   /// </summary>
   public class Linechart : VisualizationBase, ILinechart
   {
      /// <summary>
      /// Used for registering qType linechart
      /// </summary>
      static Linechart()
      {
         // The static constructor runs once, before Linechart is first used, and registers this
         // class under the "linechart" subtype string.
         RegisterQixSubTypeInternal<Linechart>("linechart");
      }

      /// <summary>
      /// Set on the first read of HyperCubePager and reused after that. Nothing synchronizes it, so
      /// concurrent first reads can each build a pager.
      /// </summary>
      private HyperCubePager _hyperCubePager;

      /// <summary>
      /// Constructor of a Garvovex Associative Engine Visualization
      /// </summary>
      /// <param name="handle">The handle.</param>
      public Linechart(int handle) : base(handle) { }

      /// <summary>
      /// Gets or sets Properties of a Visualization
      /// </summary>
      public new LinechartProperties Properties { get => (LinechartProperties)base.Properties; set => base.Properties = value; }

      /// <summary>
      /// Gets Layout
      /// </summary>
      public new LinechartLayout Layout => (LinechartLayout)base.Layout;

      /// <summary>
      /// Gets properties of a  Visualization.
      /// </summary>
      public new Task<LinechartProperties> GetPropertiesAsync() => base.GetPropertiesAsync().ContinueWith(task => (LinechartProperties)task.Result);

      /// <summary>
      /// Gets the layout of a  Visualization.
      /// </summary>
      public new Task<LinechartLayout> GetLayoutAsync() => base.GetLayoutAsync().ContinueWith(task => (LinechartLayout)task.Result);


      /// <summary>
      /// Gets the HyperCube Pager.
      /// </summary>
      /// <value>HyperCubePager.</value>
      public HyperCubePager HyperCubePager => _hyperCubePager ?? (_hyperCubePager = GetHyperCubePager("/qHyperCubeDef"));

      /// <summary>
      /// Override the implementation of the OnGetLayout to return an instance of the generated type.
      /// </summary>
      protected override GenericObjectLayout OnGetLayoutAsync(Response response) => OnGetLayoutAsync<LinechartLayout>(response);

      /// <summary>
      /// Override the implementation of the OnGetProperties to return an instance of the generated type.
      /// </summary>
      protected override GenericObjectProperties OnGetPropertiesAsync(Response response) => OnGetPropertiesAsync<LinechartProperties>(response);

      /// <summary>
      /// Tracks disposal so that repeated Dispose calls reach the base only once.
      /// </summary>
      private bool _disposed;

      protected override void Dispose(bool disposing)
      {
         // Any call after the first returns here.
         if (_disposed)
            return;

         // The flag is set before base.Dispose, so a throwing base call is not repeated on a
         // retry.
         _disposed = true;
         base.Dispose(disposing);
      }
      /// <summary>
      /// Reads "qReturn" as a Linechart, so callers get the typed master object.
      /// </summary>
      protected override GenericObject OnGetMasterObjectAsync(Response response)
      {
         return response.Result<Linechart>("qReturn");
      }
   }
}
