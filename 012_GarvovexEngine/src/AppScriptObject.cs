/*
 * Holds a script with its editor breakpoints and favorite variable names, each kept in
 * AbstractStructure's keyed store under its JSON name.
 */
using Garvovex.Engine;
using Newtonsoft.Json;
namespace Garvovex.Engine
{
	[JsonObject]
	[ValueClass]
	public class AppScriptObject : AbstractStructure, IAppScriptObject
	{
		[JsonProperty("qScript")] 
		public string Script
		{
			get { return Get<string>("qScript"); }
			set { Set("qScript", value); }
		}
		[JsonProperty("qBreakpointList")] 
		public System.Collections.Generic.IEnumerable<EditorBreakpoint> BreakpointList
		{
			get { return Get<System.Collections.Generic.IEnumerable<EditorBreakpoint>>("qBreakpointList"); }
			set { Set("qBreakpointList", value); }
		}
		[JsonProperty("qFavoriteVariables")] 
		public System.Collections.Generic.IEnumerable<string> FavoriteVariables
		{
			get { return Get<System.Collections.Generic.IEnumerable<string>>("qFavoriteVariables"); }
			set { Set("qFavoriteVariables", value); }
		}
		/// <summary>
		/// Seeds both lists with empty sequences, so reading BreakpointList or FavoriteVariables on
		/// a new object yields an empty enumeration rather than whatever Get gives for an unset
		/// key.
		/// </summary>
		public AppScriptObject() 
		{
			Set("qBreakpointList", System.Linq.Enumerable.Empty<EditorBreakpoint>());
			Set("qFavoriteVariables", System.Linq.Enumerable.Empty<string>());
		}
	}
}
