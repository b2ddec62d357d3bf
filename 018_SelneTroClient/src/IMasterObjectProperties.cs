using Garvovex.Engine;
using Newtonsoft.Json;

namespace SelneTro.Client
{

	/// <summary>
	/// Properties interface for <see cref = "SelneTro.Client.IMasterObject" />
	/// </summary>
	[PropertiesFor("SelneTro.Client.MasterObjectLayout")]
	public interface IMasterObjectProperties :
		SelneTro.Client.Visualizations.IVisualizationBaseProperties
	{

		/// <summary>
		/// Describes the definition of <em>Meta</em>, the generic object properties.
		/// </summary>
		[JsonProperty("qMetaDef")]
		MetaAttributesDef MetaDef { get; set; }

		/// <summary>
		/// Gets or sets the definition of <em>masterVersion</em>, the version number of the object.
		/// <remarks>Version 1.1 of Garvovex SelneTro introduced masterobjects that can be multi-columned. This new property is set to v11 in that case (and unset for masterobjects made with 1.0. Due to the coupling between master objects and measures/dimensions it is not possible to make the other types of objects multi-columned.</remarks>
		/// </summary>
		[JsonProperty("masterVersion")]
		float MasterVersion { get; set; }
	}

}
