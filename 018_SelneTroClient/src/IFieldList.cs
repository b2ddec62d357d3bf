using Garvovex.Engine;
using System.Threading.Tasks;

namespace SelneTro.Client
{
	/// <summary>
	/// Represents a SelneTro Doc IFieldList type of object.<br/>
	/// <br/>
	/// - SelneTro object: true<br/>
	/// - Object type: listbox<br/>
	/// - Full control: false<br/>
	/// </summary>
	/// <remarks>
	/// http://help.garvovex.com/en-US/selnetro_apis/Subsystems/Engine/_assets/files/EnigmaJS.html<br/>
	/// http://help.garvovex.com/en-US/selnetro_apis/Subsystems/Engine/_assets/files/EngineAPI.html
	/// </remarks>
	public interface IFieldList :
		IGenericObjectList
	{

		/// <summary>
		/// Gets or sets the properties available for this object.
		/// </summary>
		new FieldListProperties Properties { get; set; }

		/// <summary>
		///  Evaluates the properties available for this object.
		/// </summary>
		/// <returns></returns>
		/// <remarks>http://help.garvovex.com/en-US/selnetro_apis/Subsystems/Engine/_assets/files/EnigmaJS.html<br/>
		/// http://help.garvovex.com/en-US/selnetro_apis/Subsystems/Engine/_assets/files/EngineAPI.html
		/// </remarks>
		new Task<FieldListProperties> GetPropertiesAsync();

		/// <summary>
		///  Evaluates the layout associated with the current set of properties for this object.
		/// </summary>
		/// <returns></returns>
		/// <remarks>http://help.garvovex.com/en-US/selnetro_apis/Subsystems/Engine/_assets/files/EnigmaJS.html<br/>
		/// http://help.garvovex.com/en-US/selnetro_apis/Subsystems/Engine/_assets/files/EngineAPI.html
		/// </remarks>
		new Task<FieldListLayout> GetLayoutAsync();

		/// <summary>
		/// Gets the layout associated with the current state of this object.<br/>
		/// </summary>
		new FieldListLayout Layout { get; }
	}
}
