/*
 * Declares the layout side of an app field. The attribute pairs it by type name with
 * AppFieldProperties, and it holds one list object.
 */
using Garvovex.Engine;
using Newtonsoft.Json;

namespace SelneTro.Client
{

	/// <summary>
	/// Layout interface for <see cref="IAppField" />
	/// </summary>
	[LayoutFor("SelneTro.Client.AppFieldProperties")]
	public interface IAppFieldLayout :
		IGenericObjectLayout,
		IAbstractStructure
	{

		[JsonProperty("qListObject")]
		Garvovex.Engine.ListObject ListObject
		{
			get;
			set;
		}
	}

}
