using System.Collections.Generic;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Garvovex.Engine
{
	/// <summary>
	/// Engine value type; the members are those of <see cref="IGenericDerivedFieldsProperties"/>.
	/// </summary>
	[JsonObject]
	[ValueClass]
	public class GenericDerivedFieldsProperties : AbstractStructure, IGenericDerivedFieldsProperties
	{
		[JsonProperty("qInfo")]
		public NxInfo Info { get { return Get<NxInfo>("qInfo"); } set { Set<NxInfo>("qInfo", value); } }

		/// <summary>
		/// The definition is referred to by its id string, not by the definition object.
		/// </summary>
		[JsonProperty("qDerivedDefinitionId")]
		public string DerivedDefinitionId { get { return Get<string>("qDerivedDefinitionId"); } set { Set<string>("qDerivedDefinitionId", value); } }

		/// <summary>
		/// Holds a list of field names, stored and serialized under the single key qFieldName.
		/// </summary>
		[JsonProperty("qFieldName")]
		public IEnumerable<string> FieldName { get { return Get<IEnumerable<string>>("qFieldName"); } set { Set<IEnumerable<string>>("qFieldName", value); } }

		[JsonProperty("qMetaDef")]
		public NxMetaDef MetaDef { get { return Get<NxMetaDef>("qMetaDef"); } set { Set<NxMetaDef>("qMetaDef", value); } }
	}
}
