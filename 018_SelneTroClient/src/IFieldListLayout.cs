using Garvovex.Engine;
using Newtonsoft.Json;

namespace SelneTro.Client
{

	/// <summary>
	/// Represents the resulting information for a list box objects.
	/// </summary>
	[LayoutFor("SelneTro.Client.FieldListProperties")]
	public interface IFieldListLayout :
		IGenericObjectListLayout
	{

		/// <summary>
		/// Gets an object with the list of fields and their properties.
		/// </summary>
		[JsonProperty("qFieldList")]
		Garvovex.Engine.FieldList FieldList
		{
			// "qFieldList" is produced by the engine from FieldListDef on IFieldListProperties.
			get;
			set;
		}
	}

}
