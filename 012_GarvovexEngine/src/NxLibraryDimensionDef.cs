/*
 * Describes a library dimension as named entries held by the AbstractStructure base. Each property
 * reads and writes one entry through Get and Set, under the same key its JsonProperty attribute
 * gives for Newtonsoft serialization. The constructor seeds the field lists and the script flag,
 * so a new instance holds those entries before any caller sets them.
 */
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace Garvovex.Engine
{
	/// <summary>
	/// DimensionDef struct holding properties used when creating a new dimension.
	/// </summary>
	/// <example>
	/// var def = new NxLibraryDimensionDef
	/// {
	///     FieldDefs = new []{"Country","City"},
	///     Alias = "Places",
	///     FieldLabels = new[]{"Country","City"},
	///     Grouping = NxGrpType.NX_GRP_HIERARCHY
	/// };
	/// </example>
	[JsonObject, ValueClass, PropertiesFor("Garvovex.Engine.NxLibraryDimension")]
	public class NxLibraryDimensionDef : AbstractStructure, INxLibraryDimensionDef
	{
		/// <summary>
		/// The key string appears in both the attribute and the accessors, so renaming one means
		/// renaming the others to keep them in step.
		/// </summary>
		[JsonProperty("qGrouping")]
		public NxGrpType Grouping {
			get { return Get<NxGrpType>("qGrouping"); }
			set { Set("qGrouping", value); }
		}

		[JsonProperty("qFieldDefs")]
		public IEnumerable<string> FieldDefs {
			get { return Get<IEnumerable<string>>("qFieldDefs"); }
			set { Set("qFieldDefs", value); }
		}

		[JsonProperty("qFieldLabels")]
		public IEnumerable<string> FieldLabels {
			get { return Get<IEnumerable<string>>("qFieldLabels"); }
			set { Set("qFieldLabels", value); }
		}

		[JsonProperty("qLabelExpression")]
		public string LabelExpression {
			get { return Get<string>("qLabelExpression"); }
			set { Set("qLabelExpression", value); }
		}

		[JsonProperty("qAlias")]
		public string Alias {
			get { return Get<string>("qAlias"); }
			set { Set("qAlias", value); }
		}

		[JsonProperty("qScriptGenerated")]
		public bool ScriptGenerated
		{
		    get { return Get<bool>("qScriptGenerated"); }
		    set { Set("qScriptGenerated", value); }
		}

		///<summary>
		/// Constructor.
		///</summary>
		public NxLibraryDimensionDef()
		{
			// FieldDefs and FieldLabels start as empty sequences; the example pairs each field
			// with the label at the same position.
			Set("qFieldDefs", Enumerable.Empty<string>());
			Set("qFieldLabels", Enumerable.Empty<string>());
			Set("qScriptGenerated", false);
		}
	}
}
