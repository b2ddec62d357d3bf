using System.Collections.Generic;
using Newtonsoft.Json;

namespace Garvovex.Engine
{
	/// <summary>
	/// The members of <see cref="AppScriptMeta"/>.
	/// </summary>
	[ValueClass]
	public interface IAppScriptMeta : IAbstractStructure
	{
		[JsonProperty("qMeta")]
		NxMeta Meta { get; set; }

		[JsonProperty("qIsLocked")]
		bool IsLocked { get; set; }
	}
}
