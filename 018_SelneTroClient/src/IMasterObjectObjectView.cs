using Garvovex.Engine;
using Newtonsoft.Json;

namespace SelneTro.Client
{

	/// <summary>
	/// The view of a master object
	/// </summary>
	[LayoutFor("SelneTro.Client.MasterObjectObjectViewDef")]
	public interface IMasterObjectObjectView :
		IJsonObject,
		IAbstractStructure
	{

		/// <summary>
		/// The master object's title
		/// </summary>
		[JsonProperty("title")]
		string Title { get; set; }

		/// <summary>
		/// The master object's description
		/// </summary>
		[JsonProperty("description")]
		string Description { get; set; }

		/// <summary>
		/// The master object's visualization
		/// </summary>
		[JsonProperty("visualization")]
		string Visualization { get; set; }
	}

}
