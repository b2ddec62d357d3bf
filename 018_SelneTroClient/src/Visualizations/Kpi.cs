using Garvovex.Engine;
using Garvovex.Engine.Communication.IO;
using System.Threading.Tasks;

namespace SelneTro.Client.Visualizations
{
   /// <summary>
   /// Typed wrapper for objects registered as "kpi". The Properties and Layout casts rely on the
   /// overrides below returning KpiProperties and KpiLayout.
   /// </summary>
   public class Kpi : VisualizationBase, IKpi
   {
      /// <summary>
      /// Used for registering qType kpi
      /// </summary>
      static Kpi()
      {
         // The static constructor runs once, before Kpi is first used, and registers this class
         // under the "kpi" subtype string.
         RegisterQixSubTypeInternal<Kpi>("kpi");
      }

      /// <summary>
      /// Created on the first read of HyperCubePager and cached after that. The unsynchronized
      /// assignment lets parallel first reads create separate pagers.
      /// </summary>
      private HyperCubePager _hyperCubePager;

      /// <summary>
      /// Constructor of a Garvovex Associative Engine Visualization
      /// </summary>
      /// <param name="handle">The handle.</param>
      public Kpi(int handle) : base(handle) { }

      /// <summary>
      /// Gets or sets Properties of a Visualization
      /// </summary>
      public new KpiProperties Properties { get => (KpiProperties)base.Properties; set => base.Properties = value; }

      /// <summary>
      /// Gets Layout
      /// </summary>
      public new KpiLayout Layout => (KpiLayout)base.Layout;

      /// <summary>
      /// Gets properties of a  Visualization.
      /// </summary>
      public new Task<KpiProperties> GetPropertiesAsync() => base.GetPropertiesAsync().ContinueWith(task => (KpiProperties)task.Result);

      /// <summary>
      /// Gets the layout of a  Visualization.
      /// </summary>
      public new Task<KpiLayout> GetLayoutAsync() => base.GetLayoutAsync().ContinueWith(task => (KpiLayout)task.Result);


      /// <summary>
      /// Gets the HyperCube Pager.
      /// </summary>
      /// <value>HyperCubePager.</value>
      public HyperCubePager HyperCubePager => _hyperCubePager ?? (_hyperCubePager = GetHyperCubePager("/qHyperCubeDef"));

      /// <summary>
      /// Override the implementation of the OnGetLayout to return an instance of the generated type.
      /// </summary>
      protected override GenericObjectLayout OnGetLayoutAsync(Response response) => OnGetLayoutAsync<KpiLayout>(response);

      /// <summary>
      /// Override the implementation of the OnGetProperties to return an instance of the generated type.
      /// </summary>
      protected override GenericObjectProperties OnGetPropertiesAsync(Response response) => OnGetPropertiesAsync<KpiProperties>(response);

      /// <summary>
      /// Tracks disposal so that extra Dispose calls do not reach the base again.
      /// </summary>
      private bool _disposed;

      protected override void Dispose(bool disposing)
      {
         // Calls after the first return here without reaching the base.
         if (_disposed)
            return;

         // The flag is set first, so a throwing base.Dispose is not repeated on a retry.
         _disposed = true;
         base.Dispose(disposing);
      }
      /// <summary>
      /// Reads "qReturn" as a Kpi, so the master object comes back as this typed class.
      /// </summary>
      protected override GenericObject OnGetMasterObjectAsync(Response response)
      {
         return response.Result<Kpi>("qReturn");
      }
   }
}
