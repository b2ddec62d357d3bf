/*
 * Holds data classes that Newtonsoft.Json maps to and from JSON objects whose keys start with "q".
 * They describe script dimensions and measures, their fields, coloring, gradients and number
 * formats, plus the field values of one selection state. Each public property passes straight
 * through to a private backing field with no checks, so strings and collections stay null unless
 * the JSON or a caller supplies them. The types nest: a dimension holds a ScriptColorDef and a
 * list of ScriptFieldDef, while a measure holds a ScriptColorDef, a ScriptGradientColorDef made of
 * ScriptColorDef entries, and a ScriptFormatDef. A few fields start at non-default values, and
 * those values remain whenever the matching key is missing from the input.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace Garvovex.Engine
{
	[ValueClass()]
	internal class ScriptColorDef : IScriptColorDef
	{
		[JsonProperty("qcolor")]
		public string color { get { return _color; } set { _color = value; } }
		[JsonProperty("qindex")]
		public int index { get { return _index; } set { _index = value; } }
		private string _color;
		/// <summary>
		/// Starts at -1, not 0. Newtonsoft.Json leaves a field unchanged when its key is absent, so
		/// an object read from JSON without "qindex" reports -1. That is distinct from an explicit
		/// index of 0.
		/// </summary>
		private int _index = -1;//default value according to ori implementation
	}

	[ValueClass()]
	internal class ScriptDimensionDef : IScriptDimensionDef
	{
		[JsonProperty("qid")]
		public string id { get { return _id; } set { _id = value; } }
		[JsonProperty("qdescription")]
		public string description { get { return _description; } set { _description = value; } }
		[JsonProperty("qtags")]
		public IEnumerable<string> tags { get { return _tags; } set { _tags = value; } }
		[JsonProperty("qlabelExpression")]
		public string labelExpression { get { return _labelExpression; } set { _labelExpression = value; } }
		[JsonProperty("qcoloring")]
		public ScriptColorDef coloring { get { return _coloring; } set { _coloring = value; } }
		[JsonProperty("qgrouping")]
		public string grouping { get { return _grouping; } set { _grouping = value; } }
		/// <summary>
		/// Each entry pairs a definition string with a label. The list is stored as given, so order
		/// and duplicates from the JSON are kept.
		/// </summary>
		[JsonProperty("qfields")]
		public IEnumerable<ScriptFieldDef> fields { get { return _fields; } set { _fields = value; } }
		private string _id;
		private string _description;
		private IEnumerable<string> _tags;
		private string _labelExpression;
		private ScriptColorDef _coloring;
		private string _grouping;
		private IEnumerable<ScriptFieldDef> _fields;
	}

	[ValueClass()]
	internal class ScriptFieldDef : IScriptFieldDef
	{
		[JsonProperty("qdef")]
		public string def { get { return _def; } set { _def = value; } }
		[JsonProperty("qlabel")]
		public string label { get { return _label; } set { _label = value; } }
		private string _def;
		private string _label;
	}

	[ValueClass()]
	internal class ScriptFormatDef : IScriptFormatDef
	{
		/// <summary>
		/// The enum is written to and read from JSON through whatever converter settings the
		/// serializer uses. No mapping of the enum is done here.
		/// </summary>
		[JsonProperty("qtype")]
		public FieldAttrType type { get { return _type; } set { _type = value; } }
		[JsonProperty("qndec")]
		public int ndec { get { return _ndec; } set { _ndec = value; } }
		[JsonProperty("quseThou")]
		public int useThou { get { return _useThou; } set { _useThou = value; } }
		[JsonProperty("qfmt")]
		public string fmt { get { return _fmt; } set { _fmt = value; } }
		[JsonProperty("qdec")]
		public string dec { get { return _dec; } set { _dec = value; } }
		[JsonProperty("qthou")]
		public string thou { get { return _thou; } set { _thou = value; } }
		/// <summary>
		/// Starts at UNKNOWN, so a format read from JSON without "qtype" still has a defined type
		/// rather than the enum's zero value.
		/// </summary>
		private FieldAttrType _type = FieldAttrType.UNKNOWN; //default value according to ori implementation
		/// <summary>
		/// Starts at 10, so a format read from JSON without "qndec" reports 10 rather than 0.
		/// </summary>
		private int _ndec = 10; //default value according to ori implementation
		/// <summary>
		/// Stored as an int, not a bool, and starts at 0.
		/// </summary>
		private int _useThou = 0; //default value according to ori implementation
		private string _fmt;
		private string _dec;
		private string _thou;
	}

	[ValueClass()]
	internal class ScriptGradientColorDef : IScriptGradientColorDef
	{
		[JsonProperty("qcolors")]
		public IEnumerable<ScriptColorDef> colors { get { return _colors; } set { _colors = value; } }
		[JsonProperty("qlimits")]
		public IEnumerable<double> limits { get { return _limits; } set { _limits = value; } }
		/// <summary>
		/// Each of the three lists is set on its own. No code here ties together the lengths of
		/// colors, limits and breakTypes.
		/// </summary>
		[JsonProperty("qbreakTypes")]
		public IEnumerable<bool> breakTypes { get { return _breakTypes; } set { _breakTypes = value; } }
		[JsonProperty("qlimitType")]
		public string limitType { get { return _limitType; } set { _limitType = value; } }
		private IEnumerable<ScriptColorDef> _colors;
		private IEnumerable<double> _limits;
		private IEnumerable<bool> _breakTypes;
		private string _limitType;
	}

	[ValueClass()]
	internal class ScriptMeasureDef : IScriptMeasureDef
	{
		[JsonProperty("qid")]
		public string id { get { return _id; } set { _id = value; } }
		[JsonProperty("qdescription")]
		public string description { get { return _description; } set { _description = value; } }
		[JsonProperty("qtags")]
		public IEnumerable<string> tags { get { return _tags; } set { _tags = value; } }
		[JsonProperty("qlabelExpression")]
		public string labelExpression { get { return _labelExpression; } set { _labelExpression = value; } }
		[JsonProperty("qcoloring")]
		public ScriptColorDef coloring { get { return _coloring; } set { _coloring = value; } }
		/// <summary>
		/// A measure can carry both a single coloring and a gradient. This class does not choose
		/// between them.
		/// </summary>
		[JsonProperty("qgradient")]
		public ScriptGradientColorDef gradient { get { return _gradient; } set { _gradient = value; } }
		[JsonProperty("qexpression")]
		public string expression { get { return _expression; } set { _expression = value; } }
		[JsonProperty("qformat")]
		public ScriptFormatDef format { get { return _format; } set { _format = value; } }
		private string _id;
		private string _description;
		private IEnumerable<string> _tags;
		private string _labelExpression;
		private ScriptColorDef _coloring;
		private ScriptGradientColorDef _gradient;
		private string _expression;
		private ScriptFormatDef _format;
	}

	/// <summary>
	/// Current field values of all fields in the specified states.
	/// </summary>
	[ValueClass()]
	public class StateFieldValues : IStateFieldValues
	{
		/// <summary>
		/// Unlike the lowercase keys of the script classes above, this class uses capitalized JSON
		/// keys such as "qStateName".
		/// </summary>
		[JsonProperty("qStateName")]
		public string StateName { get { return _stateName; } set { _stateName = value; } }
		[JsonProperty("qFieldValues")]
		public IEnumerable<FieldValue> FieldValues { get { return _fieldValues; } set { _fieldValues = value; } }

		private string _stateName;
		private IEnumerable<FieldValue> _fieldValues;
	}

}
