using System.Collections.Generic;
using Newtonsoft.Json;

namespace Garvovex.Engine
{
	/// <summary>
	/// The members of <see cref="ApplyGroupStatesResult"/>.
	/// </summary>
	[ValueClass]
	public interface IApplyGroupStatesResult
	{
		[JsonProperty("qApplySuccess")]
		bool ApplySuccess { get; set; }

		/// <summary>
		/// The success flag and the warnings are separate fields, so check both.
		/// </summary>
		[JsonProperty("qWarnings")]
		IEnumerable<ApplyGroupStateWarning> Warnings { get; set; }
	}
}
