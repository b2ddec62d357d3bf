using Garvovex.Engine;
using Newtonsoft.Json;

namespace SelneTro.Client
{

	/// <summary>
	/// The view of a dimension
	/// </summary>
	[PropertiesFor("SelneTro.Client.DimensionObjectView")]
	public interface IDimensionObjectViewDef :
		IJsonObject,
		IAbstractStructure
	{

		/// <summary>
		/// Gets the dimension's title
		/// </summary>
		[JsonProperty("title")]
		string Title { get; set; }

		/// <summary>
		/// Gets the dimension's description
		/// </summary>
		[JsonProperty("description")]
		string Description { get; set; }

		/// <summary>
		/// Gets the dimension's tags
		/// </summary>
		[JsonProperty("tags")]
		string Tags { get; set; }

		/// <summary>
		/// Gets the dimension's grouping
		/// </summary>
		[JsonProperty("grouping")]
		string Grouping { get; set; }
	}

}
