using Garvovex.Engine;
using Newtonsoft.Json;

namespace SelneTro.Client
{

	/// <summary>
	/// Represents the resulting information for a selections object.
	/// </summary>
	[LayoutFor("SelneTro.Client.CurrentSelectionProperties")]
	public interface ICurrentSelectionLayout :
		IGenericObjectLayout,
		IAbstractStructure
	{

		/// <summary>
		/// Gets the selection status of the selections object.
		/// </summary>
		[JsonProperty("qSelectionObject")]
		SelectionObject SelectionObject
		{
			// This is the evaluated form of SelectionObjectDef from ICurrentSelectionProperties.
			get;
			set;
		}
	}

}
