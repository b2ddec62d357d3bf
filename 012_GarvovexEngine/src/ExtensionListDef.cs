using System.Collections.Generic;
using Newtonsoft.Json;

namespace Garvovex.Engine
{
	/// <summary>
	/// Asks for the list of extensions.
	/// </summary>
	[JsonObject]
	[ValueClass, PropertiesFor("Garvovex.Engine.ExtensionList")]
	public class ExtensionListDef : AbstractStructure
	{
	}
}
