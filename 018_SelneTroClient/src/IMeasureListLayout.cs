using Garvovex.Engine;
using Newtonsoft.Json;

namespace SelneTro.Client
{

	/// <summary>
	/// Represents the resulting information for a measure list.
	/// </summary>
	[LayoutFor("SelneTro.Client.MeasureListProperties")]
	public interface IMeasureListLayout :
		IGenericObjectListLayout
	{

		/// <summary>
		/// Gets or sets the measure list.
		/// </summary>
		[JsonProperty("qMeasureList")]
		MeasureObjectViewList MeasureList { get; set; }
	}

}
