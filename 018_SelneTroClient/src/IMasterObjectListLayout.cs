using Garvovex.Engine;
using Newtonsoft.Json;

namespace SelneTro.Client
{

	/// <summary>
	/// Represents the resulting information for a master object list.
	/// </summary>
	[LayoutFor("SelneTro.Client.MasterObjectListProperties")]
	public interface IMasterObjectListLayout :
		IGenericObjectListLayout
	{

		/// <summary>
		/// Gets an object with the list of master objects and their properties.
		/// </summary>
		[JsonProperty("qAppObjectList")]
		MasterObjectObjectViewList AppObjectList
		{
			// The evaluated list of master objects, produced from AppObjectListDef on
			// IMasterObjectListProperties.
			get;
			set;
		}
	}

}
