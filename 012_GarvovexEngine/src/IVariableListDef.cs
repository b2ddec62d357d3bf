using System.Collections.Generic;
using Newtonsoft.Json;
using Garvovex.Engine.Internal;

namespace Garvovex.Engine
{
	/// <summary>
	/// The members of <see cref="VariableListDef"/>.
	/// </summary>
	[ValueClass]
	public interface IVariableListDef : IAbstractStructure
	{
		[JsonProperty("qType")]
		string Type { get; set; }

		/// <summary>
		/// ShowReserved, ShowConfig and ShowSession are independent; Data travels untyped as qData.
		/// </summary>
		[JsonProperty("qShowReserved")]
		bool ShowReserved { get; set; }

		[JsonProperty("qShowConfig")]
		bool ShowConfig { get; set; }

		[JsonProperty("qData")]
		JsonObject Data { get; set; }

		[JsonProperty("qShowSession")]
		bool ShowSession { get; set; }
	}
}
