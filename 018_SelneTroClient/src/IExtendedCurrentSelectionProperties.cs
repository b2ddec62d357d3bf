using Garvovex.Engine;
using Newtonsoft.Json;
using System.Collections.Generic;

namespace SelneTro.Client
{

	/// <summary>
	/// Properties interface for <see cref = "SelneTro.Client.IExtendedCurrentSelection" />
	/// </summary>
	[PropertiesFor("SelneTro.Client.ExtendedCurrentSelectionLayout")]
	public interface IExtendedCurrentSelectionProperties :
		IGenericObjectProperties,
		IAbstractStructure
	{

		/// <summary>
		/// The list of single field containers.
		/// </summary>
		[JsonProperty("fields")]
		IEnumerable<SingleFieldContainerDef> Fields
		{
			// Each SingleFieldContainerDef here evaluates into a SingleFieldContainer under the
			// same "fields" key in the layout.
			get;
			set;
		}
	}

}
