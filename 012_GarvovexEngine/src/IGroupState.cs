/*
 * Records the active field definition for the group that Info identifies.
 */
using Newtonsoft.Json;

namespace Garvovex.Engine
{
	[ValueClass]
	public interface IGroupState
	{
		[JsonProperty("qInfo")]
		NxInfo Info { get; set; }

		[JsonProperty("qActiveFieldDef")]
		string ActiveFieldDef { get; set; }
	}
}
