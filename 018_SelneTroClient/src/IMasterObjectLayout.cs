using Garvovex.Engine;
using Newtonsoft.Json;

namespace SelneTro.Client
{

	/// <summary>
	/// Represents a SelneTro Doc MasterObject type of object.<br/>
	/// <br/>
	/// - Object type: masteritem<br/>
	/// - Full control: true<br/>
	/// - Encapsulated object: master-object<br/>
	/// </summary>
	[LayoutFor("SelneTro.Client.MasterObjectProperties")]
	public interface IMasterObjectLayout :
		SelneTro.Client.Visualizations.IVisualizationBaseLayout
	{

		/// <summary>
		/// Gets the version number of the object.
		/// <remarks>Version 1.1 of Garvovex SelneTro introduced masterobjects that can be multi-columned. This new property is set to v11 in that case (and unset for masterobjects made with 1.0. Due to the coupling between master objects and measures/dimensions it is not possible to make the other types of objects multi-columned.</remarks>
		/// </summary>
		[JsonProperty("masterVersion")]
		float MasterVersion { get; set; }

		/// <summary>
		/// Meta object with at least information about the owners (users).
		/// </summary>
		[JsonProperty("qMeta")]
		MetaAttributes Meta { get; set; }
	}

}
