using Garvovex.Engine;
using Newtonsoft.Json;

namespace SelneTro.Client
{

	/// <summary>
	/// The view of a master object
	/// </summary>
	[PropertiesFor("SelneTro.Client.MasterObjectObjectView")]
	public interface IMasterObjectObjectViewDef :
		IJsonObject,
		IAbstractStructure
	{

		/// <summary>
		/// Gets the master object's title
		/// </summary>
		[JsonProperty("title")]
		string Title { get; set; }

		/// <summary>
		/// Gets the master object's description
		/// </summary>
		[JsonProperty("description")]
		string Description { get; set; }

		/// <summary>
		/// Gets the master object's visualization
		/// </summary>
		[JsonProperty("visualization")]
		string Visualization { get; set; }
	}

}
