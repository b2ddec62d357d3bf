using Garvovex.Engine;
using Newtonsoft.Json;

namespace SelneTro.Client
{

	/// <summary>
	/// Represents the object properties for a bookmark type of object. For example, these properties are applicable to the bookmark properties.
	/// </summary>
	[PropertiesFor("SelneTro.Client.BookmarkLayout")]
	public interface IBookmarkProperties :
		IGenericBookmarkProperties,
		IAbstractStructure
	{

		/// <summary>
		/// Describes the definition of <em>Meta</em>, the generic object properties.
		/// </summary>
		[JsonProperty("qMetaDef")]
		MetaAttributesDef MetaDef
		{
			// The properties side uses "qMetaDef", and the layout exposes the evaluated "qMeta".
			get;
			set;
		}

		/// <summary>
		/// Gets the associated sheet Id for the bookmark.
		/// </summary>
		[JsonProperty("sheetId")]
		string SheetId
		{
			get;
			set;
		}

		/// <summary>
		/// Gets the selection fields in the bookmark.
		/// </summary>
		[JsonProperty("selectionFields")]
		string SelectionFields
		{
			get;
			set;
		}

		/// <summary>
		/// Gets the creation date of the bookmark.
		/// </summary>
		[JsonProperty("creationDate")]
		string CreationDate
		{
			get;
			set;
		}
	}

}
