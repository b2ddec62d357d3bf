using Garvovex.Engine;
using Garvovex.Engine.Communication.IO;
using System.Threading.Tasks;

namespace SelneTro.Client.Visualizations
{
   /// <summary>
   /// Typed wrapper for objects registered as "widget". The Properties and Layout casts rely on the
   /// overrides below producing WidgetProperties and WidgetLayout.
   /// </summary>
   public class Widget : VisualizationBase, IWidget
   {
      /// <summary>
      /// Used for registering qType widget
      /// </summary>
      static Widget()
      {
         // The static constructor runs once, before the first use of Widget, and registers this
         // class under the "widget" subtype string.
         RegisterQixSubTypeInternal<Widget>("widget");
      }

      /// <summary>
      /// Created on the first read of HyperCubePager and reused after that. The lazy assignment is
      /// not synchronized, so concurrent first reads may each build a pager.
      /// </summary>
      private HyperCubePager _hyperCubePager;

      /// <summary>
      /// Constructor of a Garvovex Associative Engine Visualization
      /// </summary>
      /// <param name="handle">The handle.</param>
      public Widget(int handle) : base(handle) { }

      /// <summary>
      /// Gets or sets Properties of a Visualization
      /// </summary>
      public new WidgetProperties Properties { get => (WidgetProperties)base.Properties; set => base.Properties = value; }

      /// <summary>
      /// Gets Layout
      /// </summary>
      public new WidgetLayout Layout => (WidgetLayout)base.Layout;

      /// <summary>
      /// Gets properties of a  Visualization.
      /// </summary>
      public new Task<WidgetProperties> GetPropertiesAsync() => base.GetPropertiesAsync().ContinueWith(task => (WidgetProperties)task.Result);

      /// <summary>
      /// Gets the layout of a  Visualization.
      /// </summary>
      public new Task<WidgetLayout> GetLayoutAsync() => base.GetLayoutAsync().ContinueWith(task => (WidgetLayout)task.Result);


      /// <summary>
      /// Gets the HyperCube Pager.
      /// </summary>
      /// <value>HyperCubePager.</value>
      public HyperCubePager HyperCubePager => _hyperCubePager ?? (_hyperCubePager = GetHyperCubePager("/qHyperCubeDef"));

      /// <summary>
      /// Override the implementation of the OnGetLayout to return an instance of the generated type.
      /// </summary>
      protected override GenericObjectLayout OnGetLayoutAsync(Response response) => OnGetLayoutAsync<WidgetLayout>(response);

      /// <summary>
      /// Override the implementation of the OnGetProperties to return an instance of the generated type.
      /// </summary>
      protected override GenericObjectProperties OnGetPropertiesAsync(Response response) => OnGetPropertiesAsync<WidgetProperties>(response);

      /// <summary>
      /// Tracks disposal so that repeated Dispose calls reach the base only once.
      /// </summary>
      private bool _disposed;

      protected override void Dispose(bool disposing)
      {
         // A second or later call returns here without calling the base again.
         if (_disposed)
            return;

         // The flag is set before the base call, so even if base.Dispose throws, a retry will not
         // repeat it.
         _disposed = true;
         base.Dispose(disposing);
      }
      /// <summary>
      /// Reads the "qReturn" field of the response as a Widget, so the master object comes back as
      /// this typed class.
      /// </summary>
      protected override GenericObject OnGetMasterObjectAsync(Response response)
      {
         return response.Result<Widget>("qReturn");
      }
   }
}
