/*
 * Declares the property and definition shapes for several generic object kinds: extended current
 * selection, selection observers, field, measure, sheet and master-object lists, sheet cells and
 * meta attributes. Each property reads and writes its value under a fixed JSON key through Get and
 * Set. The top-level property classes answer from the object named by ExtendsId when that is
 * non-blank, so a getter then returns the extended object's value instead of the locally stored
 * one. Constructors pre-fill defaults so collections start empty rather than unset, and the nested
 * list definitions fix their qType and create a qData template of slash-separated path strings.
 */
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using Garvovex.Engine;

namespace SelneTro.Client
{

	/// <summary>
	/// Stores the position and span of a sheet cell as four integers under col, row, colspan and
	/// rowspan; nothing is pre-set here, so unassigned values are whatever Get&lt;int&gt; returns
	/// for an absent key.
	/// </summary>
	public class SheetCellPosition : AbstractStructure, ISheetCellPosition
	{
		[JsonProperty("col")]
		public int Col
		{
			get { return Get<int>("col"); }
			set { Set("col", value); }
		}

		[JsonProperty("row")]
		public int Row
		{
			get { return Get<int>("row"); }
			set { Set("row", value); }
		}

		[JsonProperty("colspan")]
		public int Colspan
		{
			get { return Get<int>("colspan"); }
			set { Set("colspan", value); }
		}

		[JsonProperty("rowspan")]
		public int Rowspan
		{
			get { return Get<int>("rowspan"); }
			set { Set("rowspan", value); }
		}
	}
	/// <summary>
	/// Adds name and type strings to the inherited position, so one object carries both the
	/// identity and the placement of a cell.
	/// </summary>
	public class SheetCell : SheetCellPosition, ISheetCell
	{
		[JsonProperty("name")]
		public string Name
		{
			get { return Get<string>("name"); }
			set { Set("name", value); }
		}

		[JsonProperty("type")]
		public string Type
		{
			get { return Get<string>("type"); }
			set { Set("type", value); }
		}
	}
	/// <summary>
	/// Empty shared base for the list property classes below; it contributes only the type
	/// relationship and its PropertiesFor mapping.
	/// </summary>
	[PropertiesFor("SelneTro.Client.GenericObjectListLayout")]
	public class GenericObjectListProperties : GenericObjectProperties, IGenericObjectListProperties
	{
	}
    /// <summary>
    /// Holds one SingleFieldContainerDef per field in Fields; ExtendedCurrentSelection rewrites
    /// this list from the current selection, and the constructor starts it empty so a fresh
    /// instance never has an unset list.
    /// </summary>
    [PropertiesFor("SelneTro.Client.ExtendedCurrentSelectionLayout")]
    public class ExtendedCurrentSelectionProperties : GenericObjectProperties, IExtendedCurrentSelectionProperties
    {
		[JsonProperty("fields")]
		public IEnumerable<SingleFieldContainerDef> Fields
		{
			// When ExtendsId is non-blank the getter delegates to the extended object's properties
			// viewed as this type, so a value written by the setter is stored locally but not
			// returned until ExtendsId is blank again.
			get { return string.IsNullOrWhiteSpace(ExtendsId) ? Get<IEnumerable<SingleFieldContainerDef>>("fields") : ExtendsObject.Properties.As<ExtendedCurrentSelectionProperties>().Fields; }
			set { Set("fields", value); }
		}
	    public ExtendedCurrentSelectionProperties()
	    {
	        Set("fields",Enumerable.Empty<SingleFieldContainerDef>());
	    }
    }
	/// <summary>
	/// Wraps one hypercube definition; ExtendedCurrentSelection builds each with a single dimension
	/// holding one field name and later reads that first field back to compare it with the
	/// selection.
	/// </summary>
	[PropertiesFor("SelneTro.Client.SingleFieldContainer")]
	public class SingleFieldContainerDef : AbstractStructure, ISingleFieldContainerDef
	{
		[JsonProperty("qHyperCubeDef")]
		public HyperCubeDef HyperCubeDef
		{
			get { return Get<HyperCubeDef>("qHyperCubeDef"); }
			set { Set("qHyperCubeDef", value); }
		}
	}
	/// <summary>
	/// Unlike the measure, sheet and master-object lists, no default is set here, so FieldListDef
	/// stays absent until it is assigned or supplied by an extended object.
	/// </summary>
	[PropertiesFor("SelneTro.Client.FieldListLayout")]
	public class FieldListProperties : GenericObjectListProperties, IFieldListProperties
	{
		[JsonProperty("qFieldListDef")]
		public FieldListDef FieldListDef
		{
			// Same delegation rule as the Fields getter above: a non-blank ExtendsId makes this
			// read the extended object's definition.
			get { return string.IsNullOrWhiteSpace(ExtendsId) ? Get<FieldListDef>("qFieldListDef") : ExtendsObject.Properties.As<FieldListProperties>().FieldListDef; }
			set { Set("qFieldListDef", value); }
		}
	}
	[PropertiesFor("SelneTro.Client.MeasureListLayout")]
	public class MeasureListProperties : GenericObjectListProperties, IMeasureListProperties
	{
		[JsonProperty("qMeasureListDef")]
		public MeasureObjectViewListDef MeasureListDef
		{
			get { return string.IsNullOrWhiteSpace(ExtendsId) ? Get<MeasureObjectViewListDef>("qMeasureListDef") : ExtendsObject.Properties.As<MeasureListProperties>().MeasureListDef; }
			set { Set("qMeasureListDef", value); }
		}
	    /// <summary>
	    /// Pre-fills the list definition, so a new instance already carries qType measure and the
	    /// title and tags path template.
	    /// </summary>
	    public MeasureListProperties()
	    {
	        Set("qMeasureListDef", new MeasureObjectViewListDef());
        }
	}
	/// <summary>
	/// Pairs the list type string with a qData template; the constructor fixes qType to measure and
	/// creates a new MeasureObjectViewDef, so each list instance gets its own template object.
	/// </summary>
	[PropertiesFor("SelneTro.Client.MeasureObjectViewList")]
	public class MeasureObjectViewListDef : MeasureListDef, IMeasureObjectViewListDef
	{
		[JsonProperty("qData")]
		public MeasureObjectViewDef Data
		{
			get { return Get<MeasureObjectViewDef>("qData"); }
			set { Set("qData", value); }
		}

		[JsonProperty("qType")]
		public string Type
		{
			get { return Get<string>("qType"); }
			set { Set("qType", value); }
		}
	    public MeasureObjectViewListDef()
	    {
	        Set("qData", new MeasureObjectViewDef());
            Set("qType","measure");
        }
	}
	/// <summary>
	/// Template whose values default to the path strings /qMetaDef/title and /qMetaDef/tags rather
	/// than to actual titles or tags.
	/// </summary>
	[PropertiesFor("SelneTro.Client.MeasureObjectView")]
	public class MeasureObjectViewDef : JsonObject, IMeasureObjectViewDef
	{
		[JsonProperty("title")]
		public string Title
		{
			get { return Get<string>("title"); }
			set { Set("title", value); }
		}

		[JsonProperty("tags")]
		public string Tags
		{
			get { return Get<string>("tags"); }
			set { Set("tags", value); }
		}
	    public MeasureObjectViewDef()
	    {
	        Set("title","/qMetaDef/title");
            Set("tags","/qMetaDef/tags");
	    }
	}
	/// <summary>
	/// Sheet counterpart of MeasureListProperties: the constructor creates a
	/// SheetObjectViewListDef, so qType is sheet and the six-entry path template is present from
	/// the start.
	/// </summary>
	[PropertiesFor("SelneTro.Client.SheetListLayout")]
	public class SheetListProperties : GenericObjectListProperties, ISheetListProperties
	{
		[JsonProperty("qAppObjectListDef")]
		public SheetObjectViewListDef AppObjectListDef
		{
			get { return string.IsNullOrWhiteSpace(ExtendsId) ? Get<SheetObjectViewListDef>("qAppObjectListDef") : ExtendsObject.Properties.As<SheetListProperties>().AppObjectListDef; }
			set { Set("qAppObjectListDef", value); }
		}
	    public SheetListProperties()
	    {
	        Set("qAppObjectListDef", new SheetObjectViewListDef());
        }
	}
	[PropertiesFor("SelneTro.Client.SheetObjectViewList")]
	public class SheetObjectViewListDef : AppObjectListDef, ISheetObjectViewListDef
	{
		[JsonProperty("qData")]
		public SheetObjectViewDef Data
		{
			get { return Get<SheetObjectViewDef>("qData"); }
			set { Set("qData", value); }
		}

		[JsonProperty("qType")]
		public string Type
		{
			get { return Get<string>("qType"); }
			set { Set("qType", value); }
		}
	    public SheetObjectViewListDef()
	    {
	        Set("qData", new SheetObjectViewDef());
            Set("qType","sheet");
        }
	}
	/// <summary>
	/// Every property is a string, cells, rank, columns and rows included; the defaults are
	/// top-level paths for those four and qMetaDef paths for title and description.
	/// </summary>
	[PropertiesFor("SelneTro.Client.SheetObjectView")]
	public class SheetObjectViewDef : JsonObject, ISheetObjectViewDef
	{
		[JsonProperty("cells")]
		public string Cells
		{
			get { return Get<string>("cells"); }
			set { Set("cells", value); }
		}

		[JsonProperty("rank")]
		public string Rank
		{
			get { return Get<string>("rank"); }
			set { Set("rank", value); }
		}

		[JsonProperty("columns")]
		public string Columns
		{
			get { return Get<string>("columns"); }
			set { Set("columns", value); }
		}

		[JsonProperty("rows")]
		public string Rows
		{
			get { return Get<string>("rows"); }
			set { Set("rows", value); }
		}

		[JsonProperty("title")]
		public string Title
		{
			get { return Get<string>("title"); }
			set { Set("title", value); }
		}

		[JsonProperty("description")]
		public string Description
		{
			get { return Get<string>("description"); }
			set { Set("description", value); }
		}
	    public SheetObjectViewDef()
	    {
	        Set("cells","/cells");
            Set("rank","/rank");
            Set("columns","/columns");
            Set("rows","/rows");
            Set("title","/qMetaDef/title");
            Set("description","/qMetaDef/description");
        }
	}
	/// <summary>
	/// Built the same way as the sheet list but with MasterObjectObjectViewListDef, whose qType is
	/// masterobject and whose template covers title, description and visualization.
	/// </summary>
	[PropertiesFor("SelneTro.Client.MasterObjectListLayout")]
	public class MasterObjectListProperties : GenericObjectListProperties, IMasterObjectListProperties
	{
		[JsonProperty("qAppObjectListDef")]
		public MasterObjectObjectViewListDef AppObjectListDef
		{
			get { return string.IsNullOrWhiteSpace(ExtendsId) ? Get<MasterObjectObjectViewListDef>("qAppObjectListDef") : ExtendsObject.Properties.As<MasterObjectListProperties>().AppObjectListDef; }
			set { Set("qAppObjectListDef", value); }
		}
	    public MasterObjectListProperties()
	    {
	        Set("qAppObjectListDef", new MasterObjectObjectViewListDef());
        }
	}
	[PropertiesFor("SelneTro.Client.MasterObjectObjectViewList")]
	public class MasterObjectObjectViewListDef : AppObjectListDef, IMasterObjectObjectViewListDef
	{
		[JsonProperty("qData")]
		public MasterObjectObjectViewDef Data
		{
			get { return Get<MasterObjectObjectViewDef>("qData"); }
			set { Set("qData", value); }
		}

		[JsonProperty("qType")]
		public string Type
		{
			get { return Get<string>("qType"); }
			set { Set("qType", value); }
		}
	    public MasterObjectObjectViewListDef()
	    {
	        Set("qData", new MasterObjectObjectViewDef());
            Set("qType","masterobject");
        }
	}
	[PropertiesFor("SelneTro.Client.MasterObjectObjectView")]
	public class MasterObjectObjectViewDef : JsonObject, IMasterObjectObjectViewDef
	{
		[JsonProperty("title")]
		public string Title
		{
			get { return Get<string>("title"); }
			set { Set("title", value); }
		}

		[JsonProperty("description")]
		public string Description
		{
			get { return Get<string>("description"); }
			set { Set("description", value); }
		}

		[JsonProperty("visualization")]
		public string Visualization
		{
			get { return Get<string>("visualization"); }
			set { Set("visualization", value); }
		}
	    public MasterObjectObjectViewDef()
	    {
	        Set("title","/qMetaDef/title");
            Set("description","/qMetaDef/description");
            Set("visualization","/visualization");
        }
	}
	/// <summary>
	/// Has no constructor default, so SelectionObjectDef is absent until it is assigned or
	/// inherited through ExtendsId.
	/// </summary>
	[PropertiesFor("SelneTro.Client.CurrentSelectionLayout")]
	public class CurrentSelectionProperties : GenericObjectProperties, ICurrentSelectionProperties
	{
		[JsonProperty("qSelectionObjectDef")]
		public SelectionObjectDef SelectionObjectDef
		{
			get { return string.IsNullOrWhiteSpace(ExtendsId) ? Get<SelectionObjectDef>("qSelectionObjectDef") : ExtendsObject.Properties.As<CurrentSelectionProperties>().SelectionObjectDef; }
			set { Set("qSelectionObjectDef", value); }
		}
	}
	/// <summary>
	/// Combines per-field observer definitions with a selection object definition; only fields is
	/// pre-set (to empty), and both getters follow the ExtendsId delegation rule.
	/// </summary>
	[PropertiesFor("SelneTro.Client.SelectionObserverLayout")]
	public class SelectionObserverProperties : GenericObjectProperties, ISelectionObserverProperties
	{
		[JsonProperty("fields")]
		public IEnumerable<FieldSelectionObserverDef> Fields
		{
			get { return string.IsNullOrWhiteSpace(ExtendsId) ? Get<IEnumerable<FieldSelectionObserverDef>>("fields") : ExtendsObject.Properties.As<SelectionObserverProperties>().Fields; }
			set { Set("fields", value); }
		}

		[JsonProperty("qSelectionObjectDef")]
		public SelectionObjectDef SelectionObjectDef
		{
			get { return string.IsNullOrWhiteSpace(ExtendsId) ? Get<SelectionObjectDef>("qSelectionObjectDef") : ExtendsObject.Properties.As<SelectionObserverProperties>().SelectionObjectDef; }
			set { Set("qSelectionObjectDef", value); }
		}
	    public SelectionObserverProperties()
	    {
	        Set("fields", Enumerable.Empty<FieldSelectionObserverDef>());
	    }
	}
	/// <summary>
	/// Associates a field name with its own hypercube definition; unlike SingleFieldContainerDef,
	/// the name is stored explicitly instead of being read from the first dimension.
	/// </summary>
	[PropertiesFor("SelneTro.Client.FieldSelectionObserver")]
	public class FieldSelectionObserverDef : AbstractStructure, IFieldSelectionObserverDef
	{
		[JsonProperty("fieldName")]
		public string FieldName
		{
			get { return Get<string>("fieldName"); }
			set { Set("fieldName", value); }
		}

		[JsonProperty("qHyperCubeDef")]
		public HyperCubeDef HyperCubeDef
		{
			get { return Get<HyperCubeDef>("qHyperCubeDef"); }
			set { Set("qHyperCubeDef", value); }
		}
	}

    /// <summary>
    /// Extends NxMeta with title, description, tags and annotation; the constructor sets only tags
    /// (to empty) and annotation (to an empty string), leaving title and description unset.
    /// </summary>
    public class MetaAttributes : NxMeta, IMetaAttributes
	{
		[JsonProperty("title")]
		public string Title
		{
			get { return Get<string>("title"); }
			set { Set("title", value); }
		}

		[JsonProperty("description")]
		public string Description
		{
			get { return Get<string>("description"); }
			set { Set("description", value); }
		}

		[JsonProperty("tags")]
		public IEnumerable<string> Tags
		{
			get { return Get<IEnumerable<string>>("tags"); }
			set { Set("tags", value); }
		}

		[JsonProperty("annotation")]
		public string Annotation
		{
			get { return Get<string>("annotation"); }
			set { Set("annotation", value); }
		}
	    public MetaAttributes()
	    {
	        Set("tags",Enumerable.Empty<string>());
            Set("annotation","");
	    }
	}
	/// <summary>
	/// Definition-side twin of MetaAttributes that, unlike it, initialises all four values to
	/// empty, title and description included.
	/// </summary>
	[PropertiesFor("SelneTro.Client.MetaAttributes")]
	public class MetaAttributesDef : NxMetaDef, IMetaAttributesDef
	{
		[JsonProperty("title")]
		public string Title
		{
			get { return Get<string>("title"); }
			set { Set("title", value); }
		}

		[JsonProperty("description")]
		public string Description
		{
			get { return Get<string>("description"); }
			set { Set("description", value); }
		}

		[JsonProperty("tags")]
		public IEnumerable<string> Tags
		{
			get { return Get<IEnumerable<string>>("tags"); }
			set { Set("tags", value); }
		}

		[JsonProperty("annotation")]
		public string Annotation
		{
			get { return Get<string>("annotation"); }
			set { Set("annotation", value); }
		}
	    public MetaAttributesDef()
	    {
	        Set("title","");
            Set("description","");
            Set("tags",Enumerable.Empty<string>());
            Set("annotation","");
	    }
	}
	/// <summary>
	/// Wraps a single StaticContentUrlDef under qStaticContentUrlDef and sets no default.
	/// </summary>
	[PropertiesFor("SelneTro.Client.StaticContentUrlContainer")]
	public class StaticContentUrlContainerDef : AbstractStructure, IStaticContentUrlContainerDef
	{
		[JsonProperty("qStaticContentUrlDef")]
		public StaticContentUrlDef StaticContentUrlDef
		{
			get { return Get<StaticContentUrlDef>("qStaticContentUrlDef"); }
			set { Set("qStaticContentUrlDef", value); }
		}
	}

}
