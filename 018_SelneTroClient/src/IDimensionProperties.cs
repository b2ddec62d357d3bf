using Garvovex.Engine;
using Newtonsoft.Json;

namespace SelneTro.Client
{

	/// <summary>
	/// Properties interface for <see cref = "SelneTro.Client.IDimension" />
	/// </summary>
	[PropertiesFor("SelneTro.Client.DimensionLayout")]
	public interface IDimensionProperties :
		IGenericDimensionProperties,
		IAbstractStructure
	{

		/// <summary>
		/// Describes the definition of <em>Meta</em>, the properties for the dimension.
		/// </summary>
		[JsonProperty("qMetaDef")]
		MetaAttributesDef MetaDef { get; set; }
	}

}
