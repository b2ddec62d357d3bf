using Garvovex.Engine;
using Newtonsoft.Json;

namespace SelneTro.Client
{

	/// <summary>
	/// The view of a measureobject
	/// </summary>
	[PropertiesFor("SelneTro.Client.MeasureObjectView")]
	public interface IMeasureObjectViewDef :
		IJsonObject,
		IAbstractStructure
	{

		/// <summary>
		/// Gets the measure's title
		/// </summary>
		[JsonProperty("title")]
		string Title { get; set; }

		/// <summary>
		/// The measure's tags
		/// </summary>
		[JsonProperty("tags")]
		string Tags { get; set; }
	}

}
