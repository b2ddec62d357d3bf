using Garvovex.Engine;
using Garvovex.Engine.Communication.IO;
using System.Threading.Tasks;

namespace SelneTro.Client.Visualizations
{
   /// <summary>
   /// Typed wrapper for objects registered as "boxplot". Each Properties and Layout cast assumes
   /// the overrides below produced the Boxplot-specific type.
   /// </summary>
   public class Boxplot : VisualizationBase, IBoxplot
   {
      /// <summary>
      /// Used for registering qType boxplot
      /// </summary>
      static Boxplot()
      {
         // The static constructor runs once, before Boxplot is first used, and registers this
         // class under the "boxplot" subtype string.
         RegisterQixSubTypeInternal<Boxplot>("boxplot");
      }


      /// <summary>
      /// Constructor of a Garvovex Associative Engine Visualization
      /// </summary>
      /// <param name="handle">The handle.</param>
      public Boxplot(int handle) : base(handle) { }

      /// <summary>
      /// Gets or sets Properties of a Visualization
      /// </summary>
      public new BoxplotProperties Properties { get => (BoxplotProperties)base.Properties; set => base.Properties = value; }

      /// <summary>
      /// Gets Layout
      /// </summary>
      public new BoxplotLayout Layout => (BoxplotLayout)base.Layout;

      /// <summary>
      /// Gets properties of a  Visualization.
      /// </summary>
      public new Task<BoxplotProperties> GetPropertiesAsync() => base.GetPropertiesAsync().ContinueWith(task => (BoxplotProperties)task.Result);

      /// <summary>
      /// Gets the layout of a  Visualization.
      /// </summary>
      public new Task<BoxplotLayout> GetLayoutAsync() => base.GetLayoutAsync().ContinueWith(task => (BoxplotLayout)task.Result);



      /// <summary>
      /// Override the implementation of the OnGetLayout to return an instance of the generated type.
      /// </summary>
      protected override GenericObjectLayout OnGetLayoutAsync(Response response) => OnGetLayoutAsync<BoxplotLayout>(response);

      /// <summary>
      /// Override the implementation of the OnGetProperties to return an instance of the generated type.
      /// </summary>
      protected override GenericObjectProperties OnGetPropertiesAsync(Response response) => OnGetPropertiesAsync<BoxplotProperties>(response);

      /// <summary>
      /// Tracks disposal so that repeated Dispose calls reach the base only once.
      /// </summary>
      private bool _disposed;

      protected override void Dispose(bool disposing)
      {
         // Calls after the first return here without reaching the base.
         if (_disposed)
            return;

         // The flag is set first, so a throwing base.Dispose is not re-entered on a retry.
         _disposed = true;
         base.Dispose(disposing);
      }
      /// <summary>
      /// Reads "qReturn" as a Boxplot, so the master object comes back typed.
      /// </summary>
      protected override GenericObject OnGetMasterObjectAsync(Response response)
      {
         return response.Result<Boxplot>("qReturn");
      }
   }
}
