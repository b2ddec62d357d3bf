using System.Collections.Generic;
using Newtonsoft.Json;

namespace Garvovex.Engine
{
	/// <summary>
	/// The names of the extensions the engine knows.
	/// </summary>
	[JsonObject]
	[ValueClass, LayoutFor("Garvovex.Engine.ExtensionListDef")]
	public class ExtensionList : AbstractStructure
	{
		[JsonProperty("qItems")]
		public IEnumerable<string> Items { get => Get<IEnumerable<string>>("qItems"); set => Set("qItems", value); }
	}
}
