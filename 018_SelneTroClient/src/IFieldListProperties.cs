using Garvovex.Engine;
using Newtonsoft.Json;

namespace SelneTro.Client
{

	/// <summary>
	/// Properties interface for <see cref = "SelneTro.Client.IFieldList" />
	/// </summary>
	[PropertiesFor("SelneTro.Client.FieldListLayout")]
	public interface IFieldListProperties :
		IGenericObjectListProperties
	{

		/// <summary>
		/// Gets or sets an object with the definition of the fields for the list box object.
		/// </summary>
		[JsonProperty("qFieldListDef")]
		Garvovex.Engine.FieldListDef FieldListDef
		{
			// This definition, keyed "qFieldListDef", drives the FieldList returned in the layout.
			get;
			set;
		}
	}

}
