namespace Garvovex.Engine
{
	using Newtonsoft.Json;
	using System;
	using System.Collections.Generic;
	using System.Threading.Tasks;
	using Garvovex.Engine.Communication.IO;

	/// <summary>Provides a generic measure object.</summary>
	public interface IGenericMeasure : IPropertyContainer, IQixClassBase, IDisposable, IChangeNotifier
	{
		/// <summary>Gets measure information.</summary>
		/// <returns>Measure layout.</returns>
		GenericMeasureLayout GetLayout();

		NxLibraryMeasure Measure { get; }

		/// <summary>Gets measure information asynchronously.</summary>
		Task<GenericMeasureLayout> GetLayoutAsync();

		/// <summary>Gets measure information asynchronously.</summary>
		Task<GenericMeasureLayout> GetLayoutAsync(AsyncHandle asyncHandle);

		/// <summary>Apply json patches to the current properties of the measure.</summary>
		/// <param name="patches">Array of patches.</param>
		void ApplyPatches([QixName("qPatches")] IEnumerable<NxPatch> patches);

		/// <summary>Apply json patches to the current properties of the measure asynchronously.</summary>
		Task ApplyPatchesAsync([QixName("qPatches")] IEnumerable<NxPatch> patches);

		/// <summary>Apply json patches to the current properties of the measure asynchronously.</summary>
		Task ApplyPatchesAsync(AsyncHandle asyncHandle, [QixName("qPatches")] IEnumerable<NxPatch> patches);

		/// <summary>Sets the properties of the measure.</summary>
		/// <param name="prop">List of measure properties.</param>
		void SetProperties([QixName("qProp")] GenericMeasureProperties prop);

		/// <summary>Sets the properties of the measure asynchronously.</summary>
		Task SetPropertiesAsync([QixName("qProp")] GenericMeasureProperties prop);

		/// <summary>Sets the properties of the measure asynchronously.</summary>
		Task SetPropertiesAsync(AsyncHandle asyncHandle, [QixName("qProp")] GenericMeasureProperties prop);

		/// <summary>Gets the properties of the generic measure.</summary>
		/// <returns>List of the measure properties.</returns>
		GenericMeasureProperties GetProperties();

		/// <summary>Gets the properties of the generic measure asynchronously.</summary>
		Task<GenericMeasureProperties> GetPropertiesAsync();

		/// <summary>Gets the properties of the generic measure asynchronously.</summary>
		Task<GenericMeasureProperties> GetPropertiesAsync(AsyncHandle asyncHandle);

		/// <summary>Gets information about the measure.</summary>
		/// <returns>Common information.</returns>
		NxInfo GetInfo();

		/// <summary>Gets information about the measure asynchronously.</summary>
		Task<NxInfo> GetInfoAsync();

		/// <summary>Gets information about the measure asynchronously.</summary>
		Task<NxInfo> GetInfoAsync(AsyncHandle asyncHandle);

		/// <summary>Gets information about the measure asynchronously and converts the response.</summary>
		Task<T> GetInfoAsync<T>(AsyncHandle asyncHandle, Func<Response, T> onResult);

		/// <summary>
		/// Gets the measure containing the measure.
		/// </summary>
		/// <returns>The contained measure.</returns>
		[QixName("GetMeasure")]
		NxLibraryMeasureDef GetGenericMeasure();

		/// <summary>Gets the contained measure asynchronously.</summary>
		[QixName("GetMeasure")]
		Task<NxLibraryMeasureDef> GetGenericMeasureAsync();

		/// <summary>Gets the contained measure asynchronously.</summary>
		[QixName("GetMeasure")]
		Task<NxLibraryMeasureDef> GetGenericMeasureAsync(AsyncHandle asyncHandle);

		/// <summary>Gets the contained measure asynchronously and converts the response.</summary>
		[QixName("GetMeasure")]
		Task<T> GetGenericMeasureAsync<T>(AsyncHandle asyncHandle, Func<Response, T> onResult);

		/// <summary>
		/// Gets objects that are linked to the measure.
		/// </summary>
		/// <returns>A list with the linked objects.</returns>
		IEnumerable<NxLinkedObjectInfo> GetLinkedObjects();

		/// <summary>Gets objects that are linked to the measure asynchronously.</summary>
		Task<IEnumerable<NxLinkedObjectInfo>> GetLinkedObjectsAsync();

		/// <summary>Gets objects that are linked to the measure asynchronously.</summary>
		Task<IEnumerable<NxLinkedObjectInfo>> GetLinkedObjectsAsync(AsyncHandle asyncHandle);

		/// <summary>Gets objects that are linked to the measure asynchronously and converts the response.</summary>
		Task<T> GetLinkedObjectsAsync<T>(AsyncHandle asyncHandle, Func<Response, T> onResult);

		/// <summary>
		/// Publishes the measure and all of its children.
		/// </summary>
		void Publish();

		/// <summary>Publishes the measure asynchronously.</summary>
		Task PublishAsync();

		/// <summary>Publishes the measure asynchronously.</summary>
		Task PublishAsync(AsyncHandle asyncHandle);

		/// <summary>
		/// Unpublishes the measure and all of its children.
		/// </summary>
		void UnPublish();

		/// <summary>Unpublishes the measure asynchronously.</summary>
		Task UnPublishAsync();

		/// <summary>Unpublishes the measure asynchronously.</summary>
		Task UnPublishAsync(AsyncHandle asyncHandle);

		/// <summary>
		/// Approves the published measure and all of its children.
		/// </summary>
		void Approve();

		/// <summary>Approves the published measure asynchronously.</summary>
		Task ApproveAsync();

		/// <summary>Approves the published measure asynchronously.</summary>
		Task ApproveAsync(AsyncHandle asyncHandle);

		/// <summary>
		/// Reverses the approval for the published measure and all of its children.
		/// </summary>
		void UnApprove();

		/// <summary>Reverses the approval asynchronously.</summary>
		Task UnApproveAsync();

		/// <summary>Reverses the approval asynchronously.</summary>
		Task UnApproveAsync(AsyncHandle asyncHandle);

		/// <summary>Gets or sets the properties of this measure.</summary>
		GenericMeasureProperties Properties { get; set; }

		/// <summary>
		/// Returns a structure with the measure and the tags of the measure.
		/// </summary>
		GenericMeasureLayout Layout { get; }

	}

	/// <summary>Provides layout structure for generic measure objects.</summary>
	[JsonObject]
	[ValueClass]
	[LayoutFor("Garvovex.Engine.GenericMeasureProperties")]
	public interface IGenericMeasureLayout : IAbstractStructure
	{
		/// <summary>Common information. Corresponds to <c>NxInfo</c></summary>
		[JsonProperty("qInfo")]
		NxInfo Info { get; set; }

		/// <summary>List of the properties of the measure.</summary>
		[JsonProperty("qMeasure")]
		NxLibraryMeasure Measure { get; set; }

		/// <summary>Object meta data.</summary>
		[JsonProperty("qMeta")]
		NxMeta Meta { get; set; }
	}

	/// <summary>Contains the properties of the measure.</summary>
	[JsonObject]
	[ValueClass]
	[PropertiesFor("Garvovex.Engine.GenericMeasureLayout")]
	public interface IGenericMeasureProperties : IAbstractStructure
	{
		/// <summary>Common information. Corresponds to <c>NxInfo</c></summary>
		[JsonProperty("qInfo")]
		NxInfo Info { get; set; }

		/// <summary>List of properties for the measure.</summary>
		[JsonProperty("qMeasure")]
		NxLibraryMeasureDef Measure { get; set; }
		
		/// <summary>
		/// The master measure's meta data.
		/// </summary>
		[JsonProperty("qMetaDef")]
		NxMetaDef MetaDef { get; set; }
	}

}
