using Garvovex.Engine;
using Newtonsoft.Json;

namespace SelneTro.Client
{

	/// <summary>
	/// Properties interface for <see cref = "SelneTro.Client.IMeasureList" />
	/// </summary>
	[PropertiesFor("SelneTro.Client.MeasureListLayout")]
	public interface IMeasureListProperties :
		IGenericObjectListProperties
	{

		/// <summary>
		/// Gets or sets the properties for the measure list.
		/// </summary>
		[JsonProperty("qMeasureListDef")]
		MeasureObjectViewListDef MeasureListDef { get; set; }
	}

}
