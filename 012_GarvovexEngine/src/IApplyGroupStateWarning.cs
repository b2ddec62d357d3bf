using System.Collections.Generic;
using Newtonsoft.Json;

namespace Garvovex.Engine
{
	/// <summary>
	/// The members of <see cref="ApplyGroupStateWarning"/>.
	/// </summary>
	[ValueClass]
	public interface IApplyGroupStateWarning
	{
		[JsonProperty("qState")]
		GroupState State { get; set; }

		[JsonProperty("qType")]
		ApplyGroupStateWarningType Type { get; set; }
	}
}
