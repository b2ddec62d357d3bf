using System.Collections.Generic;
using Newtonsoft.Json;

namespace Garvovex.Engine
{
	/// <summary>
	/// The members of <see cref="AppScript"/>.
	/// </summary>
	[ValueClass]
	public interface IAppScript : IAbstractStructure
	{
		/// <summary>
		/// Carries the script text together with its meta and its lock flag.
		/// </summary>
		[JsonProperty("qScript")]
		string Script { get; set; }

		[JsonProperty("qMeta")]
		NxMeta Meta { get; set; }

		[JsonProperty("qIsLocked")]
		bool IsLocked { get; set; }
	}
}
