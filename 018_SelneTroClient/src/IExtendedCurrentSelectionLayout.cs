using Garvovex.Engine;
using Newtonsoft.Json;
using System.Collections.Generic;

namespace SelneTro.Client
{

	/// <summary>
	/// Represents the resulting information for a extended selections state.
	/// </summary>
	[LayoutFor("SelneTro.Client.ExtendedCurrentSelectionProperties")]
	public interface IExtendedCurrentSelectionLayout :
		IGenericObjectLayout,
		IAbstractStructure
	{

		/// <summary>
		/// The list of single field containers.
		/// </summary>
		[JsonProperty("fields")]
		IEnumerable<SingleFieldContainer> Fields
		{
			// This is the evaluated counterpart of the "fields" definitions in
			// IExtendedCurrentSelectionProperties. It has the same JSON key.
			get;
			set;
		}
	}

}
