using Garvovex.Engine;
using Newtonsoft.Json;

namespace SelneTro.Client
{

	/// <summary>
	/// Represents the layout of the Measure.
	/// </summary>
	[LayoutFor("SelneTro.Client.MeasureProperties")]
	public interface IMeasureLayout :
		IGenericMeasureLayout,
		IAbstractStructure
	{

		/// <summary>
		/// Gets or sets the generic object's SelneTro-based metadata.
		/// </summary>
		[JsonProperty("qMeta")]
		MetaAttributes Meta { get; set; }
	}

}
