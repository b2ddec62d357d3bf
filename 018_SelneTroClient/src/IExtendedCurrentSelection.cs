using Garvovex.Engine;
using Garvovex.Engine.Extensions;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace SelneTro.Client
{
	/// <summary>
	/// Represents a SelneTro Doc ExtendedCurrentSelection type of object.<br/>
	/// </summary>
	/// <remarks>
	/// http://help.garvovex.com/en-US/selnetro_apis/Subsystems/Engine/_assets/files/EnigmaJS.html<br/>
	/// http://help.garvovex.com/en-US/selnetro_apis/Subsystems/Engine/_assets/files/EngineAPI.html
	/// </remarks>
	public interface IExtendedCurrentSelection :
		IGenericObject
	{

		/// <summary>
		/// Gets the field names available.
		/// </summary>
		IEnumerable<string> FieldNames { get; }

		/// <summary>
		/// Retrieves a field with a specific index referenced by the field name.
		/// </summary>
		/// <param name="fieldName">Field name of the field to retrieve</param>
		/// <returns>An <see cref="IAppField"/> representing the field.</returns>
		IAppField GetField(string fieldName);

		/// <summary>
		/// Gets the list of <see cref="IAppField"/> instances representing the fields
		/// in the current appSelection.
		/// </summary>
		/// <returns>An enumerable of <see cref="IAppField"/> instances.</returns>
		IEnumerable<IAppField> GetFields();

		/// <summary>
		/// Gets the number of fields in the app selection
		/// </summary>
		int Count { get; }

		/// <summary>
		/// Returns the size of the data cube for a specified selection field.
		/// </summary>
		/// <param name="fieldName">The name of the selection field.</param>
		/// <returns>The size of the data cube.</returns>
		Size Size(string fieldName);

		/// <summary>
		/// Returns the size of the data cube for a specified selection field.
		/// </summary>
		/// <param name="index">The index of the selection field.</param>
		/// <returns>The size of the data cube.</returns>
		Size Size(int index);

		/// <summary>
		/// Gets the data matrix showing values for the selected states. For example, you can get the data displayed in a table for a list object showing the selected values.
		/// Values are returned as rectangular pages of data.
		/// </summary>
		/// <param name="fieldName">The name of the selection field</param>
		/// <param name="pages">An <see cref="IEnumerable<T>"/> of <see cref="NxPage"/> objects representing the data to retrieve.</param>
		/// <returns>An <see cref="IEnumerable<T>"/> of <see cref="NxDataPage"/> objects containing the data.</returns>
		IEnumerable<NxDataPage> GetSelectedData(string fieldName, IEnumerable<NxPage> pages);

		/// <summary>
		/// Gets the data matrix showing values for the selected states. For example, you can get the data displayed in a table for a list object showing the selected values.
		/// Values are returned as rectangular pages of data.
		/// </summary>
		/// <param name="index">The index of the selection field</param>
		/// <param name="pages">An <see cref="IEnumerable<T>"/> of <see cref="NxPage"/> objects representing the data to retrieve.</param>
		/// <returns>An <see cref="IEnumerable<T>"/> of <see cref="NxDataPage"/> objects containing the data.</returns>
		IEnumerable<NxDataPage> GetSelectedData(int index, IEnumerable<NxPage> pages);

		/// <summary>
		/// This returns a pager over the selected data of the field named fieldName, as an
		/// alternative to passing explicit NxPage lists.
		/// </summary>
		DataPager GetSelectedDataPager(string fieldName);

		/// <summary>
		/// This is the index form of the pager overload. The index counts positions among the
		/// fields, up to Count.
		/// </summary>
		DataPager GetSelectedDataPager(int index);

		/// <summary>
		/// Gets or sets the properties available for this object.
		/// </summary>
		new ExtendedCurrentSelectionProperties Properties { get; set; }

		/// <summary>
		///  Evaluates the properties available for this object.
		/// </summary>
		/// <returns></returns>
		/// <remarks>http://help.garvovex.com/en-US/selnetro_apis/Subsystems/Engine/_assets/files/EnigmaJS.html<br/>
		/// http://help.garvovex.com/en-US/selnetro_apis/Subsystems/Engine/_assets/files/EngineAPI.html
		/// </remarks>
		new Task<ExtendedCurrentSelectionProperties> GetPropertiesAsync();

		/// <summary>
		/// Returns all applicable properties for this object. This includes all properties defined for this object displayed in the built-in Properties panel of the client (for example, the title and subtitle of the object), and chart options specific to the object, if applicable. In the SelneTro client, you can override chart options in Settings in the Properties panel.
		/// </summary>
		/// <returns></returns>
		/// <remarks>http://help.garvovex.com/en-US/selnetro_apis/Subsystems/Engine/_assets/files/EnigmaJS.html<br/>
		/// http://help.garvovex.com/en-US/selnetro_apis/Subsystems/Engine/_assets/files/EngineAPI.html
		/// </remarks>
		new Task<ExtendedCurrentSelectionLayout> GetLayoutAsync();

		/// <summary>
		/// Gets the layout associated with the current state of this object.<br/>
		/// </summary>
		new ExtendedCurrentSelectionLayout Layout { get; }
	}
}
