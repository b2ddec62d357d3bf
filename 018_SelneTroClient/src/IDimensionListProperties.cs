using Garvovex.Engine;
using Newtonsoft.Json;

namespace SelneTro.Client
{

	/// <summary>
	/// Properties interface for <see cref = "SelneTro.Client.IDimensionList" />
	/// </summary>
	[PropertiesFor("SelneTro.Client.DimensionListLayout")]
	public interface IDimensionListProperties :
		IGenericObjectListProperties
	{

		/// <summary>
		/// Gets or sets the properties for the dimension list.
		/// </summary>
		[JsonProperty("qDimensionListDef")]
		DimensionObjectViewListDef DimensionListDef { get; set; }
	}
}
