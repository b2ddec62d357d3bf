using Garvovex.Engine;
using Newtonsoft.Json;

namespace SelneTro.Client
{

	/// <summary>
	/// Represents the layout of the Dimension List.
	/// </summary>
	[LayoutFor("SelneTro.Client.DimensionListProperties")]
	public interface IDimensionListLayout :
		IGenericObjectListLayout
	{

		/// <summary>
		/// Gets or sets the Dimension List.
		/// </summary>
		[JsonProperty("qDimensionList")]
		DimensionObjectViewList DimensionList { get; set; }
	}

}
