/*
 * Declares the JSON-mapped contracts for stories, slides and slide items, and for the list
 * structures that hold them. Newtonsoft JsonProperty attributes map each member to its wire key.
 * Many Properties or Def interfaces are paired with a Layout or view interface through
 * PropertiesFor and LayoutFor attributes that name the counterpart type. Data reaches callers
 * through nested chains, for example story layout, then child list, then container entry, then the
 * Data view with its rank. The object interfaces IStory, ISlide, ISlideItem and IStoryList expose
 * Properties, Layout and their async getters, plus deprecated getters whose Obsolete messages name
 * the matching Layout member. Every interface here carries an Obsolete attribute, so any use
 * raises a compiler warning.
 */
namespace SelneTro.Client.Storytelling
{
    using global::System;
    using global::System.Collections;
    using global::System.Collections.Generic;
    using global::System.Linq;
    using global::System.Threading.Tasks;
    using global::Newtonsoft.Json;
    using global::SelneTro.JsonRpc;
    using global::Garvovex.Engine;
    using global::Garvovex.Engine.Communication;
    using SelneTro.Client.Snapshot;

    #region Storytelling related Interfaces
    // Below listed interfaces exist as part of the Storytelling related 
    // functionality in SelneTro. Marked as deprecated as Storytelling 
    // related functionality will be removed from this SDK in future 
    // releases. 
    [Obsolete("Storytelling related classes will be removed from this SDK in future releases. Use GenericObject and AbstractStructure to interact with this client functionality.")]
    public interface ISlideChildListContainer : INxContainerEntry, IAbstractStructure
    {
        /// <summary>
        /// Each slide child-list entry carries the item's view fields (title, ratio, position,
        /// style and the rest) under the key qData, next to whatever the entry inherits from
        /// INxContainerEntry.
        /// </summary>
        [JsonProperty("qData")]
        SlideItemObjectView Data { get; set; }
    }

    /// <summary>
    /// The LayoutFor and PropertiesFor arguments are full type names in plain strings. The compiler
    /// will not flag them if a paired class is renamed or moved, so the string must be edited by
    /// hand to keep the pair linked.
    /// </summary>
    [Obsolete("Storytelling related classes will be removed from this SDK in future releases. Use GenericObject and AbstractStructure to interact with this client functionality.")]
    [LayoutFor("SelneTro.Client.Storytelling.SlideChildListDef")]
    public interface ISlideChildList : IChildList, IAbstractStructure
    {
        /// <summary>
        /// Items are typed as the concrete SlideChildListContainer class rather than
        /// ISlideChildListContainer, so an implementation must supply that class. If qItems is
        /// absent from the JSON, Newtonsoft leaves this property unset.
        /// </summary>
        [JsonProperty("qItems")]
        IEnumerable<SlideChildListContainer> Items { get; set; }
    }

    /// <summary>
    /// Definition counterpart of ISlideChildList. Its per-item view definition has only string
    /// members, while the layout's entries carry the typed SlideItemObjectView.
    /// </summary>
    [Obsolete("Storytelling related classes will be removed from this SDK in future releases. Use GenericObject and AbstractStructure to interact with this client functionality.")]
    [PropertiesFor("SelneTro.Client.Storytelling.SlideChildList")]
    public interface ISlideChildListDef : IChildListDef, IAbstractStructure
    {
        /// <summary>
        /// Uses the same qData key as ISlideChildListContainer.Data, but holds the Def type instead
        /// of the typed view.
        /// </summary>
        [JsonProperty("qData")]
        SlideItemObjectViewDef Data { get; set; }
    }

    /// <summary>
    /// Story-level counterpart of ISlideChildList. It lists the slides of a story, and each entry's
    /// payload is a SlideObjectView that carries only a rank.
    /// </summary>
    [Obsolete("Storytelling related classes will be removed from this SDK in future releases. Use GenericObject and AbstractStructure to interact with this client functionality.")]
    [LayoutFor("SelneTro.Client.Storytelling.StoryChildListDef")]
    public interface IStoryChildList : IChildList, IAbstractStructure
    {
        /// <summary>
        /// Concrete StoryChildListContainer elements, following the same pattern as
        /// ISlideChildList.Items.
        /// </summary>
        [JsonProperty("qItems")]
        IEnumerable<StoryChildListContainer> Items { get; set; }
    }

    /// <summary>
    /// One entry in a story's child list. Its qData view exposes the slide's rank.
    /// </summary>
    [Obsolete("Storytelling related classes will be removed from this SDK in future releases. Use GenericObject and AbstractStructure to interact with this client functionality.")]
    public interface IStoryChildListContainer : INxContainerEntry, IAbstractStructure
    {
        /// <summary>
        /// Here the rank is a float. On the definition side, in SlideObjectViewDef, the same key is
        /// a string.
        /// </summary>
        [JsonProperty("qData")]
        SlideObjectView Data { get; set; }
    }

    /// <summary>
    /// Definition side of the story child list. It is paired with IStoryChildList only through the
    /// type-name string in PropertiesFor.
    /// </summary>
    [Obsolete("Storytelling related classes will be removed from this SDK in future releases. Use GenericObject and AbstractStructure to interact with this client functionality.")]
    [PropertiesFor("SelneTro.Client.Storytelling.StoryChildList")]
    public interface IStoryChildListDef : IChildListDef, IAbstractStructure
    {
        /// <summary>
        /// SlideObjectViewDef declares rank as a string, unlike the float in SlideObjectView. A
        /// value copied between the two needs an explicit conversion.
        /// </summary>
        [JsonProperty("qData")]
        SlideObjectViewDef Data { get; set; }
    }

    // Storytelling related classes will be removed from this SDK in future releases. Use GenericObject and AbstractStructure to interact with this client functionality. 
    [Obsolete("Storytelling related classes will be removed from this SDK in future releases. Use GenericObject and AbstractStructure to interact with this client functionality.")]
    public partial interface ISlide : IGenericObject, IEnumerable<ISlideItem>
    {
        /// <summary>
        /// Takes the same optional id and properties arguments as the CreateSlideItem overloads
        /// that ISlide also declares.
        /// </summary>
        [Obsolete("Storytelling related functionality will be removed from this SDK in future releases. Use GenericObject and AbstractStructure to interact with this client functionality.")]
        ISlideItem CreateSnapshotSlideItem(string id = null, SlideItemProperties properties = null);
        /// <summary>
        /// Removes the slide item named by id and reports the outcome as a bool.
        /// </summary>
        [Obsolete("Storytelling related functionality will be removed from this SDK in future releases. Use GenericObject and AbstractStructure to interact with this client functionality.")]
        bool DestroySlideItem(string id);
        [Obsolete("Storytelling related functionality will be removed from this SDK in future releases. Use GenericObject and AbstractStructure to interact with this client functionality.")]
        System.Threading.Tasks.Task<bool> DestroySlideItemAsync(string id);
        /// <summary>
        /// The slide is itself IEnumerable&lt;ISlideItem&gt;, so items can be reached by iterating
        /// the slide and also through this property. Nothing in the interface ties the two to the
        /// same sequence.
        /// </summary>
        [Obsolete("Storytelling related functionality will be removed from this SDK in future releases. Use GenericObject and AbstractStructure to interact with this client functionality.")]
        IEnumerable<ISlideItem> SlideItems { get; }
        /// <summary>
        /// Builds properties for a text item without creating the item. With no arguments, id is
        /// null, type is Slide.TextType.Title and text is an empty string.
        /// </summary>
        [Obsolete("Storytelling related functionality will be removed from this SDK in future releases. Use GenericObject and AbstractStructure to interact with this client functionality.")]
        SlideItemProperties CreateTextSlideItemProperties(string id = null, Slide.TextType type = Slide.TextType.Title, string text = "");
        /// <summary>
        /// With no arguments this yields a Slide.Shapes.Circle with color "#000000" and a null id.
        /// Color is a plain string, and nothing here checks its format.
        /// </summary>
        [Obsolete("Storytelling related functionality will be removed from this SDK in future releases. Use GenericObject and AbstractStructure to interact with this client functionality.")]
        SlideItemProperties CreateShapeSlideItemProperties(string id = null, Slide.Shapes type = Slide.Shapes.Circle, string color = "#000000");
        /// <summary>
        /// pathAndImage defaults to an empty string, and id defaults to null.
        /// </summary>
        [Obsolete("Storytelling related functionality will be removed from this SDK in future releases. Use GenericObject and AbstractStructure to interact with this client functionality.")]
        SlideItemProperties CreateImageSlideItemProperties(string id = null, string pathAndImage = "");
        /// <summary>
        /// snapshotId defaults to null. The item properties hold an embedded snapshot under
        /// qEmbeddedSnapshotDef as SnapshotProperties.
        /// </summary>
        [Obsolete("Storytelling related functionality will be removed from this SDK in future releases. Use GenericObject and AbstractStructure to interact with this client functionality.")]
        SlideItemProperties CreateSnapshotSlideItemProperties(string id = null, string snapshotId = null);
        /// <summary>
        /// Properties, GetPropertiesAsync, GetLayoutAsync and Layout carry no Obsolete attribute on
        /// this interface. The deprecated getters' messages point to Layout.
        /// </summary>
        SlideProperties Properties { get; set; }
        /// <summary>
        /// Its Obsolete message names Layout.Rank. ISlideLayout declares rank as a float under the
        /// key rank.
        /// </summary>
        [Obsolete("Use layout reference: Layout.Rank")]
        float Rank { get; }
        [Obsolete("Use layout reference: Layout.Info")]
        NxInfo NxInfo { get; }
        [Obsolete("Use layout reference: Layout.Meta")]
        NxMeta NxMeta { get; }
        /// <summary>
        /// Named NxLayoutErrors here, while the Obsolete message points to Layout.Error.
        /// </summary>
        [Obsolete("Use layout reference: Layout.Error")]
        NxLayoutErrors NxLayoutErrors { get; }
        [Obsolete("Use layout reference: Layout.SelectionInfo")]
        NxSelectionInfo NxSelectionInfo { get; }
        /// <summary>
        /// The Obsolete message points to Layout.Session, not to a member named after the
        /// connection type.
        /// </summary>
        [Obsolete("Use layout reference: Layout.Session")]
        GarvovexConnection GarvovexConnection { get; }
        /// <summary>
        /// Returns concrete SlideChildListContainer entries. The message points to
        /// Layout.ChildList.Items, which is reached through ISlideLayout.ChildList and then
        /// ISlideChildList.Items.
        /// </summary>
        [Obsolete("Use layout reference: Layout.ChildList.Items")]
        IEnumerable<SlideChildListContainer> Items { get; }
        /// <summary>
        /// Async way to read the properties, typed to the concrete SlideProperties class.
        /// </summary>
        System.Threading.Tasks.Task<SlideProperties> GetPropertiesAsync();
        System.Threading.Tasks.Task<SlideLayout> GetLayoutAsync();
        SlideLayout Layout { get; }
    }

    // Storytelling related classes will be removed from this SDK in future releases. Use GenericObject and AbstractStructure to interact with this client functionality. 
    [Obsolete("Storytelling related classes will be removed from this SDK in future releases. Use GenericObject and AbstractStructure to interact with this client functionality.")]
    public interface ISlideItem : IGenericObject
    {
        /// <summary>
        /// ISlideItem uses the same split as ISlide: Properties and Layout carry no Obsolete
        /// attribute, and each obsolete getter's message names the Layout member that holds the
        /// same field.
        /// </summary>
        SlideItemProperties Properties { get; set; }
        /// <summary>
        /// Title is a string on every item interface in this file, including the all-string Def.
        /// </summary>
        [Obsolete("Use layout reference: Layout.Title")]
        string Title { get; }
        /// <summary>
        /// Ratio is a bool here and in ISlideItemLayout, but a string in ISlideItemObjectViewDef.
        /// </summary>
        [Obsolete("Use layout reference: Layout.Ratio")]
        bool Ratio { get; }
        /// <summary>
        /// A SlidePosition whose top, left, width and height are strings and whose z-index is an
        /// int.
        /// </summary>
        [Obsolete("Use layout reference: Layout.Position")]
        SlidePosition Position { get; }
        [Obsolete("Use layout reference: Layout.DataPath")]
        string DataPath { get; }
        /// <summary>
        /// The item exposes StaticContentUrlContainer, while ISlideItemProperties uses
        /// StaticContentUrlContainerDef for the same srcPath key.
        /// </summary>
        [Obsolete("Use layout reference: Layout.SrcPath")]
        StaticContentUrlContainer SrcPath { get; }
        [Obsolete("Use layout reference: Layout.Visualization")]
        string Visualization { get; }
        [Obsolete("Use layout reference: Layout.VisualizationType")]
        string VisualizationType { get; }
        [Obsolete("Use layout reference: Layout.Style")]
        SlideStyle Style { get; }
        /// <summary>
        /// SheetId also appears inside SlideStyle, under its own key path.
        /// </summary>
        [Obsolete("Use layout reference: Layout.SheetId")]
        string SheetId { get; }
        [Obsolete("Use layout reference: Layout.SelectionState")]
        SelectionState SelectionState { get; }
        /// <summary>
        /// The embedded snapshot appears as SnapshotLayout here and as SnapshotProperties on the
        /// properties side, both under qEmbeddedSnapshotDef.
        /// </summary>
        [Obsolete("Use layout reference: Layout.EmbeddedSnapshotDef")]
        SnapshotLayout EmbeddedSnapshotDef { get; }
        [Obsolete("Use layout reference: Layout.Info")]
        NxInfo NxInfo { get; }
        [Obsolete("Use layout reference: Layout.Meta")]
        NxMeta NxMeta { get; }
        [Obsolete("Use layout reference: Layout.Error")]
        NxLayoutErrors NxLayoutErrors { get; }
        [Obsolete("Use layout reference: Layout.SelectionInfo")]
        NxSelectionInfo NxSelectionInfo { get; }
        [Obsolete("Use layout reference: Layout.Session")]
        GarvovexConnection GarvovexConnection { get; }
        /// <summary>
        /// Typed to the concrete SlideItemProperties. It is the async read that matches the
        /// settable Properties above.
        /// </summary>
        System.Threading.Tasks.Task<SlideItemProperties> GetPropertiesAsync();
        System.Threading.Tasks.Task<SlideItemLayout> GetLayoutAsync();
        SlideItemLayout Layout { get; }
    }

    // Storytelling related classes will be removed from this SDK in future releases. Use GenericObject and AbstractStructure to interact with this client functionality. 
    [Obsolete("Storytelling related classes will be removed from this SDK in future releases. Use GenericObject and AbstractStructure to interact with this client functionality.")]
    [PropertiesFor("SelneTro.Client.Storytelling.SlideItemLayout")]
    public interface ISlideItemProperties : IGenericObjectProperties, IAbstractStructure
    {
        /// <summary>
        /// Each member maps to a camelCase JSON key, and the keys match ISlideItemLayout one for
        /// one. A field added here needs the same key there to keep the pair aligned.
        /// </summary>
        [JsonProperty("title")]
        string Title { get; set; }
        [JsonProperty("ratio")]
        bool Ratio { get; set; }
        [JsonProperty("position")]
        SlidePosition Position { get; set; }
        [JsonProperty("dataPath")]
        string DataPath { get; set; }
        /// <summary>
        /// Def type for srcPath. The layout side reads the same key as StaticContentUrlContainer.
        /// </summary>
        [JsonProperty("srcPath")]
        StaticContentUrlContainerDef SrcPath { get; set; }
        [JsonProperty("visualization")]
        string Visualization { get; set; }
        [JsonProperty("visualizationType")]
        string VisualizationType { get; set; }
        /// <summary>
        /// Style is a structured SlideStyle here, but a plain string in ISlideItemObjectViewDef.
        /// </summary>
        [JsonProperty("style")]
        SlideStyle Style { get; set; }
        [JsonProperty("sheetId")]
        string SheetId { get; set; }
        [JsonProperty("selectionState")]
        SelectionState SelectionState { get; set; }
        /// <summary>
        /// The only q-prefixed key among the item fields. It holds the snapshot definition as
        /// SnapshotProperties.
        /// </summary>
        [JsonProperty("qEmbeddedSnapshotDef")]
        SnapshotProperties EmbeddedSnapshotDef { get; set; }
    }

    // Storytelling related classes will be removed from this SDK in future releases. Use GenericObject and AbstractStructure to interact with this client functionality. 
    [Obsolete("Storytelling related classes will be removed from this SDK in future releases. Use GenericObject and AbstractStructure to interact with this client functionality.")]
    [LayoutFor("SelneTro.Client.Storytelling.SlideItemProperties")]
    public interface ISlideItemLayout : IGenericObjectLayout, IAbstractStructure
    {
        /// <summary>
        /// Mirrors ISlideItemProperties key for key. Only srcPath and qEmbeddedSnapshotDef change
        /// type, to StaticContentUrlContainer and SnapshotLayout.
        /// </summary>
        [JsonProperty("title")]
        string Title { get; set; }
        [JsonProperty("ratio")]
        bool Ratio { get; set; }
        [JsonProperty("position")]
        SlidePosition Position { get; set; }
        [JsonProperty("dataPath")]
        string DataPath { get; set; }
        /// <summary>
        /// The non-Def container type, matching ISlideItem.SrcPath.
        /// </summary>
        [JsonProperty("srcPath")]
        StaticContentUrlContainer SrcPath { get; set; }
        [JsonProperty("visualization")]
        string Visualization { get; set; }
        [JsonProperty("visualizationType")]
        string VisualizationType { get; set; }
        [JsonProperty("style")]
        SlideStyle Style { get; set; }
        [JsonProperty("sheetId")]
        string SheetId { get; set; }
        [JsonProperty("selectionState")]
        SelectionState SelectionState { get; set; }
        /// <summary>
        /// SnapshotLayout, the layout form of the SnapshotProperties held on the properties side.
        /// </summary>
        [JsonProperty("qEmbeddedSnapshotDef")]
        SnapshotLayout EmbeddedSnapshotDef { get; set; }
    }

    // Storytelling related classes will be removed from this SDK in future releases. Use GenericObject and AbstractStructure to interact with this client functionality. 
    [Obsolete("Storytelling related classes will be removed from this SDK in future releases. Use GenericObject and AbstractStructure to interact with this client functionality.")]
    [PropertiesFor("SelneTro.Client.Storytelling.SlideItemObjectView")]
    public interface ISlideItemObjectViewDef : IJsonObject, IAbstractStructure
    {
        /// <summary>
        /// Every member of this Def is a string, even ratio, position, srcPath and style, which the
        /// view types as bool, SlidePosition, StaticContentUrlContainer and SlideStyle. It has no
        /// selectionState or qEmbeddedSnapshotDef keys.
        /// </summary>
        [JsonProperty("title")]
        string Title { get; set; }
        /// <summary>
        /// Because this is a string, it cannot be assigned to the bool in ISlideItemObjectView
        /// without a conversion.
        /// </summary>
        [JsonProperty("ratio")]
        string Ratio { get; set; }
        [JsonProperty("position")]
        string Position { get; set; }
        [JsonProperty("dataPath")]
        string DataPath { get; set; }
        [JsonProperty("srcPath")]
        string SrcPath { get; set; }
        [JsonProperty("visualization")]
        string Visualization { get; set; }
        [JsonProperty("visualizationType")]
        string VisualizationType { get; set; }
        [JsonProperty("sheetId")]
        string SheetId { get; set; }
        /// <summary>
        /// Declared after sheetId, unlike in ISlideItemProperties. Key order in the interface does
        /// not change the JSON mapping, which depends on the attribute names.
        /// </summary>
        [JsonProperty("style")]
        string Style { get; set; }
    }

    // Storytelling related classes will be removed from this SDK in future releases. Use GenericObject and AbstractStructure to interact with this client functionality. 
    [Obsolete("Storytelling related classes will be removed from this SDK in future releases. Use GenericObject and AbstractStructure to interact with this client functionality.")]
    [LayoutFor("SelneTro.Client.Storytelling.SlideItemObjectViewDef")]
    public interface ISlideItemObjectView : IJsonObject, IAbstractStructure
    {
        /// <summary>
        /// Typed view of one slide item as it appears inside a slide's child-list entry. It uses
        /// the same keys as the Def, with ratio, position, srcPath and style given their structured
        /// types.
        /// </summary>
        [JsonProperty("title")]
        string Title { get; set; }
        [JsonProperty("ratio")]
        bool Ratio { get; set; }
        /// <summary>
        /// The same SlidePosition type that the item properties and layout use.
        /// </summary>
        [JsonProperty("position")]
        SlidePosition Position { get; set; }
        [JsonProperty("dataPath")]
        string DataPath { get; set; }
        [JsonProperty("srcPath")]
        StaticContentUrlContainer SrcPath { get; set; }
        [JsonProperty("visualization")]
        string Visualization { get; set; }
        [JsonProperty("visualizationType")]
        string VisualizationType { get; set; }
        [JsonProperty("sheetId")]
        string SheetId { get; set; }
        /// <summary>
        /// Structured SlideStyle, against the string in the Def.
        /// </summary>
        [JsonProperty("style")]
        SlideStyle Style { get; set; }
    }

    // Storytelling related classes will be removed from this SDK in future releases. Use GenericObject and AbstractStructure to interact with this client functionality. 
    [Obsolete("Storytelling related classes will be removed from this SDK in future releases. Use GenericObject and AbstractStructure to interact with this client functionality.")]
    [PropertiesFor("SelneTro.Client.Storytelling.SlideLayout")]
    public interface ISlideProperties : IGenericObjectProperties, IAbstractStructure
    {
        /// <summary>
        /// Definition for the slide's child list. ISlideLayout exposes the matching list under
        /// qChildList.
        /// </summary>
        [JsonProperty("qChildListDef")]
        SlideChildListDef ChildListDef { get; set; }
        /// <summary>
        /// Rank is a float here and in ISlideLayout, but a string in ISlideObjectViewDef.
        /// </summary>
        [JsonProperty("rank")]
        float Rank { get; set; }
    }

    // Storytelling related classes will be removed from this SDK in future releases. Use GenericObject and AbstractStructure to interact with this client functionality. 
    [Obsolete("Storytelling related classes will be removed from this SDK in future releases. Use GenericObject and AbstractStructure to interact with this client functionality.")]
    [LayoutFor("SelneTro.Client.Storytelling.SlideProperties")]
    public interface ISlideLayout : IGenericObjectLayout, IAbstractStructure
    {
        [JsonProperty("rank")]
        float Rank { get; set; }
        /// <summary>
        /// The path Layout.ChildList.Items, named by ISlide's obsolete Items getter, starts here.
        /// </summary>
        [JsonProperty("qChildList")]
        SlideChildList ChildList { get; set; }       
    }

    // Storytelling related classes will be removed from this SDK in future releases. Use GenericObject and AbstractStructure to interact with this client functionality. 
    [Obsolete("Storytelling related classes will be removed from this SDK in future releases. Use GenericObject and AbstractStructure to interact with this client functionality.")]
    [LayoutFor("SelneTro.Client.Storytelling.SlideObjectViewDef")]
    public interface ISlideObjectView : IJsonObject, IAbstractStructure
    {
        /// <summary>
        /// The only field of the per-slide view inside a story child list.
        /// </summary>
        [JsonProperty("rank")]
        float Rank { get; set; }
    }

    // Storytelling related classes will be removed from this SDK in future releases. Use GenericObject and AbstractStructure to interact with this client functionality. 
    [Obsolete("Storytelling related classes will be removed from this SDK in future releases. Use GenericObject and AbstractStructure to interact with this client functionality.")]
    [PropertiesFor("SelneTro.Client.Storytelling.SlideObjectView")]
    public interface ISlideObjectViewDef : IJsonObject, IAbstractStructure
    {
        /// <summary>
        /// A string-typed rank. No conversion to the float of ISlideObjectView is declared here.
        /// </summary>
        [JsonProperty("rank")]
        string Rank { get; set; }
    }
    // Storytelling related classes will be removed from this SDK in future releases. Use GenericObject and AbstractStructure to interact with this client functionality. 
    [Obsolete("Storytelling related classes will be removed from this SDK in future releases. Use GenericObject and AbstractStructure to interact with this client functionality.")]
    public interface ISlidePosition : IAbstractStructure
    {
        /// <summary>
        /// All four extents are strings, so this interface enforces no numeric range or unit.
        /// </summary>
        [JsonProperty("top")]
        string Top { get; set; }
        [JsonProperty("left")]
        string Left { get; set; }
        [JsonProperty("width")]
        string Width { get; set; }
        [JsonProperty("height")]
        string Height { get; set; }
        /// <summary>
        /// The JSON key contains a hyphen, which a C# identifier cannot hold, so the attribute maps
        /// it to ZIndex. It is the only numeric member here.
        /// </summary>
        [JsonProperty("z-index")]
        int ZIndex { get; set; }
    }

    // Storytelling related classes will be removed from this SDK in future releases. Use GenericObject and AbstractStructure to interact with this client functionality. 
    [Obsolete("Storytelling related classes will be removed from this SDK in future releases. Use GenericObject and AbstractStructure to interact with this client functionality.")]
    public interface ISlideStyle : IAbstractStructure
    {
        /// <summary>
        /// SheetId also sits directly on the item properties and layout, under a separate key.
        /// </summary>
        [JsonProperty("sheetId")]
        string SheetId { get; set; }
        [JsonProperty("parent")]
        string Parent { get; set; }
        [JsonProperty("v")]
        string V { get; set; }
        [JsonProperty("classes")]
        string Classes { get; set; }
        [JsonProperty("color")]
        string Color { get; set; }
        /// <summary>
        /// The only bool in ISlideStyle. Every other member is a string.
        /// </summary>
        [JsonProperty("isNew")]
        bool IsNew { get; set; }
        [JsonProperty("text")]
        string Text { get; set; }
        [JsonProperty("id")]
        string Id { get; set; }
    }

    // Storytelling related classes will be removed from this SDK in future releases. Use GenericObject and AbstractStructure to interact with this client functionality. 
    [Obsolete("Storytelling related classes will be removed from this SDK in future releases. Use GenericObject and AbstractStructure to interact with this client functionality.")]
    public interface IStory : IGenericObject, IEnumerable<ISlide>
    {
        /// <summary>Deprecating client specific functionality. Use GenericObject methods.</summary>
        [Obsolete("Deprecating client specific functionality. Use GenericObject methods.")]
        [VisualizationExtension("slide", MethodType.Sync)]
        ISlide GetSlide(string id);
        /// <summary>Deprecating client specific functionality. Use GenericObject methods.</summary>
        [Obsolete("Deprecating client specific functionality. Use GenericObject methods.")]
        [VisualizationExtension("slide", MethodType.Async)]
        System.Threading.Tasks.Task<ISlide> GetSlideAsync(string id);
        /// <summary>Deprecating client specific functionality. Use GenericObject methods.</summary>
        [Obsolete("Deprecating client specific functionality. Use GenericObject methods.")]
        [VisualizationExtension("slide", MethodType.Async)]
        System.Threading.Tasks.Task<ISlide> GetSlideAsync(Garvovex.Engine.AsyncHandle asyncHandle, string id);
        /// <summary>Deprecating client specific functionality. Use GenericObject methods.</summary>
        [Obsolete("Deprecating client specific functionality. Use GenericObject methods.")]
        [VisualizationExtension("slide", MethodType.Async)]
        ISlide CreateSlide(string id = null, SlideProperties properties = null);
        /// <summary>Deprecating client specific functionality. Use GenericObject methods.</summary>
        [Obsolete("Deprecating client specific functionality. Use GenericObject methods.")]
        [VisualizationExtension("slide", MethodType.Async)]
        System.Threading.Tasks.Task<ISlide> CreateSlideAsync(string id = null, SlideProperties properties = null);
        /// <summary>Deprecating client specific functionality. Use GenericObject methods.</summary>
        [Obsolete("Deprecating client specific functionality. Use GenericObject methods.")]
        [VisualizationExtension("slide", MethodType.Async)]
        System.Threading.Tasks.Task<ISlide> CreateSlideAsync(Garvovex.Engine.AsyncHandle asyncHandle, string id = null, SlideProperties properties = null);
        /// <summary>
        /// Removes a slide by id and reports the outcome as a bool. It is the story-level analogue
        /// of ISlide.DestroySlideItem.
        /// </summary>
        [Obsolete("Storytelling related functionality will be removed from this SDK in future releases. Use GenericObject and AbstractStructure to interact with this client functionality.")]
        bool DestroySlide(string id);
        [Obsolete("Storytelling related functionality will be removed from this SDK in future releases. Use GenericObject and AbstractStructure to interact with this client functionality.")]
        System.Threading.Tasks.Task<bool> DestroySlideAsync(string id);
        /// <summary>
        /// Like ISlide, IStory is enumerable over ISlide and also exposes Slides. The interface
        /// alone does not bind them to the same sequence.
        /// </summary>
        [Obsolete("Storytelling related functionality will be removed from this SDK in future releases. Use GenericObject and AbstractStructure to interact with this client functionality.")]
        IEnumerable<ISlide> Slides { get; }
        /// <summary>
        /// Typed to the concrete StoryProperties, which IStoryLayout names through LayoutFor.
        /// </summary>
        StoryProperties Properties { get; set; }
        [Obsolete("Use layout reference: Layout.Rank")]
        float Rank { get; }
        /// <summary>
        /// Also present on IStoryLayout under the key thumbnail, with the same
        /// StaticContentUrlContainer type.
        /// </summary>
        [Obsolete("Use layout reference: Layout.Thumbnail")]
        StaticContentUrlContainer Thumbnail { get; }
        /// <summary>
        /// Unlike ISlide, ISlideItem and IStoryList, which type their meta getter as NxMeta, the
        /// story uses MetaAttributes, matching IStoryLayout.Meta under qMeta.
        /// </summary>
        [Obsolete("Use layout reference: Layout.Meta")]
        MetaAttributes MetaAttributes { get; }
        [Obsolete("Use layout reference: Layout.Info")]
        NxInfo NxInfo { get; }
        [Obsolete("Use layout reference: Layout.Error")]
        NxLayoutErrors NxLayoutErrors { get; }
        [Obsolete("Use layout reference: Layout.SelectionInfo")]
        NxSelectionInfo NxSelectionInfo { get; }
        [Obsolete("Use layout reference: Layout.Session")]
        GarvovexConnection GarvovexConnection { get; }
        /// <summary>
        /// The message points to Layout.ChildList.Items, which is reached through
        /// IStoryLayout.ChildList and then IStoryChildList.Items.
        /// </summary>
        [Obsolete("Use layout reference: Layout.ChildList.Items")]
        IEnumerable<StoryChildListContainer> Items { get; }
        System.Threading.Tasks.Task<StoryProperties> GetPropertiesAsync();
        System.Threading.Tasks.Task<StoryLayout> GetLayoutAsync();
        /// <summary>
        /// Synchronous layout access, typed to the concrete StoryLayout.
        /// </summary>
        StoryLayout Layout { get; }
    }

    // Storytelling related classes will be removed from this SDK in future releases. Use GenericObject and AbstractStructure to interact with this client functionality. 
    [Obsolete("Storytelling related classes will be removed from this SDK in future releases. Use GenericObject and AbstractStructure to interact with this client functionality.")]
    [PropertiesFor("SelneTro.Client.Storytelling.StoryListLayout")]
    public interface IStoryListProperties : IGenericObjectProperties, IAbstractStructure
    {
        /// <summary>
        /// The list of stories is described by StoryObjectViewListDef under qAppObjectListDef.
        /// IStoryListLayout returns the matching list under qAppObjectList.
        /// </summary>
        [JsonProperty("qAppObjectListDef")]
        StoryObjectViewListDef AppObjectListDef { get; set; }
    }

    // Storytelling related classes will be removed from this SDK in future releases. Use GenericObject and AbstractStructure to interact with this client functionality. 
    [Obsolete("Storytelling related classes will be removed from this SDK in future releases. Use GenericObject and AbstractStructure to interact with this client functionality.")]
    [LayoutFor("SelneTro.Client.Storytelling.StoryListProperties")]
    public interface IStoryListLayout : IGenericObjectLayout, IAbstractStructure
    {
        /// <summary>
        /// Its entries are StoryObjectViewListContainer objects, each carrying a StoryObjectView
        /// with rank, description and title.
        /// </summary>
        [JsonProperty("qAppObjectList")]
        StoryObjectViewList AppObjectList { get; set; }
    }

    // Storytelling related classes will be removed from this SDK in future releases. Use GenericObject and AbstractStructure to interact with this client functionality. 
    [Obsolete("Storytelling related classes will be removed from this SDK in future releases. Use GenericObject and AbstractStructure to interact with this client functionality.")]
    [LayoutFor("SelneTro.Client.Storytelling.StoryProperties")]
    public interface IStoryLayout : IGenericObjectLayout, IAbstractStructure
    {
        /// <summary>
        /// A float rank, while the per-slide views use the same rank key for slides.
        /// </summary>
        [JsonProperty("rank")]
        float Rank { get; set; }
        [JsonProperty("thumbnail")]
        StaticContentUrlContainer Thumbnail { get; set; }
        /// <summary>
        /// Holds the story's slides. Each entry is a StoryChildListContainer whose view carries the
        /// slide's rank.
        /// </summary>
        [JsonProperty("qChildList")]
        StoryChildList ChildList { get; set; }
        /// <summary>
        /// Typed MetaAttributes under the key qMeta, the target of IStory's obsolete MetaAttributes
        /// getter.
        /// </summary>
        [JsonProperty("qMeta")]
        MetaAttributes Meta { get; set; }
    }

    /// <summary>
    /// Def side of a story's list view. All three members are strings, while IStoryObjectView types
    /// rank as a float.
    /// </summary>
    [Obsolete("Storytelling related classes will be removed from this SDK in future releases. Use GenericObject and AbstractStructure to interact with this client functionality.")]
    [PropertiesFor("SelneTro.Client.Storytelling.StoryObjectView")]
    public interface IStoryObjectViewDef : IJsonObject, IAbstractStructure
    {
        [JsonProperty("rank")]
        string Rank { get; set; }
        [JsonProperty("description")]
        string Description { get; set; }
        [JsonProperty("title")]
        string Title { get; set; }
    }

    // Storytelling related classes will be removed from this SDK in future releases. Use GenericObject and AbstractStructure to interact with this client functionality. 
    [Obsolete("Storytelling related classes will be removed from this SDK in future releases. Use GenericObject and AbstractStructure to interact with this client functionality.")]
    [LayoutFor("SelneTro.Client.Storytelling.StoryObjectViewDef")]
    public interface IStoryObjectView : IJsonObject, IAbstractStructure
    {
        /// <summary>
        /// Float rank, against the string in IStoryObjectViewDef.
        /// </summary>
        [JsonProperty("rank")]
        float Rank { get; set; }
        [JsonProperty("description")]
        string Description { get; set; }
        [JsonProperty("title")]
        string Title { get; set; }
    }

    /// <summary>
    /// One entry in the story list layout. Its qData holds a StoryObjectView.
    /// </summary>
    [Obsolete("Storytelling related classes will be removed from this SDK in future releases. Use GenericObject and AbstractStructure to interact with this client functionality.")]
    public interface IStoryObjectViewListContainer : INxContainerEntry, IAbstractStructure
    {
        [JsonProperty("qData")]
        StoryObjectView Data { get; set; }
    }

    // Storytelling related classes will be removed from this SDK in future releases. Use GenericObject and AbstractStructure to interact with this client functionality. 
    [Obsolete("Storytelling related classes will be removed from this SDK in future releases. Use GenericObject and AbstractStructure to interact with this client functionality.")]
    public interface IStoryList : IGenericObject
    {
        /// <summary>
        /// IStoryList declares no create, destroy or enumeration members of its own, only
        /// properties, layout and obsolete getters.
        /// </summary>
        StoryListProperties Properties { get; set; }
        [Obsolete("Use layout reference: Layout.Info")]
        NxInfo NxInfo { get; }
        [Obsolete("Use layout reference: Layout.Meta")]
        NxMeta NxMeta { get; }
        [Obsolete("Use layout reference: Layout.Error")]
        NxLayoutErrors NxLayoutErrors { get; }
        [Obsolete("Use layout reference: Layout.SelectionInfo")]
        NxSelectionInfo NxSelectionInfo { get; }
        [Obsolete("Use layout reference: Layout.Session")]
        GarvovexConnection GarvovexConnection { get; }
        /// <summary>
        /// The message points to Layout.AppObjectList.Items, which is reached through
        /// IStoryListLayout.AppObjectList and then IStoryObjectViewList.Items.
        /// </summary>
        [Obsolete("Use layout reference: Layout.AppObjectList.Items")]
        IEnumerable<StoryObjectViewListContainer> Items { get; }
        /// <summary>
        /// Typed to the concrete StoryListProperties, whose layout pair is named by PropertiesFor
        /// on IStoryListProperties.
        /// </summary>
        System.Threading.Tasks.Task<StoryListProperties> GetPropertiesAsync();
        System.Threading.Tasks.Task<StoryListLayout> GetLayoutAsync();
        StoryListLayout Layout { get; }
    }

    // Storytelling related classes will be removed from this SDK in future releases. Use GenericObject and AbstractStructure to interact with this client functionality. 
    [Obsolete("Storytelling related classes will be removed from this SDK in future releases. Use GenericObject and AbstractStructure to interact with this client functionality.")]
    [LayoutFor("SelneTro.Client.Storytelling.StoryObjectViewListDef")]
    public interface IStoryObjectViewList : IAppObjectList, IAbstractStructure
    {
        /// <summary>
        /// Inherits IAppObjectList rather than IChildList, unlike the slide and story child lists.
        /// Like them, it types its entries as a concrete container class.
        /// </summary>
        [JsonProperty("qItems")]
        IEnumerable<StoryObjectViewListContainer> Items { get; set; }
    }
    #endregion
}
