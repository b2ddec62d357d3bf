using Garvovex.Engine;
using Garvovex.Engine.Communication.IO;
using System.Threading.Tasks;

namespace SelneTro.Client.Visualizations
{
   /// <summary>
   /// Typed wrapper for objects registered as "distributionplot". The Properties and Layout casts
   /// rely on the overrides below returning DistributionplotProperties and DistributionplotLayout.
   /// </summary>
   public class Distributionplot : VisualizationBase, IDistributionplot
   {
      /// <summary>
      /// Used for registering qType distributionplot
      /// </summary>
      static Distributionplot()
      {
         // The static constructor runs once, before Distributionplot is first used, and registers
         // this class under the "distributionplot" subtype string.
         RegisterQixSubTypeInternal<Distributionplot>("distributionplot");
      }

      /// <summary>
      /// Created lazily on the first HyperCubePager read, then cached. The null-check assignment is
      /// not synchronized, so concurrent first reads may create more than one pager.
      /// </summary>
      private HyperCubePager _hyperCubePager;

      /// <summary>
      /// Constructor of a Garvovex Associative Engine Visualization
      /// </summary>
      /// <param name="handle">The handle.</param>
      public Distributionplot(int handle) : base(handle) { }

      /// <summary>
      /// Gets or sets Properties of a Visualization
      /// </summary>
      public new DistributionplotProperties Properties { get => (DistributionplotProperties)base.Properties; set => base.Properties = value; }

      /// <summary>
      /// Gets Layout
      /// </summary>
      public new DistributionplotLayout Layout => (DistributionplotLayout)base.Layout;

      /// <summary>
      /// Gets properties of a  Visualization.
      /// </summary>
      public new Task<DistributionplotProperties> GetPropertiesAsync() => base.GetPropertiesAsync().ContinueWith(task => (DistributionplotProperties)task.Result);

      /// <summary>
      /// Gets the layout of a  Visualization.
      /// </summary>
      public new Task<DistributionplotLayout> GetLayoutAsync() => base.GetLayoutAsync().ContinueWith(task => (DistributionplotLayout)task.Result);


      /// <summary>
      /// Gets the HyperCube Pager.
      /// </summary>
      /// <value>HyperCubePager.</value>
      public HyperCubePager HyperCubePager => _hyperCubePager ?? (_hyperCubePager = GetHyperCubePager("/qHyperCubeDef"));

      /// <summary>
      /// Override the implementation of the OnGetLayout to return an instance of the generated type.
      /// </summary>
      protected override GenericObjectLayout OnGetLayoutAsync(Response response) => OnGetLayoutAsync<DistributionplotLayout>(response);

      /// <summary>
      /// Override the implementation of the OnGetProperties to return an instance of the generated type.
      /// </summary>
      protected override GenericObjectProperties OnGetPropertiesAsync(Response response) => OnGetPropertiesAsync<DistributionplotProperties>(response);

      /// <summary>
      /// Tracks disposal so that extra Dispose calls never reach the base again.
      /// </summary>
      private bool _disposed;

      protected override void Dispose(bool disposing)
      {
         // Calls after the first return here without reaching the base.
         if (_disposed)
            return;

         // The flag is set before base.Dispose, so if the base call throws, a retry will not run
         // it again.
         _disposed = true;
         base.Dispose(disposing);
      }
      /// <summary>
      /// Reads "qReturn" as a Distributionplot, so the master object comes back typed.
      /// </summary>
      protected override GenericObject OnGetMasterObjectAsync(Response response)
      {
         return response.Result<Distributionplot>("qReturn");
      }
   }
}
