/*
 * Client-side proxy for a remote GenericDimension addressed by a numeric handle, built on
 * PropertyContainer. Each operation sends a Request through Session, and for queries a protected
 * virtual reader decodes one named member of the Response. The overloads chain: the synchronous
 * method passes the parameterless task to GarvovexConnection.AwaitResponse with a label and the
 * session's cancellation token. The parameterless async form supplies a null AsyncHandle, and the
 * handle form supplies the default reader. At the end, overrides hand the property and layout
 * readers to the base class, and the Properties and Layout members cast the base's stored values
 * back to dimension types.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System.Threading.Tasks;
using Garvovex.Engine.Communication.IO;

namespace Garvovex.Engine
{
    /// <summary>
    /// Public. Its Properties and Layout members hide the base members of the same name with typed
    /// versions.
    /// </summary>
    public class GenericDimension : PropertyContainer,IGenericDimension 
    {
        /// <summary>
        /// Synchronous layout read. The handle form passes OnGetLayoutAsync as the reader to a
        /// two-argument GetLayoutAsync overload.
        /// </summary>
        public GenericDimensionLayout GetLayout()
        {
			return global::Garvovex.Engine.Communication.GarvovexConnection.AwaitResponse<GenericDimensionLayout>(GetLayoutAsync(),"GetLayout",Session.CancellationToken);
		}

		public System.Threading.Tasks.Task<GenericDimensionLayout> GetLayoutAsync()
        {
			return GetLayoutAsync(null);
		}

        public System.Threading.Tasks.Task<GenericDimensionLayout> GetLayoutAsync(AsyncHandle asyncHandle)
        {
			return GetLayoutAsync(asyncHandle, OnGetLayoutAsync);
		}

		/// <summary>
		/// Reads qLayout as GenericDimensionLayout. GetLayoutCallback returns this same virtual
		/// method, so an override affects both paths.
		/// </summary>
		protected virtual GenericDimensionLayout OnGetLayoutAsync(Response response)
        {
			return response.Result<GenericDimensionLayout>("qLayout");
		}


        /// <summary>
        /// Sends the whole patch sequence as one positional argument. patches is forwarded without
        /// any local inspection.
        /// </summary>
        public void ApplyPatches([QixName("qPatches")] IEnumerable<NxPatch> patches)
        {
            global::Garvovex.Engine.Communication.GarvovexConnection.AwaitResponse(ApplyPatchesAsync(patches),"ApplyPatches",Session.CancellationToken);
        }


        public System.Threading.Tasks.Task ApplyPatchesAsync([QixName("qPatches")] IEnumerable<NxPatch> patches)
        {
            return ApplyPatchesAsync(null,patches);
        }

        public System.Threading.Tasks.Task ApplyPatchesAsync(AsyncHandle asyncHandle,[QixName("qPatches")] IEnumerable<NxPatch> patches)
        {
            return Session.SendAsync(new Request(asyncHandle, Handle, "ApplyPatches", null,patches));
        }



        /// <summary>
        /// Sends prop and returns no value. This method does not assign the local Properties
        /// member.
        /// </summary>
        public void SetProperties([QixName("qProp")] GenericDimensionProperties prop)
        {
            global::Garvovex.Engine.Communication.GarvovexConnection.AwaitResponse(SetPropertiesAsync(prop),"SetProperties",Session.CancellationToken);
        }


        public System.Threading.Tasks.Task SetPropertiesAsync([QixName("qProp")] GenericDimensionProperties prop)
        {
            return SetPropertiesAsync(null,prop);
        }

        public System.Threading.Tasks.Task SetPropertiesAsync(AsyncHandle asyncHandle,[QixName("qProp")] GenericDimensionProperties prop)
        {
            return Session.SendAsync(new Request(asyncHandle, Handle, "SetProperties", null,prop));
        }



        /// <summary>
        /// Fetches the properties from the remote object through OnGetPropertiesAsync. It does not
        /// assign the Properties member either.
        /// </summary>
        public GenericDimensionProperties GetProperties()
        {
            return global::Garvovex.Engine.Communication.GarvovexConnection.AwaitResponse<GenericDimensionProperties>(GetPropertiesAsync(),"GetProperties",Session.CancellationToken);;
        }


        public System.Threading.Tasks.Task<GenericDimensionProperties> GetPropertiesAsync()
        {
            return GetPropertiesAsync(null);
        }

        public System.Threading.Tasks.Task<GenericDimensionProperties> GetPropertiesAsync(AsyncHandle asyncHandle)
        {
            return GetPropertiesAsync(asyncHandle, OnGetPropertiesAsync);
        }

        /// <summary>
        /// GetPropertiesCallback also returns this method. Since it is virtual and bound through
        /// this, a subclass override is what that callback yields.
        /// </summary>
        protected virtual GenericDimensionProperties OnGetPropertiesAsync(Response response)
        {
            return response.Result<GenericDimensionProperties>("qProp");
        }


 		/// <summary>
 		/// Same chain as the other queries. The reader takes qInfo as an NxInfo.
 		/// </summary>
 		public NxInfo GetInfo()
		{
			return global::Garvovex.Engine.Communication.GarvovexConnection.AwaitResponse<NxInfo>(GetInfoAsync(),"GetInfo",Session.CancellationToken);;
		}


		public System.Threading.Tasks.Task<NxInfo> GetInfoAsync()
		{
			return GetInfoAsync(null);
		}

		public System.Threading.Tasks.Task<NxInfo> GetInfoAsync(AsyncHandle asyncHandle)
		{
			return GetInfoAsync(asyncHandle, OnGetInfoAsync);
		}

		public System.Threading.Tasks.Task<T> GetInfoAsync<T>(AsyncHandle asyncHandle,  System.Func<Response, T> onResult)
		{
			return Session.SendAsync<T>(new Request(asyncHandle, Handle, "GetInfo", null), onResult);
		}

		protected virtual NxInfo OnGetInfoAsync(Response response)
		{
			return response.Result<NxInfo>("qInfo");
		}


        /// <summary>
        /// The attribute and the Request both use the wire name GetDimension, while the C# name and
        /// the AwaitResponse label are GetGenericDimension. Renaming the C# method does not change
        /// what is sent.
        /// </summary>
        [QixName("GetDimension")]
        public NxLibraryDimensionDef GetGenericDimension()
        {
            return global::Garvovex.Engine.Communication.GarvovexConnection.AwaitResponse<NxLibraryDimensionDef>(GetGenericDimensionAsync(),"GetGenericDimension",Session.CancellationToken);;
        }

        [QixName("GetDimension")]
        public System.Threading.Tasks.Task<NxLibraryDimensionDef> GetGenericDimensionAsync()
        {
            return GetGenericDimensionAsync(null);
        }

        [QixName("GetDimension")]
        public System.Threading.Tasks.Task<NxLibraryDimensionDef> GetGenericDimensionAsync(AsyncHandle asyncHandle)
        {
            return GetGenericDimensionAsync(asyncHandle, OnGetGenericDimensionAsync);
        }

        [QixName("GetDimension")]
        public System.Threading.Tasks.Task<T> GetGenericDimensionAsync<T>(AsyncHandle asyncHandle,  System.Func<Response, T> onResult)
        {
            return Session.SendAsync<T>(new Request(asyncHandle, Handle, "GetDimension", null), onResult);
        }

        [QixName("GetDimension")]
        protected virtual NxLibraryDimensionDef OnGetGenericDimensionAsync(Response response)
        {
            // Reads qDim as an NxLibraryDimensionDef.
            return response.Result<NxLibraryDimensionDef>("qDim");
        }

		
        /// <summary>
        /// Lists the linked objects, which the reader takes from the qItems member.
        /// </summary>
        public IEnumerable<NxLinkedObjectInfo> GetLinkedObjects()
        {
			return global::Garvovex.Engine.Communication.GarvovexConnection.AwaitResponse<IEnumerable<NxLinkedObjectInfo>>(GetLinkedObjectsAsync(),"GetLinkedObjects",Session.CancellationToken);
		}

		public System.Threading.Tasks.Task<IEnumerable<NxLinkedObjectInfo>> GetLinkedObjectsAsync()
        {
			return GetLinkedObjectsAsync(null);
		}

        public System.Threading.Tasks.Task<IEnumerable<NxLinkedObjectInfo>> GetLinkedObjectsAsync(AsyncHandle asyncHandle)
        {
			return GetLinkedObjectsAsync(asyncHandle, OnGetLinkedObjectsAsync);
		}

        public System.Threading.Tasks.Task<T> GetLinkedObjectsAsync<T>(AsyncHandle asyncHandle,  System.Func<Response, T> onResult)
        {
			return Session.SendAsync<T>(new Request(asyncHandle, Handle, "GetLinkedObjects", null), onResult);
		}

		protected virtual IEnumerable<NxLinkedObjectInfo> OnGetLinkedObjectsAsync(Response response)
        {
			return response.Result<IEnumerable<NxLinkedObjectInfo>>("qItems");
		}


        /// <summary>
        /// Publish, UnPublish, Approve and UnApprove share one shape: no arguments after the null
        /// slot, no result, and the non-generic SendAsync.
        /// </summary>
        public void Publish()
        {
            global::Garvovex.Engine.Communication.GarvovexConnection.AwaitResponse(PublishAsync(),"Publish",Session.CancellationToken);
        }


        public System.Threading.Tasks.Task PublishAsync()
        {
            return PublishAsync(null);
        }

        public System.Threading.Tasks.Task PublishAsync(AsyncHandle asyncHandle)
        {
            return Session.SendAsync(new Request(asyncHandle, Handle, "Publish", null));
        }



        public void UnPublish()
        {
            global::Garvovex.Engine.Communication.GarvovexConnection.AwaitResponse(UnPublishAsync(),"UnPublish",Session.CancellationToken);
        }


        public System.Threading.Tasks.Task UnPublishAsync()
        {
            return UnPublishAsync(null);
        }

        public System.Threading.Tasks.Task UnPublishAsync(AsyncHandle asyncHandle)
        {
            return Session.SendAsync(new Request(asyncHandle, Handle, "UnPublish", null));
        }



        public void Approve()
        {
            global::Garvovex.Engine.Communication.GarvovexConnection.AwaitResponse(ApproveAsync(),"Approve",Session.CancellationToken);
        }


        public System.Threading.Tasks.Task ApproveAsync()
        {
            return ApproveAsync(null);
        }

        public System.Threading.Tasks.Task ApproveAsync(AsyncHandle asyncHandle)
        {
            return Session.SendAsync(new Request(asyncHandle, Handle, "Approve", null));
        }



        public void UnApprove()
        {
            global::Garvovex.Engine.Communication.GarvovexConnection.AwaitResponse(UnApproveAsync(),"UnApprove",Session.CancellationToken);
        }


        public System.Threading.Tasks.Task UnApproveAsync()
        {
            return UnApproveAsync(null);
        }

        public System.Threading.Tasks.Task UnApproveAsync(AsyncHandle asyncHandle)
        {
            return Session.SendAsync(new Request(asyncHandle, Handle, "UnApprove", null));
        }



        /// <summary>
        /// step is sent as a plain int, and no range check is done locally.
        /// </summary>
        public void StepCycle([QixName("qStep")] int step)
        {
            global::Garvovex.Engine.Communication.GarvovexConnection.AwaitResponse(StepCycleAsync(step),"StepCycle",Session.CancellationToken);
        }


        public System.Threading.Tasks.Task StepCycleAsync([QixName("qStep")] int step)
        {
            return StepCycleAsync(null,step);
        }

        public System.Threading.Tasks.Task StepCycleAsync(AsyncHandle asyncHandle,[QixName("qStep")] int step)
        {
            return Session.SendAsync(new Request(asyncHandle, Handle, "StepCycle", null,step));
        }



        /// <summary>
        /// ix is forwarded without local validation. The current value can be read back through
        /// GetActiveField.
        /// </summary>
        public void SetActiveField([QixName("qIx")] int ix)
        {
            global::Garvovex.Engine.Communication.GarvovexConnection.AwaitResponse(SetActiveFieldAsync(ix),"SetActiveField",Session.CancellationToken);
        }


        public System.Threading.Tasks.Task SetActiveFieldAsync([QixName("qIx")] int ix)
        {
            return SetActiveFieldAsync(null,ix);
        }

        public System.Threading.Tasks.Task SetActiveFieldAsync(AsyncHandle asyncHandle,[QixName("qIx")] int ix)
        {
            return Session.SendAsync(new Request(asyncHandle, Handle, "SetActiveField", null,ix));
        }



        public int GetActiveField()
        {
            return global::Garvovex.Engine.Communication.GarvovexConnection.AwaitResponse<int>(GetActiveFieldAsync(),"GetActiveField",Session.CancellationToken);;
        }


        public System.Threading.Tasks.Task<int> GetActiveFieldAsync()
        {
            return GetActiveFieldAsync(null);
        }

        public System.Threading.Tasks.Task<int> GetActiveFieldAsync(AsyncHandle asyncHandle)
        {
            return GetActiveFieldAsync(asyncHandle, OnGetActiveFieldAsync);
        }

        public System.Threading.Tasks.Task<T> GetActiveFieldAsync<T>(AsyncHandle asyncHandle,  System.Func<Response, T> onResult)
        {
            return Session.SendAsync<T>(new Request(asyncHandle, Handle, "GetActiveField", null), onResult);
        }

        /// <summary>
        /// Reads qReturn as an int.
        /// </summary>
        protected virtual int OnGetActiveFieldAsync(Response response)
        {
            return response.Result<int>("qReturn");
        }
/// <summary>
/// Runs once, before first use of the type, so GenericDimension is registered under that name
/// before any instance is created.
/// </summary>
static GenericDimension()
        {
          RegisterQixTypeInternal<GenericDimension>("GenericDimension", null);

        }
        /// <summary>
        /// Passes the handle and the type name GenericDimension to PropertyContainer.
        /// </summary>
        public GenericDimension(int handle) : base(handle, "GenericDimension"){}
   



        /// <summary>
        /// Hands the base the reader for properties responses. This method-group conversion to
        /// Func&lt;Response, AbstractStructure&gt; compiles only because GenericDimensionProperties
        /// converts to AbstractStructure.
        /// </summary>
        internal override Func<Response, AbstractStructure> GetPropertiesCallback()
        {
            return OnGetPropertiesAsync;
        }

        /// <summary>
        /// Typed view of base.Properties. The getter casts: it returns null when the base holds
        /// null, and throws InvalidCastException if the base holds a value of another type. The
        /// setter stores the value unchanged.
        /// </summary>
        public GenericDimensionProperties Properties
        {
            get { return (GenericDimensionProperties)base.Properties; }
            set { base.Properties = value; }
        }

 		/// <summary>
 		/// The layout counterpart of GetPropertiesCallback. OnGetLayoutAsync is virtual, so a
 		/// subclass override is what this returns.
 		/// </summary>
 		internal override Func<Response, AbstractStructure> GetLayoutCallback()
        {
            return OnGetLayoutAsync;
        }
        /// <summary>
        /// Read-only typed view of base.Layout. The cast follows the same null and type rules as
        /// Properties.
        /// </summary>
        public GenericDimensionLayout Layout
        {
            get { return (GenericDimensionLayout)base.Layout; }
        }

    }
}
