using Garvovex.Engine;
using Newtonsoft.Json;

namespace SelneTro.Client
{

	/// <summary>
	/// Represents the layout of the Dimension.
	/// </summary>
	[LayoutFor("SelneTro.Client.DimensionProperties")]
	public interface IDimensionLayout :
		IGenericDimensionLayout,
		IAbstractStructure
	{

		/// <summary>
		/// Gets or sets the SelneTro-based metadata for the dimension.
		/// </summary>
		[JsonProperty("qMeta")]
		MetaAttributes Meta { get; set; }
	}

}
