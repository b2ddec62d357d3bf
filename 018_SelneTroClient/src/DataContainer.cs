using System;
using System.Collections.Generic;
using System.Linq;

namespace SelneTro.Client
{
    /// <summary>
    /// Container of app data (dimensions, measures, expressions and fields) that may be passed to a VisualizationFactory.
    /// As of 11.37 this class is DEPRECATED. Please use Connection.CreateGenericObject(GenericObjectProperties) instead.
    /// </summary>
    [Obsolete("Use GenericObjectProperties.")]
    public abstract class DataContainer
    {
        /// <summary>
        /// The four collections are stored as given, not copied. A caller that later changes its
        /// own list, or passes a lazy query, changes what this container reports, and a lazy query
        /// runs again on every read.
        /// </summary>
        private IEnumerable<IAppField> _fields;
        private IEnumerable<IDimension> _dimensions;
        private IEnumerable<IMeasure> _measures;
        private IEnumerable<string> _expressions;

        /// <summary>
        /// Measures.
        /// </summary>
        [Obsolete("Class is obsolete. Use GenericObjectProperties.")]
        public IEnumerable<IMeasure> Measures
        {
            get { return _measures; }
            // Null is replaced by an empty sequence, so Measures never returns null once the
            // object is built. Consumers can enumerate without checking.
            set { _measures = value ?? Enumerable.Empty<IMeasure>(); }
        }

        /// <summary>
        /// Expressions as strings.
        /// </summary>
        [Obsolete("Class is obsolete. Use GenericObjectProperties.")]
        public IEnumerable<string> Expressions
        {
            get { return _expressions; }
            // Same rule as Measures: assigning null stores an empty sequence instead.
            set { _expressions = value ?? Enumerable.Empty<string>(); }
        }

        /// <summary>
        /// Dimensions.
        /// </summary>
        [Obsolete("Class is obsolete. Use GenericObjectProperties.")]
        public IEnumerable<IDimension> Dimensions
        {
            get { return _dimensions; }
            // Same rule as Measures: assigning null stores an empty sequence instead.
            set { _dimensions = value ?? Enumerable.Empty<IDimension>(); }
        }

        /// <summary>
        /// Fields.
        /// </summary>
        [Obsolete("Class is obsolete. Use GenericObjectProperties.")]
        public IEnumerable<IAppField> Fields
        {
            get { return _fields; }
            // Same rule as Measures: assigning null stores an empty sequence instead.
            set { _fields = value ?? Enumerable.Empty<IAppField>(); }
        }

        /// <summary>
        /// Instantiate a new container containing app data (dimensions, measures, expressions and fields) that may be passed to a VisualizationFactory.
        /// As of 11.37 this class is DEPRECATED. Please use Connection.CreateGenericObject(GenericObjectProperties) instead.
        /// </summary>
        [Obsolete("Class is obsolete. Use GenericObjectProperties.")]
        protected DataContainer(IEnumerable<IDimension> dimensions = null, IEnumerable<IMeasure> measures = null, IEnumerable<IAppField> fields = null, IEnumerable<string> expressionsStr = null)
        {
            // Each omitted argument becomes an empty sequence. For example, passing only
            // dimensions leaves Fields, Measures and Expressions empty rather than null.
            Dimensions = dimensions ?? Enumerable.Empty<IDimension>();
            Fields = fields ?? Enumerable.Empty<IAppField>();
            Measures = measures ?? Enumerable.Empty<IMeasure>();
            Expressions = expressionsStr ?? Enumerable.Empty<string>();
        }

        /// <summary>
        /// Instantiate a new container containing app data (dimensions, measures, expressions and fields) that may be passed to a VisualizationFactory.
        /// As of 11.37 this class is DEPRECATED. Please use Connection.CreateGenericObject(GenericObjectProperties) instead.
        /// </summary>
        [Obsolete("Class is obsolete. Use GenericObjectProperties.")]
        protected DataContainer()
        {
            // The parameterless constructors of the derived chart containers come here, so all
            // four collections start empty.
            Dimensions = Enumerable.Empty<IDimension>();
            Fields = Enumerable.Empty<IAppField>();
            Measures = Enumerable.Empty<IMeasure>();
            Expressions = Enumerable.Empty<string>();
        }
    }

    /// <summary>
    /// Container of app data (measures, expressions) that may be passed to a VisualizationFactory.
    /// As of 11.37 this class is DEPRECATED. Please use Connection.CreateGenericObject(GenericObjectProperties) instead.
    /// </summary>
    [Obsolete("Use GenericObjectProperties.")]
    public abstract class MeasureDataContainer
    {
        /// <summary>
        /// Stored as given, not copied, like the fields of DataContainer.
        /// </summary>
        private IEnumerable<IMeasure> _measures;
        private IEnumerable<string> _expressions;

        /// <summary>
        /// Measures.
        /// </summary>
        [Obsolete("Class is obsolete. Use GenericObjectProperties.")]
        public IEnumerable<IMeasure> Measures
        {
            get { return _measures; }
            // Null is replaced by an empty sequence, so Measures is never null after construction.
            set { _measures = value ?? Enumerable.Empty<IMeasure>(); }
        }

        /// <summary>
        /// Expressions as strings.
        /// </summary>
        [Obsolete("Class is obsolete. Use GenericObjectProperties.")]
        public IEnumerable<string> Expressions
        {
            get { return _expressions; }
            // Null is replaced by an empty sequence, so Expressions is never null after
            // construction.
            set { _expressions = value ?? Enumerable.Empty<string>(); }
        }

        /// <summary>
        /// Instantiate a new container containing app data (measures, expressions) that may be passed to a VisualizationFactory.
        /// As of 11.37 this class is DEPRECATED. Please use Connection.CreateGenericObject(GenericObjectProperties) instead.
        /// </summary>
        [Obsolete("Class is obsolete. Use GenericObjectProperties.")]
        protected MeasureDataContainer(IEnumerable<IMeasure> measures = null, IEnumerable<string> expressionsStr = null)
        {
            // An omitted argument becomes an empty sequence, so KPI, gauge and text containers
            // never start with null collections.
            Measures = measures ?? Enumerable.Empty<IMeasure>();
            Expressions = expressionsStr ?? Enumerable.Empty<string>();
        }

        /// <summary>
        /// Instantiate a new container containing app data (measures, expressions) that may be passed to a VisualizationFactory.
        /// As of 11.37 this class is DEPRECATED. Please use Connection.CreateGenericObject(GenericObjectProperties) instead.
        /// </summary>
        [Obsolete("Class is obsolete. Use GenericObjectProperties.")]
        protected MeasureDataContainer()
        {
            // The parameterless constructors of KpiDataContainer, GaugeDataContainer and
            // TextImageDataContainer come here.
            Measures = Enumerable.Empty<IMeasure>();
            Expressions = Enumerable.Empty<string>();
        }
    }

    /// <summary>
    /// Container of app data (dimensions and fields) that may be passed to a VisualizationFactory.
    /// As of 11.37 this class is DEPRECATED. Please use Connection.CreateGenericObject(GenericObjectProperties) instead.
    /// </summary>
    [Obsolete("Use GenericObjectProperties.")]
    public abstract class DimensionDataContainer
    {
        /// <summary>
        /// Stored as given, not copied, like the fields of DataContainer.
        /// </summary>
        private IEnumerable<IAppField> _fields;
        private IEnumerable<IDimension> _dimensions;

        /// <summary>
        /// Dimensions.
        /// </summary>
        [Obsolete("Class is obsolete. Use GenericObjectProperties.")]
        public IEnumerable<IDimension> Dimensions
        {
            get { return _dimensions; }
            // Null is replaced by an empty sequence, so Dimensions is never null after
            // construction.
            set { _dimensions = value ?? Enumerable.Empty<IDimension>(); }
        }

        /// <summary>
        /// Fields.
        /// </summary>
        [Obsolete("Class is obsolete. Use GenericObjectProperties.")]
        public IEnumerable<IAppField> Fields
        {
            get { return _fields; }
            // Null is replaced by an empty sequence, so Fields is never null after construction.
            set { _fields = value ?? Enumerable.Empty<IAppField>(); }
        }

        /// <summary>
        /// Instantiate a new container containing app data (dimensions and fields) that may be passed to a VisualizationFactory.
        /// As of 11.37 this class is DEPRECATED. Please use Connection.CreateGenericObject(GenericObjectProperties) instead.
        /// </summary>
        [Obsolete("Class is obsolete. Use GenericObjectProperties.")]
        protected DimensionDataContainer(IEnumerable<IDimension> dimensions = null, IEnumerable<IAppField> fields = null)
        {
            // An omitted argument becomes an empty sequence. FilterpaneDataContainer relies on
            // this for both collections.
            Dimensions = dimensions ?? Enumerable.Empty<IDimension>();
            Fields = fields ?? Enumerable.Empty<IAppField>();
        }

        /// <summary>
        /// Instantiate a new container containing app data (dimensions and fields) that may be passed to a VisualizationFactory.
        /// As of 11.37 this class is DEPRECATED. Please use Connection.CreateGenericObject(GenericObjectProperties) instead.
        /// </summary>
        [Obsolete("Class is obsolete. Use GenericObjectProperties.")]
        protected DimensionDataContainer()
        {
            // The parameterless constructor of FilterpaneDataContainer comes here, so both
            // collections start empty.
            Dimensions = Enumerable.Empty<IDimension>();
            Fields = Enumerable.Empty<IAppField>();
        }
    }

    /// <summary>
    /// Container of app data (dimension or fields) that may be passed to a VisualizationFactory.
    /// As of 11.37 this class is DEPRECATED. Please use Connection.CreateGenericObject(GenericObjectProperties) instead.
    /// </summary>
    [Obsolete("Use GenericObjectProperties.")]
    public class ListboxDataContainer
    {
        /// <summary>
        /// Main Dimension. Specify either a Dimension and a Field in this container.
        /// As of 11.37 this class is DEPRECATED. Please use Connection.CreateGenericObject(GenericObjectProperties) instead.
        /// </summary>
        [Obsolete("Class is obsolete. Use GenericObjectProperties.")]
        public IDimension Dimension { get; set; }
        /// <summary>
        /// Main field. Specify either a Dimension and a Field in this container.
        /// As of 11.37 this class is DEPRECATED. Please use Connection.CreateGenericObject(GenericObjectProperties) instead.
        /// </summary>
        [Obsolete("Class is obsolete. Use GenericObjectProperties.")]
        public IAppField Field { get; set; }

        /// <summary>
        /// Instantiate a container containing app data (dimension or field) that may be passed to a VisualizationFactory.
        /// As of 11.37 this class is DEPRECATED. Please use Connection.CreateGenericObject(GenericObjectProperties) instead.
        /// </summary>
        [Obsolete("Class is obsolete. Use GenericObjectProperties.")]
        public ListboxDataContainer(IDimension dimension = null, IAppField field = null)
        {
            // Unlike the collection containers, null is kept as it is here. Either Dimension or
            // Field may be null, and readers must check both.
            Dimension = dimension;
            Field = field;
        }

        /// <summary>
        /// Instantiate a container containing app data (dimension or field) that may be passed to a VisualizationFactory.
        /// As of 11.37 this class is DEPRECATED. Please use Connection.CreateGenericObject(GenericObjectProperties) instead.
        /// </summary>
        [Obsolete("Class is obsolete. Use GenericObjectProperties.")]
        public ListboxDataContainer()
        {
        }
    }

    /// <summary>
    /// DataContainer holding data specific for barcharts.
    /// As of 11.37 this class is DEPRECATED. Please use Connection.CreateGenericObject(GenericObjectProperties) instead.
    /// </summary>
    [Obsolete("Use GenericObjectProperties.")]
    public class BarchartDataContainer : DataContainer
    {
        /// <summary>
        /// Instantiate a container containing app data.
        /// As of 11.37 this class is DEPRECATED. Please use Connection.CreateGenericObject(GenericObjectProperties) instead.
        /// </summary>
        [Obsolete("Class is obsolete. Use GenericObjectProperties.")]
        public BarchartDataContainer(IEnumerable<IDimension> dimensions = null, IEnumerable<IMeasure> measures = null, IEnumerable<IAppField> fields = null, IEnumerable<string> expressionsStr = null) : base(dimensions, measures, fields, expressionsStr)
        {
        }

        /// <summary>
        /// Instantiate a container containing app data.
        /// As of 11.37 this class is DEPRECATED. Please use Connection.CreateGenericObject(GenericObjectProperties) instead.
        /// </summary>
        [Obsolete("Class is obsolete. Use GenericObjectProperties.")]
        public BarchartDataContainer()
        {
        }
    }

    /// <summary>
    /// DataContainer holding data specific for linecharts.
    /// As of 11.37 this class is DEPRECATED. Please use Connection.CreateGenericObject(GenericObjectProperties) instead.
    /// </summary>
    [Obsolete("Use GenericObjectProperties.")]
    public class LinechartDataContainer : DataContainer
    {
        /// <summary>
        /// Instantiate a container containing app data.
        /// As of 11.37 this class is DEPRECATED. Please use Connection.CreateGenericObject(GenericObjectProperties) instead.
        /// </summary>
        [Obsolete("Class is obsolete. Use GenericObjectProperties.")]
        public LinechartDataContainer(IEnumerable<IDimension> dimensions = null, IEnumerable<IMeasure> measures = null, IEnumerable<IAppField> fields = null, IEnumerable<string> expressionsStr = null) : base(dimensions, measures, fields, expressionsStr)
        {
        }

        /// <summary>
        /// Instantiate a container containing app data.
        /// As of 11.37 this class is DEPRECATED. Please use Connection.CreateGenericObject(GenericObjectProperties) instead.
        /// </summary>
        [Obsolete("Class is obsolete. Use GenericObjectProperties.")]
        public LinechartDataContainer()
        {
        }
    }

    /// <summary>
    /// DataContainer holding data specific for piecharts.
    /// As of 11.37 this class is DEPRECATED. Please use Connection.CreateGenericObject(GenericObjectProperties) instead.
    /// </summary>
    [Obsolete("Use GenericObjectProperties.")]
    public class PiechartDataContainer : DataContainer
    {
        /// <summary>
        /// Instantiate a container containing app data.
        /// As of 11.37 this class is DEPRECATED. Please use Connection.CreateGenericObject(GenericObjectProperties) instead.
        /// </summary>
        [Obsolete("Class is obsolete. Use GenericObjectProperties.")]
        public PiechartDataContainer(IEnumerable<IDimension> dimensions = null, IEnumerable<IMeasure> measures = null, IEnumerable<IAppField> fields = null, IEnumerable<string> expressionsStr = null) : base(dimensions, measures, fields, expressionsStr)
        {
        }

        /// <summary>
        /// Instantiate a container containing app data.
        /// As of 11.37 this class is DEPRECATED. Please use Connection.CreateGenericObject(GenericObjectProperties) instead.
        /// </summary>
        [Obsolete("Class is obsolete. Use GenericObjectProperties.")]
        public PiechartDataContainer()
        {
        }
    }

    /// <summary>
    /// DataContainer holding data specific for scatterplots.
    /// As of 11.37 this class is DEPRECATED. Please use Connection.CreateGenericObject(GenericObjectProperties) instead.
    /// </summary>
    [Obsolete("Use GenericObjectProperties.")]
    public class ScatterplotDataContainer : DataContainer
    {
        /// <summary>
        /// Instantiate a container containing app data.
        /// As of 11.37 this class is DEPRECATED. Please use Connection.CreateGenericObject(GenericObjectProperties) instead.
        /// </summary>
        [Obsolete("Class is obsolete. Use GenericObjectProperties.")]
        public ScatterplotDataContainer(IEnumerable<IDimension> dimensions = null, IEnumerable<IMeasure> measures = null, IEnumerable<IAppField> fields = null, IEnumerable<string> expressionsStr = null) : base(dimensions, measures, fields, expressionsStr)
        {
        }

        /// <summary>
        /// Instantiate a container containing app data.
        /// As of 11.37 this class is DEPRECATED. Please use Connection.CreateGenericObject(GenericObjectProperties) instead.
        /// </summary>
        [Obsolete("Class is obsolete. Use GenericObjectProperties.")]
        public ScatterplotDataContainer()
        {
        }
    }

    /// <summary>
    /// DataContainer holding data specific for pivottables.
    /// As of 11.37 this class is DEPRECATED. Please use Connection.CreateGenericObject(GenericObjectProperties) instead.
    /// </summary>
    [Obsolete("Use GenericObjectProperties.")]
    public class PivottableDataContainer : DataContainer
    {
        /// <summary>
        /// Instantiate a container containing app data.
        /// As of 11.37 this class is DEPRECATED. Please use Connection.CreateGenericObject(GenericObjectProperties) instead.
        /// </summary>
        [Obsolete("Class is obsolete. Use GenericObjectProperties.")]
        public PivottableDataContainer(IEnumerable<IDimension> dimensions = null, IEnumerable<IMeasure> measures = null, IEnumerable<IAppField> fields = null, IEnumerable<string> expressionsStr = null) : base(dimensions, measures, fields, expressionsStr)
        {
        }

        /// <summary>
        /// Instantiate a container containing app data.
        /// As of 11.37 this class is DEPRECATED. Please use Connection.CreateGenericObject(GenericObjectProperties) instead.
        /// </summary>
        [Obsolete("Class is obsolete. Use GenericObjectProperties.")]
        public PivottableDataContainer()
        {
        }
    }

    /// <summary>
    /// DataContainer holding data specific for treemaps.
    /// As of 11.37 this class is DEPRECATED. Please use Connection.CreateGenericObject(GenericObjectProperties) instead.
    /// </summary>
    [Obsolete("Use GenericObjectProperties.")]
    public class TreemapDataContainer : DataContainer
    {
        /// <summary>
        /// Instantiate a container containing app data.
        /// As of 11.37 this class is DEPRECATED. Please use Connection.CreateGenericObject(GenericObjectProperties) instead.
        /// </summary>
        [Obsolete("Class is obsolete. Use GenericObjectProperties.")]
        public TreemapDataContainer(IEnumerable<IDimension> dimensions = null, IEnumerable<IMeasure> measures = null, IEnumerable<IAppField> fields = null, IEnumerable<string> expressionsStr = null) : base(dimensions, measures, fields, expressionsStr)
        {
        }

        /// <summary>
        /// Instantiate a container containing app data.
        /// As of 11.37 this class is DEPRECATED. Please use Connection.CreateGenericObject(GenericObjectProperties) instead.
        /// </summary>
        [Obsolete("Class is obsolete. Use GenericObjectProperties.")]
        public TreemapDataContainer()
        {
        }
    }

    /// <summary>
    /// DataContainer holding data specific for combocharts.
    /// As of 11.37 this class is DEPRECATED. Please use Connection.CreateGenericObject(GenericObjectProperties) instead.
    /// </summary>
    [Obsolete("Use GenericObjectProperties.")]
    public class CombochartDataContainer : DataContainer
    {
        /// <summary>
        /// Instantiate a container containing app data.
        /// As of 11.37 this class is DEPRECATED. Please use Connection.CreateGenericObject(GenericObjectProperties) instead.
        /// </summary>
        [Obsolete("Class is obsolete. Use GenericObjectProperties.")]
        public CombochartDataContainer(IEnumerable<IDimension> dimensions = null, IEnumerable<IMeasure> measures = null, IEnumerable<IAppField> fields = null, IEnumerable<string> expressionsStr = null) : base(dimensions, measures, fields, expressionsStr)
        {
        }

        /// <summary>
        /// Instantiate a container containing app data.
        /// As of 11.37 this class is DEPRECATED. Please use Connection.CreateGenericObject(GenericObjectProperties) instead.
        /// </summary>
        [Obsolete("Class is obsolete. Use GenericObjectProperties.")]
        public CombochartDataContainer()
        {
        }
    }

    /// <summary>
    /// DataContainer holding data specific for tables.
    /// As of 11.37 this class is DEPRECATED. Please use Connection.CreateGenericObject(GenericObjectProperties) instead.
    /// </summary>
    [Obsolete("Use GenericObjectProperties.")]
    public class TableDataContainer : DataContainer
    {
        /// <summary>
        /// Instantiate a container containing app data.
        /// As of 11.37 this class is DEPRECATED. Please use Connection.CreateGenericObject(GenericObjectProperties) instead.
        /// </summary>
        [Obsolete("Class is obsolete. Use GenericObjectProperties.")]
        public TableDataContainer(IEnumerable<IDimension> dimensions = null, IEnumerable<IMeasure> measures = null, IEnumerable<IAppField> fields = null, IEnumerable<string> expressionsStr = null) : base(dimensions, measures, fields, expressionsStr)
        {
        }

        /// <summary>
        /// Instantiate a container containing app data.
        /// As of 11.37 this class is DEPRECATED. Please use Connection.CreateGenericObject(GenericObjectProperties) instead.
        /// </summary>
        [Obsolete("Class is obsolete. Use GenericObjectProperties.")]
        public TableDataContainer()
        {
        }
    }

    /// <summary>
    /// DataContainer holding data specific for KPIs.
    /// As of 11.37 this class is DEPRECATED. Please use Connection.CreateGenericObject(GenericObjectProperties) instead.
    /// </summary>
    [Obsolete("Use GenericObjectProperties.")]
    public class KpiDataContainer : MeasureDataContainer
    {
        /// <summary>
        /// Instantiate a container containing app data.
        /// As of 11.37 this class is DEPRECATED. Please use Connection.CreateGenericObject(GenericObjectProperties) instead.
        /// </summary>
        [Obsolete("Class is obsolete. Use GenericObjectProperties.")]
        public KpiDataContainer(IEnumerable<IMeasure> measures = null, IEnumerable<string> expressionsStr = null) : base(measures, expressionsStr)
        {
        }

        /// <summary>
        /// Instantiate a container containing app data.
        /// As of 11.37 this class is DEPRECATED. Please use Connection.CreateGenericObject(GenericObjectProperties) instead.
        /// </summary>
        [Obsolete("Class is obsolete. Use GenericObjectProperties.")]
        public KpiDataContainer()
        {
        }
    }

    /// <summary>
    /// DataContainer holding data specific for gauges.
    /// As of 11.37 this class is DEPRECATED. Please use Connection.CreateGenericObject(GenericObjectProperties) instead.
    /// </summary>
    [Obsolete("Use GenericObjectProperties.")]
    public class GaugeDataContainer : MeasureDataContainer
    {
        /// <summary>
        /// Instantiate a container containing app data.
        /// As of 11.37 this class is DEPRECATED. Please use Connection.CreateGenericObject(GenericObjectProperties) instead.
        /// </summary>
        [Obsolete("Class is obsolete. Use GenericObjectProperties.")]
        public GaugeDataContainer(IEnumerable<IMeasure> measures = null, IEnumerable<string> expressionsStr = null) : base(measures, expressionsStr)
        {
        }

        /// <summary>
        /// Instantiate a container containing app data.
        /// As of 11.37 this class is DEPRECATED. Please use Connection.CreateGenericObject(GenericObjectProperties) instead.
        /// </summary>
        [Obsolete("Class is obsolete. Use GenericObjectProperties.")]
        public GaugeDataContainer()
        {
        }
    }

    /// <summary>
    /// DataContainer holding data specific for Text and images.
    /// As of 11.37 this class is DEPRECATED. Please use Connection.CreateGenericObject(GenericObjectProperties) instead.
    /// </summary>
    [Obsolete("Use GenericObjectProperties.")]
    public class TextImageDataContainer : MeasureDataContainer
    {
        /// <summary>
        /// Instantiate a container containing app data.
        /// As of 11.37 this class is DEPRECATED. Please use Connection.CreateGenericObject(GenericObjectProperties) instead.
        /// </summary>
        [Obsolete("Class is obsolete. Use GenericObjectProperties.")]
        public TextImageDataContainer(IEnumerable<IMeasure> measures = null, IEnumerable<string> expressionsStr = null) : base(measures, expressionsStr)
        {
        }

        /// <summary>
        /// Instantiate a container containing app data.
        /// As of 11.37 this class is DEPRECATED. Please use Connection.CreateGenericObject(GenericObjectProperties) instead.
        /// </summary>
        [Obsolete("Class is obsolete. Use GenericObjectProperties.")]
        public TextImageDataContainer()
        {
        }
    }

    /// <summary>
    /// DataContainer holding data specific for Filterpanes.
    /// As of 11.37 this class is DEPRECATED. Please use Connection.CreateGenericObject(GenericObjectProperties) instead.
    /// </summary>
    [Obsolete("Use GenericObjectProperties.")]
    public class FilterpaneDataContainer : DimensionDataContainer
    {
        /// <summary>
        /// Instantiate a container containing app data.
        /// As of 11.37 this class is DEPRECATED. Please use Connection.CreateGenericObject(GenericObjectProperties) instead.
        /// </summary>
        [Obsolete("Class is obsolete. Use GenericObjectProperties.")]
        public FilterpaneDataContainer(IEnumerable<IDimension> dimensions = null, IEnumerable<IAppField> fields = null) : base(dimensions, fields)
        {
        }

        /// <summary>
        /// Instantiate a container containing app data.
        /// As of 11.37 this class is DEPRECATED. Please use Connection.CreateGenericObject(GenericObjectProperties) instead.
        /// </summary>
        [Obsolete("Class is obsolete. Use GenericObjectProperties.")]
        public FilterpaneDataContainer()
        {
        }
    }

    /// <summary>
    /// MapChart is ported from a sense app visual and is not fully stripped of concepts relevant to sense apps only (such as dataColor or dataShape).
    /// As of 11.37 this class is DEPRECATED. Please use Connection.CreateGenericObject(GenericObjectProperties) instead.
    /// </summary>
    [Obsolete("Use GenericObjectProperties.")]
    public class MapLayerDataContainer
    {
        /// <summary>
        /// If the Layertype is Point, Field, Expression or Dimension then specify a Field, Expression or Dimension.
        /// If the LayerType is Area (choropleth) then you specify a Field, Expression or Dimension and a Field and a Measure.
        /// As of 11.37 this class is DEPRECATED. Please use Connection.CreateGenericObject(GenericObjectProperties) instead.
        /// </summary>
        [Obsolete("Class is obsolete. Use GenericObjectProperties.")]
        public MapLayerDataContainer(Visualizations.MapComponents.LayerType layerType)
        {
            // Only the layer type is set. Field, Dimension, Expression, Measure and GeoField stay
            // null until assigned.
            LayerType = layerType;
        }

        /// <summary>
        /// If the Layertype is Point, Field, Expression or Dimension then specify a Field, Expression or Dimension.
        /// If the LayerType is Area (choropleth) then you specify a Field, Expression or Dimension and a Field and a Measure.
        /// As of 11.37 this class is DEPRECATED. Please use Connection.CreateGenericObject(GenericObjectProperties) instead.
        /// </summary>
        [Obsolete("Class is obsolete. Use GenericObjectProperties.")]
        public IAppField Field { get; set; }

        /// <summary>
        /// If the Layertype is Point, Field, Expression or Dimension then specify a Field, Expression or Dimension.
        /// If the LayerType is Area (choropleth) then you specify a Field, Expression or Dimension and a Field and a Measure.
        /// As of 11.37 this class is DEPRECATED. Please use Connection.CreateGenericObject(GenericObjectProperties) instead.
        /// </summary>
        [Obsolete("Class is obsolete. Use GenericObjectProperties.")]
        public IDimension Dimension { get; set; }

        /// <summary>
        /// If the Layertype is Point, Field, Expression or Dimension then specify a Field, Expression or Dimension.
        /// If the LayerType is Area (choropleth) then you specify a Field, Expression or Dimension and a Field and a Measure.
        /// As of 11.37 this class is DEPRECATED. Please use Connection.CreateGenericObject(GenericObjectProperties) instead.
        /// </summary>
        [Obsolete("Class is obsolete. Use GenericObjectProperties.")]
        public string Expression { get; set; }

        /// <summary>
        /// If the LayerType is Area (choropleth) then you specify a Field, Expression or Dimension and a Field and a Measure.
        /// </summary>
        [Obsolete("Class is obsolete. Use GenericObjectProperties.")]
        public IMeasure Measure { get; set; }

        /// <summary>
        /// If the LayerType is Area (choropleth) then you specify a Field, Expression or Dimension and a Field and a Measure.
        /// As of 11.37 this class is DEPRECATED. Please use Connection.CreateGenericObject(GenericObjectProperties) instead.
        /// </summary>
        [Obsolete("Class is obsolete. Use GenericObjectProperties.")]
        public IGeoField GeoField { get; set; }

        /// <summary>
        /// Type of layer.
        /// As of 11.37 this class is DEPRECATED. Please use Connection.CreateGenericObject(GenericObjectProperties) instead.
        /// </summary>
        [Obsolete("Class is obsolete. Use GenericObjectProperties.")]
        public Visualizations.MapComponents.LayerType LayerType { get; set; }
    }
}
