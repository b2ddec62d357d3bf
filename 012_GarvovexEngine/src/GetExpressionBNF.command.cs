using System.Collections.Generic;

using Newtonsoft.Json;

namespace Garvovex.Engine
{
	/// <summary>Result returned from the <see cref="Doc.GetExpressionBNF"/>.</summary>
	[ValueClass]
	public class GetExpressionBNFResult : IGetExpressionBNFResult
	{
		/// <summary>
		/// Null, not empty, when qBnfDefs is absent from the response, so enumerate only after a
		/// null check.
		/// </summary>
		private IEnumerable<BNFDef> _bnfDefs;

		/// <summary>List of field names included in of the returned rule.</summary>
		[JsonProperty("qBnfDefs")]
		public IEnumerable<BNFDef> BnfDefs
		{
			get
			{
				return _bnfDefs;
			}

			set
			{
				_bnfDefs = value;
			}
		}

		/// <summary>
		/// Compared as a plain string; this class does not parse or validate its content.
		/// </summary>
		private string _bnfHash;

		/// <summary>Representation of the hash of the current list of available resources.</summary>
		[JsonProperty("qBnfHash")]
		public string BnfHash
		{
			get
			{
				return _bnfHash;
			}

			set
			{
				_bnfHash = value;
			}
		}
	}
}
