using Garvovex.Engine;
using Newtonsoft.Json;
using System.Threading.Tasks;

namespace SelneTro.Client
{

	/// <summary>
	/// Represents a SelneTro Doc Measure type of object.<br/>
	/// <br/>
	/// - SelneTro object: true<br/>
	/// - Object type: measure<br/>
	/// - Full control: false<br/>
	/// - Encapsulated object: master-measure<br/>
	/// </summary>
	/// <remarks>
	/// http://help.garvovex.com/en-US/selnetro_apis/Subsystems/Engine/_assets/files/EnigmaJS.html<br/>
	/// http://help.garvovex.com/en-US/selnetro_apis/Subsystems/Engine/_assets/files/EngineAPI.html
	/// </remarks>
	public interface IMeasure :
		IGenericMeasure
	{

		/// <summary>
		/// Gets or sets the properties available for this object.
		/// </summary>
		new MeasureProperties Properties { get; set; }

		/// <summary>
		///  Evaluates the properties available for this object.
		/// </summary>
		/// <returns></returns>
		/// <remarks>http://help.garvovex.com/en-US/selnetro_apis/Subsystems/Engine/_assets/files/EnigmaJS.html<br/>
		/// http://help.garvovex.com/en-US/selnetro_apis/Subsystems/Engine/_assets/files/EngineAPI.html
		/// </remarks>
		new Task<MeasureProperties> GetPropertiesAsync();

		/// <summary>
		/// Returns all applicable properties for this object. This includes all properties defined for this object displayed in the built-in Properties panel of the client (for example, the title and subtitle of the object), and chart options specific to the object, if applicable. In the SelneTro client, you can override chart options in Settings in the Properties panel.
		/// </summary>
		/// <returns></returns>
		/// <remarks>http://help.garvovex.com/en-US/selnetro_apis/Subsystems/Engine/_assets/files/EnigmaJS.html<br/>
		/// http://help.garvovex.com/en-US/selnetro_apis/Subsystems/Engine/_assets/files/EngineAPI.html
		/// </remarks>
		new Task<MeasureLayout> GetLayoutAsync();

		/// <summary>
		/// Gets the layout associated with the current state of this object.<br/>
		/// </summary>
		new MeasureLayout Layout { get; }
	}

}
