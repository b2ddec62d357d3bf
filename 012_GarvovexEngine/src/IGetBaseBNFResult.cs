/*
 * Holds a grammar result as a list of BNF definitions plus a hash string, both mapped to JSON
 * keys.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace Garvovex.Engine
{
	[ValueClass]
	public interface IGetBaseBNFResult
	{
		[JsonProperty("qBnfDefs")]
		IEnumerable<BNFDef> BnfDefs { get; set; }

		[JsonProperty("qBnfHash")]
		string BnfHash { get; set; }
	}
}
