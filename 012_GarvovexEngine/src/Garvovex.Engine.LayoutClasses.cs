/*
 * Defines serializable value types that mirror engine layout and definition structures, each
 * member bound by a JsonProperty attribute to a q-prefixed key. Most classes derive from
 * AbstractStructure and keep no fields of their own. Each of their accessors calls Get or Set with
 * the same key string that its JsonProperty attribute carries, so the stored key and the
 * serialized name agree. The remaining classes hold plain private fields instead. LayoutFor and
 * PropertiesFor attributes link a layout class with its definition class by fully qualified name,
 * and several constructors store empty sequences under collection keys before any caller assigns
 * them.
 */
using System;
using System.Collections;
using Newtonsoft.Json;
using System.Linq;
using System.Collections.Generic;
using Garvovex.Engine.Communication;
using Newtonsoft.Json.Linq;

namespace Garvovex.Engine
{
	/// <summary>
	/// Carries one integer error code under qErrorCode. NxListObjectExpression uses this type for
	/// its own qError entry.
	/// </summary>
	[JsonObject, ValueClass]
	public class NxLayoutErrors : AbstractStructure, INxLayoutErrors, IAbstractStructure
	{


			[JsonProperty("qErrorCode")]
			public int ErrorCode
			{
				get
				{
					return this.Get<int>("qErrorCode");
				}
				set
				{
					this.Set<int>("qErrorCode", value);
				}
			}
	}
}
namespace Garvovex.Engine
{
	/// <summary>
	/// Layout side linked by name through LayoutFor to Garvovex.Engine.NxLibraryDimensionDef. The
	/// attribute holds a string, so renaming that type without updating the string breaks the link
	/// silently at compile time.
	/// </summary>
	[JsonObject, ValueClass,LayoutFor("Garvovex.Engine.NxLibraryDimensionDef")]
	public class NxLibraryDimension : AbstractStructure, INxLibraryDimension, IAbstractStructure
	{


			[JsonProperty("qGrouping")]
			public NxGrpType Grouping
			{
				get
				{
					return this.Get<NxGrpType>("qGrouping");
				}
				set
				{
					this.Set<NxGrpType>("qGrouping", value);
				}
			}

			/// <summary>
			/// FieldDefs and FieldLabels are separate sequences under separate keys, and nothing in
			/// this class keeps their lengths in step.
			/// </summary>
			[JsonProperty("qFieldDefs")]
			public IEnumerable<string> FieldDefs
			{
				get
				{
					return this.Get<IEnumerable<string>>("qFieldDefs");
				}
				set
				{
					this.Set<IEnumerable<string>>("qFieldDefs", value);
				}
			}

			[JsonProperty("qFieldLabels")]
			public IEnumerable<string> FieldLabels
			{
				get
				{
					return this.Get<IEnumerable<string>>("qFieldLabels");
				}
				set
				{
					this.Set<IEnumerable<string>>("qFieldLabels", value);
				}
			}

			[JsonProperty("qLabelExpression")]
			public string LabelExpression
			{
				get
				{
					return this.Get<string>("qLabelExpression");
				}
				set
				{
					this.Set<string>("qLabelExpression", value);
				}
			}

			[JsonProperty("qAlias")]
			public string Alias
			{
				get
				{
					return this.Get<string>("qAlias");
				}
				set
				{
					this.Set<string>("qAlias", value);
				}
			}

			[JsonProperty("qScriptGenerated")]
			public bool ScriptGenerated
			{
				get
				{
					return this.Get<bool>("qScriptGenerated");
				}
				set
				{
					this.Set<bool>("qScriptGenerated", value);
				}
			}
			/// <summary>
			/// Stores empty sequences under qFieldDefs and qFieldLabels before any caller assigns
			/// them, so a new instance already holds a value for both collection keys. The scalar
			/// keys such as qAlias and qLabelExpression get no such seed.
			/// </summary>
			public NxLibraryDimension() 
			{
				this.Set<IEnumerable<string>>("qFieldDefs", Enumerable.Empty<string>());
				this.Set<IEnumerable<string>>("qFieldLabels", Enumerable.Empty<string>());
			}
	}
}
namespace Garvovex.Engine
{
	/// <summary>
	/// Layout side linked by name to NxLibraryMeasureDef. It holds a list of expressions under
	/// qExpressions alongside an integer ActiveExpression stored under its own key.
	/// </summary>
	[JsonObject, ValueClass,LayoutFor("Garvovex.Engine.NxLibraryMeasureDef")]
	public class NxLibraryMeasure : AbstractStructure, INxLibraryMeasure, IAbstractStructure
	{


			[JsonProperty("qLabel")]
			public string Label
			{
				get
				{
					return this.Get<string>("qLabel");
				}
				set
				{
					this.Set<string>("qLabel", value);
				}
			}

			[JsonProperty("qDef")]
			public string Def
			{
				get
				{
					return this.Get<string>("qDef");
				}
				set
				{
					this.Set<string>("qDef", value);
				}
			}

			[JsonProperty("qGrouping")]
			public NxGrpType Grouping
			{
				get
				{
					return this.Get<NxGrpType>("qGrouping");
				}
				set
				{
					this.Set<NxGrpType>("qGrouping", value);
				}
			}

			[JsonProperty("qExpressions")]
			public IEnumerable<string> Expressions
			{
				get
				{
					return this.Get<IEnumerable<string>>("qExpressions");
				}
				set
				{
					this.Set<IEnumerable<string>>("qExpressions", value);
				}
			}

			/// <summary>
			/// Stored independently of qExpressions. Nothing here ties this number to a position in
			/// Expressions, so a value past the end of that list is kept exactly as given.
			/// </summary>
			[JsonProperty("qActiveExpression")]
			public int ActiveExpression
			{
				get
				{
					return this.Get<int>("qActiveExpression");
				}
				set
				{
					this.Set<int>("qActiveExpression", value);
				}
			}

			[JsonProperty("qLabelExpression")]
			public string LabelExpression
			{
				get
				{
					return this.Get<string>("qLabelExpression");
				}
				set
				{
					this.Set<string>("qLabelExpression", value);
				}
			}

			[JsonProperty("qNumFormat")]
			public FieldAttributes NumFormat
			{
				get
				{
					return this.Get<FieldAttributes>("qNumFormat");
				}
				set
				{
					this.Set<FieldAttributes>("qNumFormat", value);
				}
			}

			[JsonProperty("qScriptGenerated")]
			public bool ScriptGenerated
			{
				get
				{
					return this.Get<bool>("qScriptGenerated");
				}
				set
				{
					this.Set<bool>("qScriptGenerated", value);
				}
			}
			/// <summary>
			/// Seeds only qExpressions with an empty sequence. Every other key of this class starts
			/// unset.
			/// </summary>
			public NxLibraryMeasure() 
			{
				this.Set<IEnumerable<string>>("qExpressions", Enumerable.Empty<string>());
			}
	}
}
namespace Garvovex.Engine
{
	/// <summary>
	/// Field-backed rather than AbstractStructure-backed: each property reads or writes one private
	/// field directly. The class has no constructor, so RootId stays null until assigned.
	/// </summary>
	[ValueClass]
	public class NxLinkedObjectInfo : INxLinkedObjectInfo
	{
		private string _rootId;
		private NxInfo _info;

		[JsonProperty("qRootId")]
		public string RootId
		{
			get
			{
				return this._rootId;
			}
			set
			{
				this._rootId = value;
			}
		}

		[JsonProperty("qInfo")]
		public NxInfo Info
		{
			get
			{
				return this._info;
			}
			set
			{
				this._info = value;
			}
		}
	}
}
namespace Garvovex.Engine
{
	/// <summary>
	/// Layout counterpart of NxListObjectExpressionDef, which carries Expr and LibraryId. This side
	/// carries Expr and an error entry typed NxLayoutErrors instead of a library reference.
	/// </summary>
	[JsonObject, ValueClass,LayoutFor("Garvovex.Engine.NxListObjectExpressionDef")]
	public class NxListObjectExpression : AbstractStructure, INxListObjectExpression, IAbstractStructure
	{


			[JsonProperty("qExpr")]
			public string Expr
			{
				get
				{
					return this.Get<string>("qExpr");
				}
				set
				{
					this.Set<string>("qExpr", value);
				}
			}

			[JsonProperty("qError")]
			public NxLayoutErrors Error
			{
				get
				{
					return this.Get<NxLayoutErrors>("qError");
				}
				set
				{
					this.Set<NxLayoutErrors>("qError", value);
				}
			}
	}
}
namespace Garvovex.Engine
{
	/// <summary>
	/// Definition side, linked back to NxListObjectExpression by PropertiesFor. Expr and LibraryId
	/// are independent keys, and nothing here makes setting one clear or exclude the other.
	/// </summary>
	[JsonObject, ValueClass,PropertiesFor("Garvovex.Engine.NxListObjectExpression")]
	public class NxListObjectExpressionDef : AbstractStructure, INxListObjectExpressionDef, IAbstractStructure
	{


			[JsonProperty("qExpr")]
			public string Expr
			{
				get
				{
					return this.Get<string>("qExpr");
				}
				set
				{
					this.Set<string>("qExpr", value);
				}
			}

			[JsonProperty("qLibraryId")]
			public string LibraryId
			{
				get
				{
					return this.Get<string>("qLibraryId");
				}
				set
				{
					this.Set<string>("qLibraryId", value);
				}
			}
	}
}
namespace Garvovex.Engine
{
	/// <summary>
	/// Field-backed with no constructor, so Tags and the three string fields keep the language
	/// default of null until set. Readers of an instance whose Tags was never assigned get null,
	/// not an empty sequence.
	/// </summary>
	[ValueClass]
	public class NxLocatedExpression : INxLocatedExpression
	{
		private NxInfo _info;
		private IEnumerable<string> _tags;
		private string _location;
		private string _expression;
		private string _parentPath;

		[JsonProperty("qInfo")]
		public NxInfo Info
		{
			get
			{
				return this._info;
			}
			set
			{
				this._info = value;
			}
		}

		[JsonProperty("qTags")]
		public IEnumerable<string> Tags
		{
			get
			{
				return this._tags;
			}
			set
			{
				this._tags = value;
			}
		}

		[JsonProperty("qLocation")]
		public string Location
		{
			get
			{
				return this._location;
			}
			set
			{
				this._location = value;
			}
		}

		[JsonProperty("qExpression")]
		public string Expression
		{
			get
			{
				return this._expression;
			}
			set
			{
				this._expression = value;
			}
		}

		[JsonProperty("qParentPath")]
		public string ParentPath
		{
			get
			{
				return this._parentPath;
			}
			set
			{
				this._parentPath = value;
			}
		}
	}
}
namespace Garvovex.Engine
{
	/// <summary>
	/// Field-backed name and tag list. Tags stays null until assigned, unlike the seeded
	/// collections of the AbstractStructure classes.
	/// </summary>
	[ValueClass]
	public class NxMatchingFieldInfo : INxMatchingFieldInfo
	{
		private string _name;
		private IEnumerable<string> _tags;

		[JsonProperty("qName")]
		public string Name
		{
			get
			{
				return this._name;
			}
			set
			{
				this._name = value;
			}
		}

		[JsonProperty("qTags")]
		public IEnumerable<string> Tags
		{
			get
			{
				return this._tags;
			}
			set
			{
				this._tags = value;
			}
		}
	}
}
namespace Garvovex.Engine
{
	/// <summary>
	/// One of the two AbstractStructure classes here with no LayoutFor or PropertiesFor link. It
	/// can hold a library reference under qLibraryId and an inline definition under qDef at the
	/// same time, because both are independent keys.
	/// </summary>
	[JsonObject, ValueClass]
	public class NxMeasure : AbstractStructure, INxMeasure, IAbstractStructure
	{


			[JsonProperty("qLibraryId")]
			public string LibraryId
			{
				get
				{
					return this.Get<string>("qLibraryId");
				}
				set
				{
					this.Set<string>("qLibraryId", value);
				}
			}

			[JsonProperty("qDef")]
			public NxInlineMeasureDef Def
			{
				get
				{
					return this.Get<NxInlineMeasureDef>("qDef");
				}
				set
				{
					this.Set<NxInlineMeasureDef>("qDef", value);
				}
			}

			[JsonProperty("qSortBy")]
			public SortCriteria SortBy
			{
				get
				{
					return this.Get<SortCriteria>("qSortBy");
				}
				set
				{
					this.Set<SortCriteria>("qSortBy", value);
				}
			}

			[JsonProperty("qAttributeExpressions")]
			public IEnumerable<NxAttrExprDef> AttributeExpressions
			{
				get
				{
					return this.Get<IEnumerable<NxAttrExprDef>>("qAttributeExpressions");
				}
				set
				{
					this.Set<IEnumerable<NxAttrExprDef>>("qAttributeExpressions", value);
				}
			}

			[JsonProperty("qAttributeDimensions")]
			public IEnumerable<NxAttrDimDef> AttributeDimensions
			{
				get
				{
					return this.Get<IEnumerable<NxAttrDimDef>>("qAttributeDimensions");
				}
				set
				{
					this.Set<IEnumerable<NxAttrDimDef>>("qAttributeDimensions", value);
				}
			}

			/// <summary>
			/// qCalcCond and qCalcCondition are two distinct keys with different types. Setting one
			/// leaves the other untouched.
			/// </summary>
			[JsonProperty("qCalcCond")]
			public ValueExpr CalcCond
			{
				get
				{
					return this.Get<ValueExpr>("qCalcCond");
				}
				set
				{
					this.Set<ValueExpr>("qCalcCond", value);
				}
			}

			[JsonProperty("qCalcCondition")]
			public NxCalcCond CalcCondition
			{
				get
				{
					return this.Get<NxCalcCond>("qCalcCondition");
				}
				set
				{
					this.Set<NxCalcCond>("qCalcCondition", value);
				}
			}

			[JsonProperty("qTrendLines")]
			public IEnumerable<NxTrendlineDef> TrendLines
			{
				get
				{
					return this.Get<IEnumerable<NxTrendlineDef>>("qTrendLines");
				}
				set
				{
					this.Set<IEnumerable<NxTrendlineDef>>("qTrendLines", value);
				}
			}

			[JsonProperty("qMiniChartDef")]
			public NxMiniChartDef MiniChartDef
			{
				get
				{
					return this.Get<NxMiniChartDef>("qMiniChartDef");
				}
				set
				{
					this.Set<NxMiniChartDef>("qMiniChartDef", value);
				}
			}
			/// <summary>
			/// Seeds the three collection keys with empty sequences. Def, SortBy, CalcCond,
			/// CalcCondition and MiniChartDef are left unset.
			/// </summary>
			public NxMeasure() 
			{
				this.Set<IEnumerable<NxAttrExprDef>>("qAttributeExpressions", Enumerable.Empty<NxAttrExprDef>());
				this.Set<IEnumerable<NxAttrDimDef>>("qAttributeDimensions", Enumerable.Empty<NxAttrDimDef>());
				this.Set<IEnumerable<NxTrendlineDef>>("qTrendLines", Enumerable.Empty<NxTrendlineDef>());
			}
	}
}
namespace Garvovex.Engine
{
	/// <summary>
	/// Its LayoutFor names NxInlineMeasureDef, the same type that NxMeasure stores under qDef. This
	/// class is therefore the layout paired with that inline definition rather than with NxMeasure
	/// itself.
	/// </summary>
	[JsonObject, ValueClass,LayoutFor("Garvovex.Engine.NxInlineMeasureDef")]
	public class NxMeasureInfo : AbstractStructure, INxMeasureInfo, IAbstractStructure
	{


			[JsonProperty("qFallbackTitle")]
			public string FallbackTitle
			{
				get
				{
					return this.Get<string>("qFallbackTitle");
				}
				set
				{
					this.Set<string>("qFallbackTitle", value);
				}
			}

			[JsonProperty("qApprMaxGlyphCount")]
			public int ApprMaxGlyphCount
			{
				get
				{
					return this.Get<int>("qApprMaxGlyphCount");
				}
				set
				{
					this.Set<int>("qApprMaxGlyphCount", value);
				}
			}

			[JsonProperty("qCardinal")]
			public int Cardinal
			{
				get
				{
					return this.Get<int>("qCardinal");
				}
				set
				{
					this.Set<int>("qCardinal", value);
				}
			}

			[JsonProperty("qSortIndicator")]
			public NxSortIndicatorType SortIndicator
			{
				get
				{
					return this.Get<NxSortIndicatorType>("qSortIndicator");
				}
				set
				{
					this.Set<NxSortIndicatorType>("qSortIndicator", value);
				}
			}

			[JsonProperty("qNumFormat")]
			public FieldAttributes NumFormat
			{
				get
				{
					return this.Get<FieldAttributes>("qNumFormat");
				}
				set
				{
					this.Set<FieldAttributes>("qNumFormat", value);
				}
			}

			/// <summary>
			/// Min and Max are stored under separate keys with no ordering check, so a Min greater
			/// than Max is kept exactly as set.
			/// </summary>
			[JsonProperty("qMin")]
			public Double Min
			{
				get
				{
					return this.Get<Double>("qMin");
				}
				set
				{
					this.Set<Double>("qMin", value);
				}
			}

			[JsonProperty("qMax")]
			public Double Max
			{
				get
				{
					return this.Get<Double>("qMax");
				}
				set
				{
					this.Set<Double>("qMax", value);
				}
			}

			/// <summary>
			/// Typed NxValidationError, whereas NxListObjectExpression uses NxLayoutErrors for its
			/// own qError key.
			/// </summary>
			[JsonProperty("qError")]
			public NxValidationError Error
			{
				get
				{
					return this.Get<NxValidationError>("qError");
				}
				set
				{
					this.Set<NxValidationError>("qError", value);
				}
			}

			[JsonProperty("qReverseSort")]
			public bool ReverseSort
			{
				get
				{
					return this.Get<bool>("qReverseSort");
				}
				set
				{
					this.Set<bool>("qReverseSort", value);
				}
			}

			[JsonProperty("qIsAutoFormat")]
			public bool IsAutoFormat
			{
				get
				{
					return this.Get<bool>("qIsAutoFormat");
				}
				set
				{
					this.Set<bool>("qIsAutoFormat", value);
				}
			}

			[JsonProperty("qAttrExprInfo")]
			public IEnumerable<NxAttrExprInfo> AttrExprInfo
			{
				get
				{
					return this.Get<IEnumerable<NxAttrExprInfo>>("qAttrExprInfo");
				}
				set
				{
					this.Set<IEnumerable<NxAttrExprInfo>>("qAttrExprInfo", value);
				}
			}

			[JsonProperty("qAttrDimInfo")]
			public IEnumerable<NxAttrDimInfo> AttrDimInfo
			{
				get
				{
					return this.Get<IEnumerable<NxAttrDimInfo>>("qAttrDimInfo");
				}
				set
				{
					this.Set<IEnumerable<NxAttrDimInfo>>("qAttrDimInfo", value);
				}
			}

			[JsonProperty("qCalcCondMsg")]
			public string CalcCondMsg
			{
				get
				{
					return this.Get<string>("qCalcCondMsg");
				}
				set
				{
					this.Set<string>("qCalcCondMsg", value);
				}
			}

			[JsonProperty("qLibraryId")]
			public string LibraryId
			{
				get
				{
					return this.Get<string>("qLibraryId");
				}
				set
				{
					this.Set<string>("qLibraryId", value);
				}
			}

			/// <summary>
			/// The element type is NxTrendline on this layout side, whereas NxMeasure holds
			/// NxTrendlineDef under the same key name qTrendLines.
			/// </summary>
			[JsonProperty("qTrendLines")]
			public IEnumerable<NxTrendline> TrendLines
			{
				get
				{
					return this.Get<IEnumerable<NxTrendline>>("qTrendLines");
				}
				set
				{
					this.Set<IEnumerable<NxTrendline>>("qTrendLines", value);
				}
			}

			/// <summary>
			/// Typed NxMiniChart, the layout class linked by LayoutFor to NxMiniChartDef, which is
			/// the type NxMeasure holds under qMiniChartDef.
			/// </summary>
			[JsonProperty("qMiniChart")]
			public NxMiniChart MiniChart
			{
				get
				{
					return this.Get<NxMiniChart>("qMiniChart");
				}
				set
				{
					this.Set<NxMiniChart>("qMiniChart", value);
				}
			}
			/// <summary>
			/// Seeds the three collection keys with empty sequences. Scalar keys and the Error,
			/// NumFormat and MiniChart entries start unset.
			/// </summary>
			public NxMeasureInfo() 
			{
				this.Set<IEnumerable<NxAttrExprInfo>>("qAttrExprInfo", Enumerable.Empty<NxAttrExprInfo>());
				this.Set<IEnumerable<NxAttrDimInfo>>("qAttrDimInfo", Enumerable.Empty<NxAttrDimInfo>());
				this.Set<IEnumerable<NxTrendline>>("qTrendLines", Enumerable.Empty<NxTrendline>());
			}
	}
}
namespace Garvovex.Engine
{
	/// <summary>
	/// Single-key layout paired with NxMetaDef through LayoutFor.
	/// </summary>
	[JsonObject, ValueClass,LayoutFor("Garvovex.Engine.NxMetaDef")]
	public class NxMeta : AbstractStructure, INxMeta, IAbstractStructure
	{


			[JsonProperty("qName")]
			public string Name
			{
				get
				{
					return this.Get<string>("qName");
				}
				set
				{
					this.Set<string>("qName", value);
				}
			}
	}
}
namespace Garvovex.Engine
{
	/// <summary>
	/// Declares no members of its own, so anything it holds comes through AbstractStructure.
	/// PropertiesFor links it back to NxMeta.
	/// </summary>
	[JsonObject, ValueClass,PropertiesFor("Garvovex.Engine.NxMeta")]
	public class NxMetaDef : AbstractStructure, INxMetaDef, IAbstractStructure
	{


	}
}
namespace Garvovex.Engine
{
	/// <summary>
	/// Mini chart layout holding four independent axis bounds, attribute-expression info and a
	/// validation error. It is paired both ways with NxMiniChartDef: LayoutFor here and
	/// PropertiesFor there.
	/// </summary>
	[JsonObject, ValueClass,LayoutFor("Garvovex.Engine.NxMiniChartDef")]
	public class NxMiniChart : AbstractStructure, INxMiniChart, IAbstractStructure
	{


			/// <summary>
			/// The four bounds are separate keys with no check that YMin is at most YMax or that
			/// XMin is at most XMax.
			/// </summary>
			[JsonProperty("qYMin")]
			public Double YMin
			{
				get
				{
					return this.Get<Double>("qYMin");
				}
				set
				{
					this.Set<Double>("qYMin", value);
				}
			}

			[JsonProperty("qYMax")]
			public Double YMax
			{
				get
				{
					return this.Get<Double>("qYMax");
				}
				set
				{
					this.Set<Double>("qYMax", value);
				}
			}

			[JsonProperty("qXMin")]
			public Double XMin
			{
				get
				{
					return this.Get<Double>("qXMin");
				}
				set
				{
					this.Set<Double>("qXMin", value);
				}
			}

			[JsonProperty("qXMax")]
			public Double XMax
			{
				get
				{
					return this.Get<Double>("qXMax");
				}
				set
				{
					this.Set<Double>("qXMax", value);
				}
			}

			[JsonProperty("qAttrExprInfo")]
			public IEnumerable<NxAttrExprInfo> AttrExprInfo
			{
				get
				{
					return this.Get<IEnumerable<NxAttrExprInfo>>("qAttrExprInfo");
				}
				set
				{
					this.Set<IEnumerable<NxAttrExprInfo>>("qAttrExprInfo", value);
				}
			}

			[JsonProperty("qError")]
			public NxValidationError Error
			{
				get
				{
					return this.Get<NxValidationError>("qError");
				}
				set
				{
					this.Set<NxValidationError>("qError", value);
				}
			}
			/// <summary>
			/// Seeds only qAttrExprInfo with an empty sequence. The four bounds and Error start
			/// unset.
			/// </summary>
			public NxMiniChart() 
			{
				this.Set<IEnumerable<NxAttrExprInfo>>("qAttrExprInfo", Enumerable.Empty<NxAttrExprInfo>());
			}
	}
}
namespace Garvovex.Engine
{
	/// <summary>
	/// Field-backed cell. Num and ElemNumber default to 0 when unassigned, so from these two fields
	/// alone an untouched cell cannot be told apart from one explicitly set to zero. Text and
	/// AttrExps default to null.
	/// </summary>
	[ValueClass]
	public class NxMiniChartCell : INxMiniChartCell
	{
		private string _text;
		private double _num;
		private int _elemNumber;
		private NxAttributeExpressionValues _attrExps;

		[JsonProperty("qText")]
		public string Text
		{
			get
			{
				return this._text;
			}
			set
			{
				this._text = value;
			}
		}

		[JsonProperty("qNum")]
		public double Num
		{
			get
			{
				return this._num;
			}
			set
			{
				this._num = value;
			}
		}

		[JsonProperty("qElemNumber")]
		public int ElemNumber
		{
			get
			{
				return this._elemNumber;
			}
			set
			{
				this._elemNumber = value;
			}
		}

		[JsonProperty("qAttrExps")]
		public NxAttributeExpressionValues AttrExps
		{
			get
			{
				return this._attrExps;
			}
			set
			{
				this._attrExps = value;
			}
		}
	}
}
namespace Garvovex.Engine
{
	/// <summary>
	/// Field-backed mini chart data. Min and Max here are plain double fields, unlike the
	/// store-backed qMin and qMax of NxMeasureInfo.
	/// </summary>
	[ValueClass]
	public class NxMiniChartData : INxMiniChartData
	{
		/// <summary>
		/// Sequence of NxMiniChartRows. It stays null until assigned because the class has no
		/// constructor.
		/// </summary>
		private IEnumerable<NxMiniChartRows> _matrix;
		private double _min;
		private double _max;
		private NxValidationError _error;

		[JsonProperty("qMatrix")]
		public IEnumerable<NxMiniChartRows> Matrix
		{
			get
			{
				return this._matrix;
			}
			set
			{
				this._matrix = value;
			}
		}

		[JsonProperty("qMin")]
		public double Min
		{
			get
			{
				return this._min;
			}
			set
			{
				this._min = value;
			}
		}

		[JsonProperty("qMax")]
		public double Max
		{
			get
			{
				return this._max;
			}
			set
			{
				this._max = value;
			}
		}

		[JsonProperty("qError")]
		public NxValidationError Error
		{
			get
			{
				return this._error;
			}
			set
			{
				this._error = value;
			}
		}
	}
}
namespace Garvovex.Engine
{
	/// <summary>
	/// Definition side of NxMiniChart, linked back to it by PropertiesFor.
	/// </summary>
	[JsonObject, ValueClass,PropertiesFor("Garvovex.Engine.NxMiniChart")]
	public class NxMiniChartDef : AbstractStructure, INxMiniChartDef, IAbstractStructure
	{


			[JsonProperty("qDef")]
			public string Def
			{
				get
				{
					return this.Get<string>("qDef");
				}
				set
				{
					this.Set<string>("qDef", value);
				}
			}

			[JsonProperty("qLibraryId")]
			public string LibraryId
			{
				get
				{
					return this.Get<string>("qLibraryId");
				}
				set
				{
					this.Set<string>("qLibraryId", value);
				}
			}

			[JsonProperty("qSortBy")]
			public SortCriteria SortBy
			{
				get
				{
					return this.Get<SortCriteria>("qSortBy");
				}
				set
				{
					this.Set<SortCriteria>("qSortBy", value);
				}
			}

			[JsonProperty("qOtherTotalSpec")]
			public OtherTotalSpecProp OtherTotalSpec
			{
				get
				{
					return this.Get<OtherTotalSpecProp>("qOtherTotalSpec");
				}
				set
				{
					this.Set<OtherTotalSpecProp>("qOtherTotalSpec", value);
				}
			}

			/// <summary>
			/// The constructor stores -1 here, so a new definition starts with -1 under
			/// qMaxNumberPoints instead of leaving the key unset. The setter accepts any integer
			/// without a range check.
			/// </summary>
			[JsonProperty("qMaxNumberPoints")]
			public int MaxNumberPoints
			{
				get
				{
					return this.Get<int>("qMaxNumberPoints");
				}
				set
				{
					this.Set<int>("qMaxNumberPoints", value);
				}
			}

			[JsonProperty("qAttributeExpressions")]
			public IEnumerable<NxAttrExprDef> AttributeExpressions
			{
				get
				{
					return this.Get<IEnumerable<NxAttrExprDef>>("qAttributeExpressions");
				}
				set
				{
					this.Set<IEnumerable<NxAttrExprDef>>("qAttributeExpressions", value);
				}
			}

			[JsonProperty("qNullSuppression")]
			public bool NullSuppression
			{
				get
				{
					return this.Get<bool>("qNullSuppression");
				}
				set
				{
					this.Set<bool>("qNullSuppression", value);
				}
			}
			/// <summary>
			/// Seeds qMaxNumberPoints and qAttributeExpressions. The two Set calls write different
			/// keys, so their order does not matter.
			/// </summary>
			public NxMiniChartDef() 
			{
				this.Set<int>("qMaxNumberPoints", -1);
				this.Set<IEnumerable<NxAttrExprDef>>("qAttributeExpressions", Enumerable.Empty<NxAttrExprDef>());
			}
	}
}
namespace Garvovex.Engine
{
	/// <summary>
	/// Field-backed with no constructor, so Ranges and ColumnsToSelect are both null until
	/// assigned.
	/// </summary>
	[ValueClass]
	public class NxMultiRangeSelectInfo : INxMultiRangeSelectInfo
	{
		private IEnumerable<NxRangeSelectInfo> _ranges;
		private IEnumerable<int> _columnsToSelect;

		[JsonProperty("qRanges")]
		public IEnumerable<NxRangeSelectInfo> Ranges
		{
			get
			{
				return this._ranges;
			}
			set
			{
				this._ranges = value;
			}
		}

		/// <summary>
		/// Integers are stored as given. Nothing here checks them for range or duplicates, or ties
		/// them to the entries in Ranges.
		/// </summary>
		[JsonProperty("qColumnsToSelect")]
		public IEnumerable<int> ColumnsToSelect
		{
			get
			{
				return this._columnsToSelect;
			}
			set
			{
				this._columnsToSelect = value;
			}
		}
	}
}
