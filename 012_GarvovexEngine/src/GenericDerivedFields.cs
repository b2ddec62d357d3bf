/*
 * Wraps a remote GenericDerivedFields object that is reached through a numeric handle. Each
 * operation sends a Request naming the method to Session, and a query also turns the Response into
 * a typed value. Every operation is a chain of overloads. The synchronous form passes the task
 * from the parameterless async form to GarvovexConnection.AwaitResponse, along with a label and
 * the session's cancellation token. The parameterless async form supplies a null AsyncHandle, the
 * handle form supplies the default reader, and the generic form builds the Request. The protected
 * virtual On...Async readers each pull one named member from the response, so a subclass can
 * change decoding without touching the send path.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Garvovex.Engine.Communication.IO;
namespace Garvovex.Engine
{
    /// <summary>
    /// Internal, so outside code reaches it through IGenericDerivedFields. The handle passed to the
    /// constructor is stored by QixClassBase and sent as Handle in every Request below.
    /// </summary>
    internal class GenericDerivedFields :QixClassBase,IGenericDerivedFields 
    {
        /// <summary>
        /// Returns nothing. It passes the task and the label SetProperties to AwaitResponse
        /// together with the session's cancellation token.
        /// </summary>
        public void SetProperties([QixName("qProp")] GenericDerivedFieldsProperties prop)
        {
            global::Garvovex.Engine.Communication.GarvovexConnection.AwaitResponse(SetPropertiesAsync(prop),"SetProperties",Session.CancellationToken);
        }


        public System.Threading.Tasks.Task SetPropertiesAsync([QixName("qProp")] GenericDerivedFieldsProperties prop)
        {
            return SetPropertiesAsync(null,prop);
        }

        /// <summary>
        /// There is no reader here, so the non-generic Session.SendAsync is used. prop is the only
        /// positional argument after the null slot.
        /// </summary>
        public System.Threading.Tasks.Task SetPropertiesAsync(AsyncHandle asyncHandle,[QixName("qProp")] GenericDerivedFieldsProperties prop)
        {
            return Session.SendAsync(new Request(asyncHandle, Handle, "SetProperties", null, prop));
        }



        public GenericDerivedFieldsProperties GetProperties()
        {
            return global::Garvovex.Engine.Communication.GarvovexConnection.AwaitResponse<GenericDerivedFieldsProperties>(GetPropertiesAsync(),"GetProperties",Session.CancellationToken);;
        }


        public System.Threading.Tasks.Task<GenericDerivedFieldsProperties> GetPropertiesAsync()
        {
            return GetPropertiesAsync(null);
        }

        public System.Threading.Tasks.Task<GenericDerivedFieldsProperties> GetPropertiesAsync(AsyncHandle asyncHandle)
        {
            return GetPropertiesAsync(asyncHandle, OnGetPropertiesAsync);
        }

        /// <summary>
        /// The generic entry point for GetProperties. The caller's onResult turns the raw Response
        /// into T, so a caller can decode a shape other than GenericDerivedFieldsProperties.
        /// </summary>
        public System.Threading.Tasks.Task<T> GetPropertiesAsync<T>(AsyncHandle asyncHandle,  System.Func<Response, T> onResult)
        {
            return Session.SendAsync<T>(new Request(asyncHandle, Handle, "GetProperties", null), onResult);
        }

        /// <summary>
        /// Reads the qProp member as GenericDerivedFieldsProperties. Because it is virtual and
        /// passed as the reader by the non-generic forms, an override also changes what
        /// GetProperties returns.
        /// </summary>
        protected virtual GenericDerivedFieldsProperties OnGetPropertiesAsync(Response response)
        {
            return response.Result<GenericDerivedFieldsProperties>("qProp");
        }


 		/// <summary>
 		/// Same chain as GetProperties. The reader below takes the qInfo member as an NxInfo.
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
        /// Fetches the derived-field data, which the reader takes from the qData member.
        /// </summary>
        public NxDerivedFieldsData GetDerivedFieldData()
        {
            return global::Garvovex.Engine.Communication.GarvovexConnection.AwaitResponse<NxDerivedFieldsData>(GetDerivedFieldDataAsync(),"GetDerivedFieldData",Session.CancellationToken);;
        }


        public System.Threading.Tasks.Task<NxDerivedFieldsData> GetDerivedFieldDataAsync()
        {
            return GetDerivedFieldDataAsync(null);
        }

        public System.Threading.Tasks.Task<NxDerivedFieldsData> GetDerivedFieldDataAsync(AsyncHandle asyncHandle)
        {
            return GetDerivedFieldDataAsync(asyncHandle, OnGetDerivedFieldDataAsync);
        }

        public System.Threading.Tasks.Task<T> GetDerivedFieldDataAsync<T>(AsyncHandle asyncHandle,  System.Func<Response, T> onResult)
        {
            return Session.SendAsync<T>(new Request(asyncHandle, Handle, "GetDerivedFieldData", null), onResult);
        }

        protected virtual NxDerivedFieldsData OnGetDerivedFieldDataAsync(Response response)
        {
            return response.Result<NxDerivedFieldsData>("qData");
        }


        /// <summary>
        /// Looks up one derived field. id is passed unchanged down every overload and ends up as
        /// the positional argument of the GetDerivedField Request.
        /// </summary>
        public GetDerivedFieldResult GetDerivedField([QixName("qId")] string id)
        {
            return global::Garvovex.Engine.Communication.GarvovexConnection.AwaitResponse<GetDerivedFieldResult>(GetDerivedFieldAsync(id),"GetDerivedField",Session.CancellationToken);;
        }


        public System.Threading.Tasks.Task<GetDerivedFieldResult> GetDerivedFieldAsync([QixName("qId")] string id)
        {
            return GetDerivedFieldAsync(null,id);
        }

        public System.Threading.Tasks.Task<GetDerivedFieldResult> GetDerivedFieldAsync(AsyncHandle asyncHandle,[QixName("qId")] string id)
        {
            return GetDerivedFieldAsync(asyncHandle, OnGetDerivedFieldAsync, id);
        }

        /// <summary>
        /// Here onResult comes before id, while the handle form takes the handle first and id last.
        /// </summary>
        public System.Threading.Tasks.Task<T> GetDerivedFieldAsync<T>(AsyncHandle asyncHandle,  System.Func<Response, T> onResult,[QixName("qId")] string id)
        {
            return Session.SendAsync<T>(new Request(asyncHandle, Handle, "GetDerivedField", null,id), onResult);
        }

        /// <summary>
        /// Unlike the other readers, this one calls response.Value with the key result instead of
        /// Result with a q-prefixed member.
        /// </summary>
        protected virtual GetDerivedFieldResult OnGetDerivedFieldAsync(Response response)
        {
            return response.Value<GetDerivedFieldResult>("result");
        }


        /// <summary>
        /// Reads the entries from qListData. Callers only see IEnumerable, so they should not
        /// depend on a concrete collection type.
        /// </summary>
        public IEnumerable<NxContainerEntry> GetListData()
        {
            return global::Garvovex.Engine.Communication.GarvovexConnection.AwaitResponse<IEnumerable<NxContainerEntry>>(GetListDataAsync(),"GetListData",Session.CancellationToken);;
        }


        public System.Threading.Tasks.Task<IEnumerable<NxContainerEntry>> GetListDataAsync()
        {
            return GetListDataAsync(null);
        }

        public System.Threading.Tasks.Task<IEnumerable<NxContainerEntry>> GetListDataAsync(AsyncHandle asyncHandle)
        {
            return GetListDataAsync(asyncHandle, OnGetListDataAsync);
        }

        public System.Threading.Tasks.Task<T> GetListDataAsync<T>(AsyncHandle asyncHandle,  System.Func<Response, T> onResult)
        {
            return Session.SendAsync<T>(new Request(asyncHandle, Handle, "GetListData", null), onResult);
        }

        protected virtual IEnumerable<NxContainerEntry> OnGetListDataAsync(Response response)
        {
            return response.Result<IEnumerable<NxContainerEntry>>("qListData");
        }


        /// <summary>
        /// Fields and groups follow one pattern and differ only in the method name and the member
        /// read: qFields here, qGroups for groups.
        /// </summary>
        public IEnumerable<NxDerivedField> GetDerivedFields()
        {
            return global::Garvovex.Engine.Communication.GarvovexConnection.AwaitResponse<IEnumerable<NxDerivedField>>(GetDerivedFieldsAsync(),"GetDerivedFields",Session.CancellationToken);;
        }


        public System.Threading.Tasks.Task<IEnumerable<NxDerivedField>> GetDerivedFieldsAsync()
        {
            return GetDerivedFieldsAsync(null);
        }

        public System.Threading.Tasks.Task<IEnumerable<NxDerivedField>> GetDerivedFieldsAsync(AsyncHandle asyncHandle)
        {
            return GetDerivedFieldsAsync(asyncHandle, OnGetDerivedFieldsAsync);
        }

        public System.Threading.Tasks.Task<T> GetDerivedFieldsAsync<T>(AsyncHandle asyncHandle,  System.Func<Response, T> onResult)
        {
            return Session.SendAsync<T>(new Request(asyncHandle, Handle, "GetDerivedFields", null), onResult);
        }

        protected virtual IEnumerable<NxDerivedField> OnGetDerivedFieldsAsync(Response response)
        {
            return response.Result<IEnumerable<NxDerivedField>>("qFields");
        }


        public IEnumerable<NxDerivedGroup> GetDerivedGroups()
        {
            return global::Garvovex.Engine.Communication.GarvovexConnection.AwaitResponse<IEnumerable<NxDerivedGroup>>(GetDerivedGroupsAsync(),"GetDerivedGroups",Session.CancellationToken);;
        }


        public System.Threading.Tasks.Task<IEnumerable<NxDerivedGroup>> GetDerivedGroupsAsync()
        {
            return GetDerivedGroupsAsync(null);
        }

        public System.Threading.Tasks.Task<IEnumerable<NxDerivedGroup>> GetDerivedGroupsAsync(AsyncHandle asyncHandle)
        {
            return GetDerivedGroupsAsync(asyncHandle, OnGetDerivedGroupsAsync);
        }

        public System.Threading.Tasks.Task<T> GetDerivedGroupsAsync<T>(AsyncHandle asyncHandle,  System.Func<Response, T> onResult)
        {
            return Session.SendAsync<T>(new Request(asyncHandle, Handle, "GetDerivedGroups", null), onResult);
        }

        protected virtual IEnumerable<NxDerivedGroup> OnGetDerivedGroupsAsync(Response response)
        {
            return response.Result<IEnumerable<NxDerivedGroup>>("qGroups");
        }
/// <summary>
/// The runtime runs a static constructor once, before the first instance is created or any static
/// member is used. So the type is registered under the name GenericDerivedFields before any object
/// of it exists.
/// </summary>
static GenericDerivedFields()
        {
          RegisterQixTypeInternal<GenericDerivedFields>("GenericDerivedFields", null);

        }
        /// <summary>
        /// Passes the handle and the type name to the base. That handle is what every Request in
        /// this class sends as Handle.
        /// </summary>
        public GenericDerivedFields(int handle) : base(handle, "GenericDerivedFields"){}
   



    }
}
