using Garvovex.Engine;
using Garvovex.Engine.Communication.IO;
using System.Threading.Tasks;

namespace SelneTro.Client.Visualizations
{
   /// <summary>
   /// Typed wrapper for objects registered as "piechart". The Properties and Layout casts depend on
   /// the overrides below producing PiechartProperties and PiechartLayout.
   /// </summary>
   public class Piechart : VisualizationBase, IPiechart
   {
      /// <summary>
      /// Used for registering qType piechart
      /// </summary>
      static Piechart()
      {
         // The static constructor runs once, before Piechart is first used, and registers this
         // class under the "piechart" subtype string.
         RegisterQixSubTypeInternal<Piechart>("piechart");
      }

      /// <summary>
      /// Built on the first read of HyperCubePager and cached afterwards. There is no lock, so
      /// parallel first reads may each create a pager.
      /// </summary>
      private HyperCubePager _hyperCubePager;

      /// <summary>
      /// Constructor of a Garvovex Associative Engine Visualization
      /// </summary>
      /// <param name="handle">The handle.</param>
      public Piechart(int handle) : base(handle) { }

      /// <summary>
      /// Gets or sets Properties of a Visualization
      /// </summary>
      public new PiechartProperties Properties { get => (PiechartProperties)base.Properties; set => base.Properties = value; }

      /// <summary>
      /// Gets Layout
      /// </summary>
      public new PiechartLayout Layout => (PiechartLayout)base.Layout;

      /// <summary>
      /// Gets properties of a  Visualization.
      /// </summary>
      public new Task<PiechartProperties> GetPropertiesAsync() => base.GetPropertiesAsync().ContinueWith(task => (PiechartProperties)task.Result);

      /// <summary>
      /// Gets the layout of a  Visualization.
      /// </summary>
      public new Task<PiechartLayout> GetLayoutAsync() => base.GetLayoutAsync().ContinueWith(task => (PiechartLayout)task.Result);


      /// <summary>
      /// Gets the HyperCube Pager.
      /// </summary>
      /// <value>HyperCubePager.</value>
      public HyperCubePager HyperCubePager => _hyperCubePager ?? (_hyperCubePager = GetHyperCubePager("/qHyperCubeDef"));

      /// <summary>
      /// Override the implementation of the OnGetLayout to return an instance of the generated type.
      /// </summary>
      protected override GenericObjectLayout OnGetLayoutAsync(Response response) => OnGetLayoutAsync<PiechartLayout>(response);

      /// <summary>
      /// Override the implementation of the OnGetProperties to return an instance of the generated type.
      /// </summary>
      protected override GenericObjectProperties OnGetPropertiesAsync(Response response) => OnGetPropertiesAsync<PiechartProperties>(response);

      /// <summary>
      /// Tracks disposal so that extra Dispose calls never reach the base again.
      /// </summary>
      private bool _disposed;

      protected override void Dispose(bool disposing)
      {
         // Calls after the first return here without reaching the base.
         if (_disposed)
            return;

         // The flag is set before the base call, so a failing base.Dispose is not re-entered on a
         // retry.
         _disposed = true;
         base.Dispose(disposing);
      }
      /// <summary>
      /// Reads "qReturn" as a Piechart, so the master object comes back typed.
      /// </summary>
      protected override GenericObject OnGetMasterObjectAsync(Response response)
      {
         return response.Result<Piechart>("qReturn");
      }
   }
}
