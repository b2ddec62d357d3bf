using System.Collections.Generic;
using Newtonsoft.Json;

namespace Garvovex.Engine
{
	/// <summary>
	/// The members of <see cref="AppScriptObject"/>.
	/// </summary>
	[ValueClass]
	public interface IAppScriptObject : IAbstractStructure
	{
		[JsonProperty("qScript")]
		string Script { get; set; }

		/// <summary>
		/// Both lists use the fully qualified IEnumerable, which is the same type as the imported
		/// one.
		/// </summary>
		[JsonProperty("qBreakpointList")]
		System.Collections.Generic.IEnumerable<EditorBreakpoint> BreakpointList { get; set; }

		[JsonProperty("qFavoriteVariables")]
		System.Collections.Generic.IEnumerable<string> FavoriteVariables { get; set; }
	}
}
