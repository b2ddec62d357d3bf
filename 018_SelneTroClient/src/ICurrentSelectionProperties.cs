using Garvovex.Engine;
using Newtonsoft.Json;

namespace SelneTro.Client
{

	/// <summary>
	/// Properties interface for <see cref = "SelneTro.Client.ICurrentSelection" />
	/// </summary>
	[PropertiesFor("SelneTro.Client.CurrentSelectionLayout")]
	public interface ICurrentSelectionProperties :
		IGenericObjectProperties,
		IAbstractStructure
	{

		/// <summary>
		/// Defines object properties that are specific for an object.
		/// </summary>
		[JsonProperty("qSelectionObjectDef")]
		SelectionObjectDef SelectionObjectDef
		{
			// "qSelectionObjectDef" is the definition, and the engine returns the result as
			// "qSelectionObject" in the layout.
			get;
			set;
		}
	}

}
