using System.Collections.Generic;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Garvovex.Engine;
using Garvovex.Engine.Internal;

namespace Garvovex.Engine
{
	/// <summary>
	/// Layout of a selection object; LayoutFor links it to the definition below.
	/// </summary>
	[JsonObject]
	[ValueClass]
	[LayoutFor("Garvovex.Engine.SelectionObjectDef")]
	public interface ISelectionObject : IAbstractStructure
	{
		/// <summary>
		/// BackCount and ForwardCount give the depth of the selection history on each side.
		/// </summary>
		[JsonProperty("qBackCount")]
		int BackCount { get; set; }

		[JsonProperty("qForwardCount")]
		int ForwardCount { get; set; }

		[JsonProperty("qSelections")]
		IEnumerable<NxCurrentSelectionItem> Selections { get; set; }

		[JsonProperty("qStateName")]
		string StateName { get; set; }
	}

	/// <summary>
	/// ValueClass to capture the API details of the read/write properties
	/// of a selection object. This is the result of remove read-only properties 
	/// from the layout interface definition.
	/// </summary>
	[JsonObject]
	[ValueClass]
	[PropertiesFor("Garvovex.Engine.SelectionObject")]
	public interface ISelectionObjectDef : IAbstractStructure
	{
		[JsonProperty("qStateName")]
		string StateName { get; set; }
	}
}
