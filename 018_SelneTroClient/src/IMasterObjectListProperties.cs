using Garvovex.Engine;
using Newtonsoft.Json;

namespace SelneTro.Client
{

	/// <summary>
	/// Properties interface for <see cref = "SelneTro.Client.IMasterObjectList" />
	/// </summary>
	[PropertiesFor("SelneTro.Client.MasterObjectListLayout")]
	public interface IMasterObjectListProperties :
		IGenericObjectListProperties
	{

		/// <summary>
		/// Gets or sets an object with the file, source type, and source fields for master objects.
		/// </summary>
		[JsonProperty("qAppObjectListDef")]
		MasterObjectObjectViewListDef AppObjectListDef
		{
			// The key "qAppObjectListDef" is the definition the engine turns into "qAppObjectList"
			// in the layout.
			get;
			set;
		}
	}

}
