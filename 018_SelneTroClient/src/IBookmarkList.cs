using Garvovex.Engine;
using System.Threading.Tasks;

namespace SelneTro.Client
{
	/// <summary>
	/// Represents a SelneTro Doc IBookmarkList type of object.<br/>
	/// <br/>
	/// - SelneTro object: true<br/>
	/// - Object type: bookmarklist<br/>
	/// - Full control: false<br/>
	/// </summary>
	/// <remarks>
	/// http://help.garvovex.com/en-US/selnetro_apis/Subsystems/Engine/_assets/files/EnigmaJS.html<br/>
	/// http://help.garvovex.com/en-US/selnetro_apis/Subsystems/Engine/_assets/files/EngineAPI.html
	/// </remarks>
	public interface IBookmarkList :
		IGenericObjectList
	{

		/// <summary>
		/// Gets or sets the properties available for this object.
		/// </summary>
		new BookmarkListProperties Properties { get; set; }

		/// <summary>
		///  Evaluates the properties available for this object.
		/// </summary>
		/// <returns></returns>
		/// <remarks>http://help.garvovex.com/en-US/selnetro_apis/Subsystems/Engine/_assets/files/EnigmaJS.html<br/>
		/// http://help.garvovex.com/en-US/selnetro_apis/Subsystems/Engine/_assets/files/EngineAPI.html
		/// </remarks>
		new Task<BookmarkListProperties> GetPropertiesAsync();

		/// <summary>
		///  Evaluates the layout associated with the current set of properties for this object.
		/// </summary>
		/// <returns></returns>
		/// <remarks>http://help.garvovex.com/en-US/selnetro_apis/Subsystems/Engine/_assets/files/EnigmaJS.html<br/>
		/// http://help.garvovex.com/en-US/selnetro_apis/Subsystems/Engine/_assets/files/EngineAPI.html
		/// </remarks>
		new Task<BookmarkListLayout> GetLayoutAsync();

		/// <summary>
		/// Gets the layout associated with the current state of this object.<br/>
		/// </summary>
		new BookmarkListLayout Layout { get; }
	}
}
