using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using Garvovex.Engine;
using Garvovex.Engine.Extensions;

namespace SelneTro.Client.Visualizations.MapComponents
{
    /// <summary>
    /// Base for every map layer. Subclass constructors run after this one, so any default they set
    /// replaces the one given here.
    /// </summary>
    public class Layer : AbstractStructure, ILayer
    {
        public Layer()
        {
            // Polygon by default; the point and polygon3 layers set their own type.
            Set<LayerType>("type", LayerType.Polygon);
            Set<string>("version", "");
            Set<string>("cId", "");
            Set<bool>("show", true);
            // Opacity is expected in 0..1; 1.0 makes a new layer fully opaque.
            Set<float>("opacity", 1.0f);

            // Replaces the empty cId set above, so each new layer gets its own id from GetCid
            // rather than an empty one. Copying a layer keeps that id, so two layers can share it.
            Set<string>("cId", ClientExtension.GetCid());
        }

        /// <summary>
        /// The type of layer. Other types could exist.
        /// </summary>
        [JsonProperty("type")]
        public LayerType Type { get { return Get<LayerType>("type"); } set { Set<LayerType>("type", value); } }

        /// <summary>
        /// Denotes the version of the layer. To be used when defining queries.
        /// </summary>
        [JsonProperty("version")]
        public string Version { get { return Get<string>("version"); } set { Set<string>("version", value); } }

        /// <summary>
        /// Identifier of a constant to be used as a key when retrieving server data.
        /// Identifies a Layer between the client and the server.
        /// </summary>
        [JsonProperty("cId")]
        public string CId { get { return Get<string>("cId"); } set { Set<string>("cId", value); } }

        /// <summary>
        /// Toggles the layer's visibility
        /// </summary>
        [JsonProperty("show")]
        public bool Show { get { return Get<bool>("show"); } set { Set<bool>("show", value); } }

        /// <summary>
        /// 0-1. Used to set the layer's opacity.
        /// </summary>
        [JsonProperty("opacity")]
        public float Opacity { get { return Get<float>("opacity"); } set { Set<float>("opacity", value); } }
    }
    /// <summary>
    /// Properties-side list object for a map layer, paired with MapListObject on the layout side
    /// through the attribute name.
    /// </summary>
    [PropertiesFor("SelneTro.Client.Visualizations.MapComponents.MapListObject")]
    public class MapListObjectDef : ListObjectDef, IMapListObjectDef
    {
        public MapListObjectDef()
        {
            // Starts empty rather than null, so Expressions can be enumerated without a null
            // check.
            Set<IEnumerable<ListObjectExpressionDef>>("qExpressions", Enumerable.Empty<ListObjectExpressionDef>());
        }

        /// <summary>
        /// Contains a dimension and optionally up to two measures.
        /// </summary>
        [JsonProperty("qExpressions")]
        public IEnumerable<ListObjectExpressionDef>  Expressions{ get {return Get<IEnumerable<ListObjectExpressionDef>>("qExpressions");} set { Set<IEnumerable<ListObjectExpressionDef>>("qExpressions", value); } }
    }
    /// <summary>
    /// Properties-side expression that adds geoType and projection to the engine's list-object
    /// expression. Both start as empty strings.
    /// </summary>
    [PropertiesFor("SelneTro.Client.Visualizations.MapComponents.ListObjectExpression")]
    public class ListObjectExpressionDef : NxListObjectExpressionDef, IListObjectExpressionDef
    {
        public ListObjectExpressionDef()
        {
            Set<string>("geoType", "");
            Set<string>("projection", "");
        }

        [JsonProperty("geoType")]
        public string  GeoType{ get {return Get<string>("geoType");} set { Set<string>("geoType", value); } }

        /// <summary>
        /// Projection definition.
        /// </summary>
        [JsonProperty("projection")]
        public string  Projection{ get {return Get<string>("projection");} set { Set<string>("projection", value); } }
    }

    /// <summary>
    /// Defines a <see cref="PolygonLayer"/>.
    /// </summary>
    public class PolygonLayer : Layer, IPolygonLayer
    {
        /// <summary>
        /// Carries no PropertiesFor attribute, unlike the other layer definitions in this file.
        /// </summary>
        public PolygonLayer()
        {
            // Each layer gets its own list-object definition, so editing one layer's fields never
            // touches another layer's.
            Set<MapListObjectDef>("qListObjectDef", new MapListObjectDef());
        }

        /// <summary>
        /// The definition of the list object defining this layer. This holds the fields (The analysis dimensions) used to build the layer as well as region specification.
        /// </summary>
        [JsonProperty("qListObjectDef")]
        public MapListObjectDef  ListObjectDef{ get {return Get<MapListObjectDef>("qListObjectDef");} set { Set<MapListObjectDef>("qListObjectDef", value); } }
    }
    /// <summary>
    /// Properties side of PointLayer. Where both classes have a key, they use the same name, but
    /// customMin and customMax differ in type between them.
    /// </summary>
    [PropertiesFor("SelneTro.Client.Visualizations.MapComponents.PointLayer")]
    public class PointLayerDef : Layer, IPointLayerDef
    {
        public PointLayerDef()
        {
            Set<LayerType>("type", LayerType.Point);
            // A fresh hypercube definition per instance, not shared between layers.
            Set<VisualizationHyperCubeDef>("qHyperCubeDef", new VisualizationHyperCubeDef());
            Set<bool>("useSize", true);
            // Default upper bubble size of 8.
            Set<int>("bubbleSizes", 8);
            // Empty rather than null, so the sequence can be enumerated without a check.
            Set<IEnumerable<int>>("rangeBubbleSizes", Enumerable.Empty<int>());
            Set<bool>("autoMinMax", true);
            // Bubble bounds start at 0 and 10 as expression containers. The layout side reads the
            // same keys as doubles.
            Set<ValueExpressionContainer>("customMin", new ValueExpressionContainer(0));
            Set<ValueExpressionContainer>("customMax", new ValueExpressionContainer(10));
        }

        /// <summary>
        /// Defines the hypercube used used to create this layer. 
        /// Let unset to use the layout's hypercube..
        /// </summary>
        [JsonProperty("qHyperCubeDef")]
        public VisualizationHyperCubeDef  HyperCubeDef{ get {return Get<VisualizationHyperCubeDef>("qHyperCubeDef");} set { Set<VisualizationHyperCubeDef>("qHyperCubeDef", value); } }

        /// <summary>
        /// Toggles display of bubble size.
        /// </summary>
        [JsonProperty("useSize")]
        public bool  UseSize{ get {return Get<bool>("useSize");} set { Set<bool>("useSize", value); } }

        /// <summary>
        /// Decides the maximum size of the bubbles.
        /// </summary>
        [JsonProperty("bubbleSizes")]
        public int  BubbleSizes{ get {return Get<int>("bubbleSizes");} set { Set<int>("bubbleSizes", value); } }

        /// <summary>
        /// Not in use
        /// </summary>
        [JsonProperty("rangeBubbleSizes")]
        public IEnumerable<int>  RangeBubbleSizes{ get {return Get<IEnumerable<int>>("rangeBubbleSizes");} set { Set<IEnumerable<int>>("rangeBubbleSizes", value); } }

        /// <summary>
        /// Toggles automatic determination of maximum size of bubbles.
        /// </summary>
        [JsonProperty("autoMinMax")]
        public bool  AutoMinMax{ get {return Get<bool>("autoMinMax");} set { Set<bool>("autoMinMax", value); } }

        /// <summary>
        /// Contains an expression deciding the minimum size of bubbles. ValueExpressionContainer
        /// </summary>
        [JsonProperty("customMin")]
        public ValueExpressionContainer  CustomMin{ get {return Get<ValueExpressionContainer>("customMin");} set { Set<ValueExpressionContainer>("customMin", value); } }

        /// <summary>
        /// Contains an expression deciding the maximum size of bubbles. ValueExpressionContainer
        /// </summary>
        [JsonProperty("customMax")]
        public ValueExpressionContainer  CustomMax{ get {return Get<ValueExpressionContainer>("customMax");} set { Set<ValueExpressionContainer>("customMax", value); } }
    }
    /// <summary>
    /// Properties side of Polygon3Layer. It holds two separate hypercube definitions: one on the
    /// layer and one inside geodata.
    /// </summary>
    [PropertiesFor("SelneTro.Client.Visualizations.MapComponents.Polygon3Layer")]
    public class Polygon3LayerDef : Layer, IPolygon3LayerDef
    {
        public Polygon3LayerDef()
        {
            Set<LayerType>("type", LayerType.Polygon3);
            // This hypercube belongs to the layer itself. It is separate from the one created
            // inside Polygon3LayerGeodataDef.
            Set<VisualizationHyperCubeDef>("qHyperCubeDef", new VisualizationHyperCubeDef());
            Set<Polygon3LayerGeodataDef>("geodata", new Polygon3LayerGeodataDef());
            // Empty until a measure is assigned.
            Set<string>("measureDef", "");
            Set<bool>("showExcluded", true);
        }

        /// <summary>
        /// Defines the hypercube used used to create this layer. 
        /// Let unset to use the layout's hypercube..
        /// </summary>
        [JsonProperty("qHyperCubeDef")]
        public VisualizationHyperCubeDef  HyperCubeDef{ get {return Get<VisualizationHyperCubeDef>("qHyperCubeDef");} set { Set<VisualizationHyperCubeDef>("qHyperCubeDef", value); } }

        /// <summary>
        /// Contains map data definition.
        /// </summary>
        [JsonProperty("geodata")]
        public Polygon3LayerGeodataDef  Geodata{ get {return Get<Polygon3LayerGeodataDef>("geodata");} set { Set<Polygon3LayerGeodataDef>("geodata", value); } }

        /// <summary>
        /// Defines the Value property of the hypercube below.
        /// </summary>
        [JsonProperty("measureDef")]
        public string  MeasureDef{ get {return Get<string>("measureDef");} set { Set<string>("measureDef", value); } }

        /// <summary>
        /// Toggles display of map objects not represented by the hypercube. Not in use, always use true.
        /// </summary>
        [JsonProperty("showExcluded")]
        public bool  ShowExcluded{ get {return Get<bool>("showExcluded");} set { Set<bool>("showExcluded", value); } }
    }

    /// <summary>
    /// Wrapper around the hypercube definition that supplies geodata for a Polygon3LayerDef.
    /// </summary>
    [PropertiesFor("SelneTro.Client.Visualizations.MapComponents.Polygon3LayerGeodata")]
    public class Polygon3LayerGeodataDef : AbstractStructure, IPolygon3LayerGeodataDef
    {
        public Polygon3LayerGeodataDef()
        {
            Set<VisualizationHyperCubeDef>("qHyperCubeDef", new VisualizationHyperCubeDef());
        }

        [JsonProperty("qHyperCubeDef")]
        public VisualizationHyperCubeDef  HyperCubeDef{ get {return Get<VisualizationHyperCubeDef>("qHyperCubeDef");} set { Set<VisualizationHyperCubeDef>("qHyperCubeDef", value); } }
    }
    /// <summary>
    /// Layout counterpart of MapListObjectDef. Expressions is virtual so subclasses can override
    /// how it is read.
    /// </summary>
    [LayoutFor("SelneTro.Client.Visualizations.MapComponents.MapListObjectDef")]
    public class MapListObject : ListObject, IMapListObject
    {
        public MapListObject()
        {
            // Empty rather than null, matching the properties side.
            Set<IEnumerable<ListObjectExpression>>("qExpressions", Enumerable.Empty<ListObjectExpression>());
        }

        /// <summary>
        /// Contains a dimension and optionally up to two measures.
        /// </summary>
        [JsonProperty("qExpressions")]
        public virtual IEnumerable<ListObjectExpression>  Expressions{ get {return Get<IEnumerable<ListObjectExpression>>("qExpressions");} set { Set<IEnumerable<ListObjectExpression>>("qExpressions", value); } }
    }
    /// <summary>
    /// Layout form of ListObjectExpressionDef. It uses the same keys and the same empty defaults.
    /// </summary>
    [LayoutFor("SelneTro.Client.Visualizations.MapComponents.ListObjectExpressionDef")]
    public class ListObjectExpression : NxListObjectExpression, IListObjectExpression
    {
        public ListObjectExpression()
        {
            Set<string>("geoType", "");
            Set<string>("projection", "");
        }

        [JsonProperty("geoType")]
        public string  GeoType{ get {return Get<string>("geoType");} set { Set<string>("geoType", value); } }

        /// <summary>
        /// Projection definition.
        /// </summary>
        [JsonProperty("projection")]
        public string  Projection{ get {return Get<string>("projection");} set { Set<string>("projection", value); } }
    }
    /// <summary>
    /// Layout side of PointLayerDef. It carries a computed qHyperCube instead of qHyperCubeDef, and
    /// reads customMin and customMax as doubles.
    /// </summary>
    [LayoutFor("SelneTro.Client.Visualizations.MapComponents.PointLayerDef")]
    public class PointLayer : Layer, IPointLayer
    {
        public PointLayer()
        {
            Set<LayerType>("type", LayerType.Point);
            Set<bool>("useSize", true);
            Set<int>("bubbleSizes", 8);
            Set<IEnumerable<int>>("rangeBubbleSizes", Enumerable.Empty<int>());
            Set<bool>("autoMinMax", true);
            Set<ValueExpressionContainer>("customMin", new ValueExpressionContainer(0));
            Set<ValueExpressionContainer>("customMax", new ValueExpressionContainer(10));
            // The hypercube is set last. No other default here depends on it.
            Set<VisualizationHyperCube>("qHyperCube", new VisualizationHyperCube());
        }

        /// <summary>
        /// Toggles display of bubble size.
        /// </summary>
        [JsonProperty("useSize")]
        public bool  UseSize{ get {return Get<bool>("useSize");} set { Set<bool>("useSize", value); } }

        /// <summary>
        /// Decides the maximum size of the bubbles.
        /// </summary>
        [JsonProperty("bubbleSizes")]
        public int  BubbleSizes{ get {return Get<int>("bubbleSizes");} set { Set<int>("bubbleSizes", value); } }

        /// <summary>
        /// Not in use
        /// </summary>
        [JsonProperty("rangeBubbleSizes")]
        public IEnumerable<int>  RangeBubbleSizes{ get {return Get<IEnumerable<int>>("rangeBubbleSizes");} set { Set<IEnumerable<int>>("rangeBubbleSizes", value); } }

        /// <summary>
        /// Toggles automatic determination of maximum size of bubbles.
        /// </summary>
        [JsonProperty("autoMinMax")]
        public bool  AutoMinMax{ get {return Get<bool>("autoMinMax");} set { Set<bool>("autoMinMax", value); } }

        /// <summary>
        /// Contains an expression deciding the minimum size of bubbles.
        /// </summary>
        [JsonProperty("customMin")]
        public double  CustomMin{ get {return Get<double>("customMin");} set { Set<double>("customMin", value); } }

        /// <summary>
        /// Contains an expression deciding the maximum size of bubbles.
        /// </summary>
        [JsonProperty("customMax")]
        public double  CustomMax{ get {return Get<double>("customMax");} set { Set<double>("customMax", value); } }

        /// <summary>
        /// Layout hypercube, in place of the definition held by PointLayerDef.
        /// </summary>
        [JsonProperty("qHyperCube")]
        public VisualizationHyperCube  HyperCube{ get {return Get<VisualizationHyperCube>("qHyperCube");} set { Set<VisualizationHyperCube>("qHyperCube", value); } }
    }
    /// <summary>
    /// Layout counterpart of Polygon3LayerGeodataDef, holding the resulting hypercube.
    /// </summary>
    [LayoutFor("SelneTro.Client.Visualizations.MapComponents.Polygon3LayerGeodataDef")]
    public class Polygon3LayerGeodata : AbstractStructure, IPolygon3LayerGeodata
    {
        public Polygon3LayerGeodata()
        {
            Set<VisualizationHyperCube>("qHyperCube", new VisualizationHyperCube());
        }

        [JsonProperty("qHyperCube")]
        public VisualizationHyperCube  HyperCube{ get {return Get<VisualizationHyperCube>("qHyperCube");} set { Set<VisualizationHyperCube>("qHyperCube", value); } }
    }

    /// <summary>
    /// Layout side of Polygon3LayerDef. It has one hypercube of its own plus the one inside
    /// geodata.
    /// </summary>
    [LayoutFor("SelneTro.Client.Visualizations.MapComponents.Polygon3LayerDef")]
    public class Polygon3Layer : Layer, IPolygon3Layer
    {
        public Polygon3Layer()
        {
            Set<LayerType>("type", LayerType.Polygon3);
            // geodata carries its own hypercube, separate from the layer's qHyperCube set below.
            Set<Polygon3LayerGeodata>("geodata", new Polygon3LayerGeodata());
            Set<string>("measureDef", "");
            Set<bool>("showExcluded", true);
            Set<VisualizationHyperCube>("qHyperCube", new VisualizationHyperCube());
        }

        /// <summary>
        /// Contains map data definition.
        /// </summary>
        [JsonProperty("geodata")]
        public Polygon3LayerGeodata  Geodata{ get {return Get<Polygon3LayerGeodata>("geodata");} set { Set<Polygon3LayerGeodata>("geodata", value); } }

        /// <summary>
        /// Defines the Value property of the hypercube below.
        /// </summary>
        [JsonProperty("measureDef")]
        public string  MeasureDef{ get {return Get<string>("measureDef");} set { Set<string>("measureDef", value); } }

        /// <summary>
        /// Toggles displayingmap objects not represented by the hypercube. Not in use, always use true.
        /// </summary>
        [JsonProperty("showExcluded")]
        public bool  ShowExcluded{ get {return Get<bool>("showExcluded");} set { Set<bool>("showExcluded", value); } }

        [JsonProperty("qHyperCube")]
        public VisualizationHyperCube  HyperCube{ get {return Get<VisualizationHyperCube>("qHyperCube");} set { Set<VisualizationHyperCube>("qHyperCube", value); } }
    }
}
