using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Garvovex.Engine.Communication;
using Garvovex.Engine.Communication.IO;
namespace Garvovex.Engine
{
	public  class GenericMeasure : PropertyContainer, IGenericMeasure
	{
		///<summary>
		///Gets the layout of the measure. The Layout contains all the measure properties and run-time properties.
		///</summary>
		///<returns name="qLayout">Contains the measure layout.</returns>
		public GenericMeasureLayout GetLayout()
		{
			// Blocks the calling thread until the async request completes or the session's
			// cancellation token fires; the string only names the call.
			return GarvovexConnection.AwaitResponse(GetLayoutAsync(), "GetLayout", Session.CancellationToken);
		}
		///<summary>
		///Gets the layout of the measure. The Layout contains all the measure properties and run-time properties.
		///</summary>
		///<returns name="qLayout">Contains the measure layout.</returns>
		public Task<GenericMeasureLayout> GetLayoutAsync()
		{
			// A null handle lets the session choose how the request is tracked; all parameterless
			// async overloads pass null the same way.
			return GetLayoutAsync((AsyncHandle)null);
		}
		///<summary>
		///Gets the layout of the measure. The Layout contains all the measure properties and run-time properties.
		///</summary>
		///<returns name="qLayout">Contains the measure layout.</returns>
		public Task<GenericMeasureLayout> GetLayoutAsync(AsyncHandle asyncHandle)
		{
			return GetLayoutAsync(asyncHandle, OnGetLayoutAsync);
		}
		///<summary>
		///Gets the layout of the measure. The Layout contains all the measure properties and run-time properties.
		///</summary>
		///<returns name="qLayout">Contains the measure layout.</returns>
		protected virtual GenericMeasureLayout OnGetLayoutAsync(Response response)
		{
			// The result is read from the "qLayout" member of the response; this key must match
			// the server's reply field.
			return response.Result<GenericMeasureLayout>("qLayout");
		}
		///<summary>
		///Applies a set of patches to this object.
		///</summary>
		///<param name="qPatches">list of patches to apply</param>
		public void ApplyPatches([QixNameAttribute("qPatches")] System.Collections.Generic.IEnumerable<NxPatch> patches)
		{
			GarvovexConnection.AwaitResponse(ApplyPatchesAsync(patches), "ApplyPatches", Session.CancellationToken);
		}
		///<summary>
		///Applies a set of patches to this object.
		///</summary>
		///<param name="qPatches">list of patches to apply</param>
		public Task ApplyPatchesAsync([QixNameAttribute("qPatches")] System.Collections.Generic.IEnumerable<NxPatch> patches)
		{
			return ApplyPatchesAsync((AsyncHandle)null, patches);
		}
		///<summary>
		///Applies a set of patches to this object.
		///</summary>
		///<param name="qPatches">list of patches to apply</param>
		public Task ApplyPatchesAsync(AsyncHandle asyncHandle, [QixNameAttribute("qPatches")] System.Collections.Generic.IEnumerable<NxPatch> patches)
		{
			// ApplyPatches, SetProperties and the status calls return no value, so no result
			// parser is given and the task only signals completion or failure.
			return Session.SendAsync(new Request(asyncHandle, Handle, "ApplyPatches", null, patches));
		}
		///<summary>
		///Sets the properties of the current object. Use [**GetProperties**](GenericBaseMethods/GetProperties.md) to get the current set of properties. The operation will fail if the properties are invalid.
		///</summary>
		///<param name="qProp">Measure properties</param>
		public void SetProperties([QixNameAttribute("qProp")] GenericMeasureProperties prop)
		{
			GarvovexConnection.AwaitResponse(SetPropertiesAsync(prop), "SetProperties", Session.CancellationToken);
		}
		///<summary>
		///Sets the properties of the current object. Use [**GetProperties**](GenericBaseMethods/GetProperties.md) to get the current set of properties. The operation will fail if the properties are invalid.
		///</summary>
		///<param name="qProp">Measure properties</param>
		public Task SetPropertiesAsync([QixNameAttribute("qProp")] GenericMeasureProperties prop)
		{
			return SetPropertiesAsync((AsyncHandle)null, prop);
		}
		///<summary>
		///Sets the properties of the current object. Use [**GetProperties**](GenericBaseMethods/GetProperties.md) to get the current set of properties. The operation will fail if the properties are invalid.
		///</summary>
		///<param name="qProp">Measure properties</param>
		public Task SetPropertiesAsync(AsyncHandle asyncHandle, [QixNameAttribute("qProp")] GenericMeasureProperties prop)
		{
			// The whole properties object is sent as the single parameter; the server rejects
			// invalid properties and the returned task faults.
			return Session.SendAsync(new Request(asyncHandle, Handle, "SetProperties", null, prop));
		}
		///<summary>
		///Gets the properties of the current object. Use [**SetProperties**](GenericBaseMethods/SetProperties.md) to set the properties.
		///</summary>
		///<returns name="qProp">Measure properties</returns>
		public GenericMeasureProperties GetProperties()
		{
			return GarvovexConnection.AwaitResponse(GetPropertiesAsync(), "GetProperties", Session.CancellationToken);
		}
		///<summary>
		///Gets the properties of the current object. Use [**SetProperties**](GenericBaseMethods/SetProperties.md) to set the properties.
		///</summary>
		///<returns name="qProp">Measure properties</returns>
		public Task<GenericMeasureProperties> GetPropertiesAsync()
		{
			return GetPropertiesAsync((AsyncHandle)null);
		}
		///<summary>
		///Gets the properties of the current object. Use [**SetProperties**](GenericBaseMethods/SetProperties.md) to set the properties.
		///</summary>
		///<returns name="qProp">Measure properties</returns>
		public Task<GenericMeasureProperties> GetPropertiesAsync(AsyncHandle asyncHandle)
		{
			return GetPropertiesAsync(asyncHandle, OnGetPropertiesAsync);
		}
		///<summary>
		///Gets the properties of the current object. Use [**SetProperties**](GenericBaseMethods/SetProperties.md) to set the properties.
		///</summary>
		///<returns name="qProp">Measure properties</returns>
		protected virtual GenericMeasureProperties OnGetPropertiesAsync(Response response)
		{
			// Parses the "qProp" member; also used as the properties callback, so it sets the type
			// of the cached Properties.
			return response.Result<GenericMeasureProperties>("qProp");
		}
		///<summary>
		///Gets information about the type of the current object.
		///</summary>
		///<returns name="qInfo">Information about the object</returns>
		public NxInfo GetInfo()
		{
			return GarvovexConnection.AwaitResponse(GetInfoAsync(), "GetInfo", Session.CancellationToken);
		}
		///<summary>
		///Gets information about the type of the current object.
		///</summary>
		///<returns name="qInfo">Information about the object</returns>
		public Task<NxInfo> GetInfoAsync()
		{
			return GetInfoAsync((AsyncHandle)null);
		}
		///<summary>
		///Gets information about the type of the current object.
		///</summary>
		///<returns name="qInfo">Information about the object</returns>
		public Task<NxInfo> GetInfoAsync(AsyncHandle asyncHandle)
		{
			return GetInfoAsync(asyncHandle, OnGetInfoAsync);
		}
		///<summary>
		///Gets information about the type of the current object.
		///</summary>
		///<returns name="qInfo">Information about the object</returns>
		public Task<T> GetInfoAsync<T>(AsyncHandle asyncHandle, Func<Response, T> onResult)
		{
			// Generic overload lets callers pass their own parser for the raw response instead of
			// OnGetInfoAsync.
			return Session.SendAsync<T>(new Request(asyncHandle, Handle, "GetInfo", null), onResult);
		}
		///<summary>
		///Gets information about the type of the current object.
		///</summary>
		///<returns name="qInfo">Information about the object</returns>
		protected virtual NxInfo OnGetInfoAsync(Response response)
		{
			// Reads the "qInfo" member of the response.
			return response.Result<NxInfo>("qInfo");
		}
		///<summary>
		///Get the measure definition.
		///</summary>
		///<returns name="qMeasure">Measure definition.</returns>
		[QixNameAttribute("GetMeasure")]
		public NxLibraryMeasureDef GetGenericMeasure()
		{
			// The label passed to AwaitResponse is the C# method name, while the server method is
			// "GetMeasure"; the two are kept apart on purpose.
			return GarvovexConnection.AwaitResponse(GetGenericMeasureAsync(), "GetGenericMeasure", Session.CancellationToken);
		}
		///<summary>
		///Get the measure definition.
		///</summary>
		///<returns name="qMeasure">Measure definition.</returns>
		[QixNameAttribute("GetMeasure")]
		public Task<NxLibraryMeasureDef> GetGenericMeasureAsync()
		{
			return GetGenericMeasureAsync((AsyncHandle)null);
		}
		///<summary>
		///Get the measure definition.
		///</summary>
		///<returns name="qMeasure">Measure definition.</returns>
		[QixNameAttribute("GetMeasure")]
		public Task<NxLibraryMeasureDef> GetGenericMeasureAsync(AsyncHandle asyncHandle)
		{
			return GetGenericMeasureAsync(asyncHandle, OnGetGenericMeasureAsync);
		}
		///<summary>
		///Get the measure definition.
		///</summary>
		///<returns name="qMeasure">Measure definition.</returns>
		[QixNameAttribute("GetMeasure")]
		public Task<T> GetGenericMeasureAsync<T>(AsyncHandle asyncHandle, Func<Response, T> onResult)
		{
			// The wire method is "GetMeasure", not "GetGenericMeasure"; the C# name differs, which
			// is why the QixName attribute maps it back. Renaming the string breaks the call.
			return Session.SendAsync<T>(new Request(asyncHandle, Handle, "GetMeasure", null), onResult);
		}
		///<summary>
		///Get the measure definition.
		///</summary>
		///<returns name="qMeasure">Measure definition.</returns>
		[QixNameAttribute("GetMeasure")]
		protected virtual NxLibraryMeasureDef OnGetGenericMeasureAsync(Response response)
		{
			// Reads the "qMeasure" member, matching the "GetMeasure" reply.
			return response.Result<NxLibraryMeasureDef>("qMeasure");
		}
		///<summary>
		///Get linked objects, for example, if a dimension definition is part of a master measure and a master visualization, both master dimensions will be included.
		///</summary>
		///<returns name="qItems">List of linked objects.</returns>
		public System.Collections.Generic.IEnumerable<NxLinkedObjectInfo> GetLinkedObjects()
		{
			return GarvovexConnection.AwaitResponse(GetLinkedObjectsAsync(), "GetLinkedObjects", Session.CancellationToken);
		}
		///<summary>
		///Get linked objects, for example, if a dimension definition is part of a master measure and a master visualization, both master dimensions will be included.
		///</summary>
		///<returns name="qItems">List of linked objects.</returns>
		public Task<System.Collections.Generic.IEnumerable<NxLinkedObjectInfo>> GetLinkedObjectsAsync()
		{
			return GetLinkedObjectsAsync((AsyncHandle)null);
		}
		///<summary>
		///Get linked objects, for example, if a dimension definition is part of a master measure and a master visualization, both master dimensions will be included.
		///</summary>
		///<returns name="qItems">List of linked objects.</returns>
		public Task<System.Collections.Generic.IEnumerable<NxLinkedObjectInfo>> GetLinkedObjectsAsync(AsyncHandle asyncHandle)
		{
			return GetLinkedObjectsAsync(asyncHandle, OnGetLinkedObjectsAsync);
		}
		///<summary>
		///Get linked objects, for example, if a dimension definition is part of a master measure and a master visualization, both master dimensions will be included.
		///</summary>
		///<returns name="qItems">List of linked objects.</returns>
		public Task<T> GetLinkedObjectsAsync<T>(AsyncHandle asyncHandle, Func<Response, T> onResult)
		{
			// Takes no parameters; the server finds the links from the handle alone.
			return Session.SendAsync<T>(new Request(asyncHandle, Handle, "GetLinkedObjects", null), onResult);
		}
		///<summary>
		///Get linked objects, for example, if a dimension definition is part of a master measure and a master visualization, both master dimensions will be included.
		///</summary>
		///<returns name="qItems">List of linked objects.</returns>
		protected virtual System.Collections.Generic.IEnumerable<NxLinkedObjectInfo> OnGetLinkedObjectsAsync(Response response)
		{
			// Reads "qItems" as a sequence; what comes back for no links depends on the response
			// parser.
			return response.Result<System.Collections.Generic.IEnumerable<NxLinkedObjectInfo>>("qItems");
		}
		///<summary>
		///Sets the approve status to true.
		///</summary>
		public void Publish()
        {
			// Blocks like the other synchronous wrappers; a server error surfaces here rather than
			// in a task.
			GarvovexConnection.AwaitResponse(PublishAsync(), "Publish", Session.CancellationToken);
		}
		///<summary>
		///Sets the approve status to true.
		///</summary>
		public Task PublishAsync()
		{
			return PublishAsync((AsyncHandle)null);
		}
		///<summary>
		///Sets the approve status to true.
		///</summary>
		public Task PublishAsync(AsyncHandle asyncHandle)
		{
			// Status changes send only the method name and handle; whether the change is allowed
			// is decided on the server.
			return Session.SendAsync(new Request(asyncHandle, Handle, "Publish", null));
		}
		///<summary>
		///Moves the approved status to the unapproved status (works only if asPendingApproved status is true).
		///</summary>
		public void UnPublish()
        {
			GarvovexConnection.AwaitResponse(UnPublishAsync(), "UnPublish", Session.CancellationToken);
		}
		///<summary>
		///Moves the approved status to the unapproved status (works only if asPendingApproved status is true).
		///</summary>
		public Task UnPublishAsync()
		{
			return UnPublishAsync((AsyncHandle)null);
		}
		///<summary>
		///Moves the approved status to the unapproved status (works only if asPendingApproved status is true).
		///</summary>
		public Task UnPublishAsync(AsyncHandle asyncHandle)
		{
			// Fails on the server unless the object is in the state its summary requires.
			return Session.SendAsync(new Request(asyncHandle, Handle, "UnPublish", null));
		}
		///<summary>
		///Sets the approved status to the unapproved status (works only if asPendingApproved is false).
		///</summary>
		public void Approve()
        {
			GarvovexConnection.AwaitResponse(ApproveAsync(), "Approve", Session.CancellationToken);
		}
		///<summary>
		///Sets the approved status to the unapproved status (works only if asPendingApproved is false).
		///</summary>
		public Task ApproveAsync()
		{
			return ApproveAsync((AsyncHandle)null);
		}
		///<summary>
		///Sets the approved status to the unapproved status (works only if asPendingApproved is false).
		///</summary>
		public Task ApproveAsync(AsyncHandle asyncHandle)
		{
			// Fails on the server unless the object is in the state its summary requires.
			return Session.SendAsync(new Request(asyncHandle, Handle, "Approve", null));
		}
		///<summary>
		///Moves the status of the object that is approved to the status of being not approved (works only if asPendingApproved is true).
		///</summary>
		public void UnApprove()
        {
			GarvovexConnection.AwaitResponse(UnApproveAsync(), "UnApprove", Session.CancellationToken);
		}
		///<summary>
		///Moves the status of the object that is approved to the status of being not approved (works only if asPendingApproved is true).
		///</summary>
		public Task UnApproveAsync()
		{
			return UnApproveAsync((AsyncHandle)null);
		}
		///<summary>
		///Moves the status of the object that is approved to the status of being not approved (works only if asPendingApproved is true).
		///</summary>
		public Task UnApproveAsync(AsyncHandle asyncHandle)
		{
			// Fails on the server unless the object is in the state its summary requires.
			return Session.SendAsync(new Request(asyncHandle, Handle, "UnApprove", null));
		}
		/// <summary>
		/// Registers this class under the server type name "GenericMeasure" once, before first use,
		/// so responses naming that type can be mapped to GenericMeasure; the registration name
		/// must match the name passed to the base constructor.
		/// </summary>
		static GenericMeasure()
		{
			QixClassBase.RegisterQixTypeInternal<GenericMeasure>("GenericMeasure", null);
		}
		/// <summary>
		/// The handle identifies this object on the server; every request below is sent against it,
		/// so an instance is only usable while that handle stays valid in the session.
		/// </summary>
		public GenericMeasure(int handle) : base(handle, "GenericMeasure")
		{
		}

        /// <summary>
        /// Get the properties callback for the <see cref="GenericMeasure"/>
        /// </summary>
		internal override Func<Response, AbstractStructure> GetPropertiesCallback()
		{
			// Lets the base class parse property responses with this type's parser, so an override
			// of OnGetPropertiesAsync also changes what the Properties property holds.
			return OnGetPropertiesAsync;
		}
		/// <summary>
		/// Hides the base Properties with the measure-specific type. The getter casts, so it throws
		/// if the base holds a properties object of another type; GetPropertiesCallback keeps the
		/// two in line.
		/// </summary>
		public new GenericMeasureProperties Properties
		{
			get
			{
				return (GenericMeasureProperties)base.Properties;
			}
			set
			{
				base.Properties = value;
			}
		}
        /// <summary>
        /// Get the layout callback for the <see cref="GenericMeasure"/>
        /// </summary>
		internal override Func<Response, AbstractStructure> GetLayoutCallback()
		{
			// Same as the properties callback: the base builds Layout through this, so it must
			// return a GenericMeasureLayout parser.
			return OnGetLayoutAsync;
		}
		/// <summary>
		/// Read-only typed view over the base Layout; the cast holds because GetLayoutCallback
		/// supplies OnGetLayoutAsync, which always yields GenericMeasureLayout.
		/// </summary>
		public new GenericMeasureLayout Layout
		{
			get
			{
				return (GenericMeasureLayout)base.Layout;
			}
		}

		/// <summary>
		/// The measure's definition as the layout gives it.
		/// </summary>
		public NxLibraryMeasure Measure => Layout.Measure;
	}
}
