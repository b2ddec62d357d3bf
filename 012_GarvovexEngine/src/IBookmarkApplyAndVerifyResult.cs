using System.Collections.Generic;
using Newtonsoft.Json;

namespace Garvovex.Engine
{
	/// <summary>
	/// The members of <see cref="BookmarkApplyAndVerifyResult"/>.
	/// </summary>
	[ValueClass]
	public interface IBookmarkApplyAndVerifyResult
	{
		[JsonProperty("qApplySuccess")]
		bool ApplySuccess { get; set; }

		[JsonProperty("qWarnings")]
		IEnumerable<BookmarkFieldVerifyWarning> Warnings { get; set; }

		/// <summary>
		/// Group state outcomes are reported in their own nested result, apart from the field
		/// warnings.
		/// </summary>
		[JsonProperty("qGroupStateResult")]
		ApplyGroupStatesResult GroupStateResult { get; set; }
	}
}
