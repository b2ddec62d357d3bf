using Garvovex.Engine;
using Newtonsoft.Json;

namespace SelneTro.Client
{

	/// <summary>
	/// Properties interface for <see cref = "SelneTro.Client.IAppField" />
	/// </summary>
	[PropertiesFor("SelneTro.Client.AppFieldLayout")]
	public interface IAppFieldProperties :
		IGenericObjectProperties,
		IAbstractStructure
	{

		/// <summary>
		/// Serialized as "qListObjectDef". This is the definition the engine evaluates into
		/// ListObject on the layout.
		/// </summary>
		[JsonProperty("qListObjectDef")]
		Garvovex.Engine.ListObjectDef ListObjectDef
		{
			get;
			set;
		}
	}

}
