using Garvovex.Engine;
using Newtonsoft.Json;
using System.Collections.Generic;

namespace SelneTro.Client
{

	/// <summary>
	/// The view of a dimension
	/// </summary>
	[LayoutFor("SelneTro.Client.DimensionObjectViewDef")]
	public interface IDimensionObjectView :
		IJsonObject,
		IAbstractStructure
	{

		/// <summary>
		/// The dimension's title
		/// </summary>
		[JsonProperty("title")]
		string Title { get; set; }

		/// <summary>
		/// The dimension's description
		/// </summary>
		[JsonProperty("description")]
		string Description { get; set; }

		/// <summary>
		/// The dimension's tags
		/// </summary>
		[JsonProperty("tags")]
		IEnumerable<string> Tags { get; set; }

		/// <summary>
		/// The dimension's grouping
		/// </summary>
		[JsonProperty("grouping")]
		NxGrpType Grouping { get; set; }
	}

}
