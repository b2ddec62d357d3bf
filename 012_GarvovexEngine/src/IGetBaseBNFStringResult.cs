/*
 * Holds a grammar as one BNF string together with its hash string.
 */
using Newtonsoft.Json;

namespace Garvovex.Engine
{
	[ValueClass]
	public interface IGetBaseBNFStringResult
	{
		[JsonProperty("qBnfStr")]
		string BnfStr { get; set; }

		[JsonProperty("qBnfHash")]
		string BnfHash { get; set; }
	}
}
