using Garvovex.Engine;
using Newtonsoft.Json;
using System.Collections.Generic;

namespace SelneTro.Client
{

	/// <summary>
	/// The view of a measure
	/// </summary>
	[LayoutFor("SelneTro.Client.MeasureObjectViewDef")]
	public interface IMeasureObjectView :
		IJsonObject,
		IAbstractStructure
	{

		/// <summary>
		/// The measure's tilte
		/// </summary>
		[JsonProperty("title")]
		string Title { get; set; }

		/// <summary>
		/// The measure's tags
		/// </summary>
		[JsonProperty("tags")]
		IEnumerable<string> Tags { get; set; }
	}

}
