/*
 * Describes a library measure as named entries held by the AbstractStructure base. Each property
 * stores its value through Get and Set, under the key that its JsonProperty attribute also uses
 * for serialization. The constructor seeds only the expression list and the script flag, leaving
 * the other entries to callers.
 */
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace Garvovex.Engine
{
	/// <summary> MeasureDef struct. Used when creating a new measure </summary>
	[JsonObject, ValueClass, PropertiesFor("Garvovex.Engine.NxLibraryMeasure")]
	public class NxLibraryMeasureDef : AbstractStructure, INxLibraryMeasureDef
	{
		/// <summary>
		/// The attribute key and the accessor key must match, as in every property here.
		/// </summary>
		[JsonProperty("qLabel")]
		public string Label {
			get { return Get<string>("qLabel"); }
			set { Set("qLabel", value); }
		}

		[JsonProperty("qDef")]
		public string Def {
			get { return Get<string>("qDef"); }
			set { Set("qDef", value); }
		}

		[JsonProperty("qGrouping")]
		public NxGrpType Grouping {
			get { return Get<NxGrpType>("qGrouping"); }
			set { Set("qGrouping", value); }
		}

		[JsonProperty("qExpressions")]
		public IEnumerable<string> Expressions {
			get { return Get<IEnumerable<string>>("qExpressions"); }
			set { Set("qExpressions", value); }
		}

		[JsonProperty("qActiveExpression")]
		public int ActiveExpression {
			get { return Get<int>("qActiveExpression"); }
			set { Set("qActiveExpression", value); }
		}

		[JsonProperty("qLabelExpression")]
		public string LabelExpression {
			get { return Get<string>("qLabelExpression"); }
			set { Set("qLabelExpression", value); }
		}

		[JsonProperty("qNumFormat")]
		public FieldAttributes NumFormat {
			get { return Get<FieldAttributes>("qNumFormat"); }
			set { Set("qNumFormat", value); }
		}

		[JsonProperty("qScriptGenerated")]
		public bool ScriptGenerated {
			get { return Get<bool>("qScriptGenerated"); }
			set { Set("qScriptGenerated", value); }
		}

		/// <summary> Constructor </summary>
		public NxLibraryMeasureDef() {
			// Unlike the dimension definition, only Expressions gets a starting sequence here;
			// Label, Def and NumFormat stay unset until assigned.
			Set("qExpressions", Enumerable.Empty<string>());
			Set("qScriptGenerated", false);
		}
	}
}
