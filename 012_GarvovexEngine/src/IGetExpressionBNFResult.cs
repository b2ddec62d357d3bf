/*
 * Holds expression grammar definitions and their hash, in the same shape as the base BNF result.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace Garvovex.Engine
{
	[ValueClass]
	public interface IGetExpressionBNFResult
	{
		[JsonProperty("qBnfDefs")]
		IEnumerable<BNFDef> BnfDefs { get; set; }

		[JsonProperty("qBnfHash")]
		string BnfHash { get; set; }
	}
}
