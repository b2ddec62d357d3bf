using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Garvovex.Engine;
using Garvovex.Engine.Communication;
using SelneTro.Client.Snapshot;

namespace SelneTro.Client.Storytelling
{
    /// <summary>
    /// A slide of a story: a generic object whose children are its slide items.
    /// </summary>
    [Obsolete("Storytelling related classes will be removed from this SDK in future releases. Use GenericObject and AbstractStructure to interact with this client functionality.")]
    public class Slide : GenericObject, ISlide
    {
        public enum TextType
        {
            Title,
            Paragraph
        }

        public enum Shapes
        {
            Circle
        }

        /// <summary>
        /// Runs once, before the first Slide is created or any static member is used. It registers
        /// this class under "slide".
        /// </summary>
        static Slide()
        {
            RegisterQixSubTypeInternal<Slide>("slide");
        }

        public Slide(int handle) : base(handle)
        {
        }

        /// <summary>
        /// Hides the base member: through a GenericObject reference the base one is used. The cast
        /// throws if the properties are not SlideProperties.
        /// </summary>
        public new SlideProperties Properties
        {
            get { return (SlideProperties)base.Properties; }
            set { base.Properties = value; }
        }

        public new SlideLayout Layout => (SlideLayout)base.Layout;

        public new Task<SlideProperties> GetPropertiesAsync()
        {
            // task.Result rethrows a fault wrapped in an AggregateException.
            return base.GetPropertiesAsync().ContinueWith(task => (SlideProperties)task.Result);
        }

        public new Task<SlideLayout> GetLayoutAsync()
        {
            return base.GetLayoutAsync().ContinueWith(task => (SlideLayout)task.Result);
        }

        [Obsolete("Use layout reference: Layout.Rank")]
        public float Rank => Layout.Rank;

        [Obsolete("Use layout reference: Layout.Info")]
        public NxInfo NxInfo => Layout.Info;

        [Obsolete("Use layout reference: Layout.Meta")]
        public NxMeta NxMeta => Layout.Meta;

        [Obsolete("Use layout reference: Layout.Error")]
        public NxLayoutErrors NxLayoutErrors => Layout.Error;

        [Obsolete("Use layout reference: Layout.SelectionInfo")]
        public NxSelectionInfo NxSelectionInfo => Layout.SelectionInfo;

        /// <summary>
        /// The connection comes from the layout, read as an AbstractStructure.
        /// </summary>
        [Obsolete("Use layout reference: Layout.Session")]
        public GarvovexConnection GarvovexConnection => ((AbstractStructure)Layout).Session;

        [Obsolete("Use layout reference: Layout.ChildList.Items")]
        public IEnumerable<SlideChildListContainer> Items => Layout.ChildList.Items;

        public ISlideItem GetSlideItem(string id)
        {
            // Blocks until the item arrives or the session's token is cancelled.
            return GarvovexConnection.AwaitResponse(GetSlideItemAsync(id), "GetSlideItem", Session.CancellationToken);
        }

        public Task<ISlideItem> GetSlideItemAsync(string id)
        {
            return GetSlideItemAsync(null, id);
        }

        public Task<ISlideItem> GetSlideItemAsync(AsyncHandle asyncHandle, string id)
        {
            // The item is read from "qReturn" as a SlideItem.
            return GetChildAsync<ISlideItem>(asyncHandle, response => response.Result<SlideItem>("qReturn"), id);
        }

        public ISlideItem CreateSlideItem(string id = null, SlideItemProperties properties = null)
        {
            return GarvovexConnection.AwaitResponse(CreateSlideItemAsync(id, properties), "CreateSlideItem", Session.CancellationToken);
        }

        public Task<ISlideItem> CreateSlideItemAsync(string id = null, SlideItemProperties properties = null)
        {
            return CreateSlideItemAsync(null, id, properties);
        }

        /// <summary>
        /// The item's id is the given one (or that of its properties) without spaces; its type is
        /// "slideitem".
        /// </summary>
        public Task<ISlideItem> CreateSlideItemAsync(AsyncHandle asyncHandle, string id = null, SlideItemProperties properties = null)
        {
            // Each step fills in only what is missing, so the caller's properties are changed in
            // place.
            properties = properties ?? new SlideItemProperties();
            properties.Info = properties.Info ?? new NxInfo();
            // An id already on the properties wins over the argument, and spaces are removed: "my
            // item" becomes "myitem". Null stays null.
            properties.Info.Id = (properties.Info.Id ?? id)?.Replace(" ", "");
            properties.Info.Type = properties.Info.Type ?? "slideitem";
            // The slide's own properties are passed along as the parent's.
            return CreateChildAsync<SlideItem>(asyncHandle, OnCreateChildAsync<SlideItem>, properties, Properties)
                .ContinueWith(task => (ISlideItem)task.Result);
        }

        public ISlideItem CreateSnapshotSlideItem(string id = null, SlideItemProperties properties = null)
        {
            // Without properties, snapshot item properties are built from this id.
            return CreateSlideItem(id, properties ?? CreateSnapshotSlideItemProperties(id));
        }

        public bool DestroySlideItem(string id)
        {
            return GarvovexConnection.AwaitResponse(DestroySlideItemAsync(id), "DestroySlideItem", Session.CancellationToken);
        }

        public Task<bool> DestroySlideItemAsync(string id)
        {
            // Returns the engine's answer on whether the child was destroyed.
            return DestroyChildAsync(id, null);
        }

        /// <summary>
        /// Lazy: each enumeration reads Layout and fetches every child again. A child that is not
        /// an ISlideItem comes out as null.
        /// </summary>
        public IEnumerable<ISlideItem> SlideItems => Items.Select(item => GetChild(item.Info.Id) as ISlideItem);

        public IEnumerator<ISlideItem> GetEnumerator()
        {
            return SlideItems.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        public SlideItemProperties CreateTextSlideItemProperties(string id = null, TextType type = TextType.Title, string text = "")
        {
            // The visualization type is the enum name in lower case: Title gives "title",
            // Paragraph gives "paragraph".
            var properties = NewSlideItemProperties(id, "text", type.ToString().ToLowerInvariant());
            properties.Style.Text = text;
            return properties;
        }

        public SlideItemProperties CreateShapeSlideItemProperties(string id = null, Shapes type = Shapes.Circle, string color = "#000000")
        {
            // Circle gives the visualization type "circle".
            var properties = NewSlideItemProperties(id, "shape", type.ToString().ToLowerInvariant());
            properties.Style.Color = color;
            return properties;
        }

        public SlideItemProperties CreateImageSlideItemProperties(string id = null, string pathAndImage = "")
        {
            // An image has no visualization type; its URL goes into the source path.
            var properties = NewSlideItemProperties(id, "image", null);
            properties.SrcPath = new StaticContentUrlContainerDef { StaticContentUrlDef = new StaticContentUrlDef { Url = pathAndImage } };
            return properties;
        }

        public SlideItemProperties CreateSnapshotSlideItemProperties(string id = null, string snapshotId = null)
        {
            var properties = NewSlideItemProperties(id, "snapshot", null);
            // The embedded snapshot is referred to only by its id and the type "snapshot".
            properties.EmbeddedSnapshotDef = new SnapshotProperties { Info = new NxInfo { Id = snapshotId, Type = "snapshot" } };
            return properties;
        }

        private static SlideItemProperties NewSlideItemProperties(string id, string visualization, string visualizationType)
        {
            // Position and Style are never null here, so the callers above can set Style members
            // directly.
            return new SlideItemProperties
            {
                Info = new NxInfo { Id = id, Type = "slideitem" },
                Visualization = visualization,
                VisualizationType = visualizationType,
                Position = new SlidePosition(),
                Style = new SlideStyle()
            };
        }

        /// <summary>
        /// These overrides make engine responses come back as slide types: the layout, the
        /// properties, the child as SlideItem and the master as Slide.
        /// </summary>
        protected override GenericObjectLayout OnGetLayoutAsync(Garvovex.Engine.Communication.IO.Response response)
        {
            return OnGetLayoutAsync<SlideLayout>(response);
        }

        protected override GenericObjectProperties OnGetPropertiesAsync(Garvovex.Engine.Communication.IO.Response response)
        {
            return OnGetPropertiesAsync<SlideProperties>(response);
        }

        protected override GenericObject OnGetChildAsync(Garvovex.Engine.Communication.IO.Response response)
        {
            return response.Result<SlideItem>("qReturn");
        }

        protected override GenericObject OnGetMasterObjectAsync(Garvovex.Engine.Communication.IO.Response response)
        {
            return response.Result<Slide>("qReturn");
        }
    }
}
