using System.Collections.Generic;
using Newtonsoft.Json;

namespace Garvovex.Engine
{
	/// <summary>
	/// The members of <see cref="BookmarkFieldVerifyWarning"/>.
	/// </summary>
	[ValueClass]
	public interface IBookmarkFieldVerifyWarning
	{
		/// <summary>
		/// State is a plain string name here, unlike the GroupState-typed State in
		/// IApplyGroupStateWarning.
		/// </summary>
		[JsonProperty("qState")]
		string State { get; set; }

		[JsonProperty("qField")]
		string Field { get; set; }

		[JsonProperty("qVerifyResult")]
		BookmarkFieldVerifyResultState VerifyResult { get; set; }

		[JsonProperty("qMissingValues")]
		IEnumerable<string> MissingValues { get; set; }
	}
}
