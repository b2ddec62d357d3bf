using System.Collections.Generic;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Garvovex.Engine
{
	/// <summary>
	/// Engine value type; the members are those of <see cref="INxValidationError"/>.
	/// </summary>
	[JsonObject]
	[ValueClass]
	public class NxValidationError : AbstractStructure, INxValidationError
	{
		/// <summary>
		/// Values live in the AbstractStructure under their engine names. The key passed to Get and
		/// Set must match the JsonProperty name.
		/// </summary>
		[JsonProperty("qErrorCode")]
		public int ErrorCode { get { return Get<int>("qErrorCode"); } set { Set<int>("qErrorCode", value); } }

		[JsonProperty("qContext")]
		public string Context { get { return Get<string>("qContext"); } set { Set<string>("qContext", value); } }

		[JsonProperty("qExtendedMessage")]
		public string ExtendedMessage { get { return Get<string>("qExtendedMessage"); } set { Set<string>("qExtendedMessage", value); } }
	}
}
