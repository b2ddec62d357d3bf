/*
 * Acts as a client-side proxy for one server-side variable object, identified by the integer
 * handle given to the constructor. Most remote operations come in three overloads. One blocks on
 * the async call through GarvovexConnection.AwaitResponse using the session's cancellation token.
 * One passes a null AsyncHandle. One builds a Request from the handle, the operation name and the
 * arguments, then sends it through Session. Getters turn the Response into a typed value through
 * virtual On*Async decoders. The base class reaches the same decoders through
 * GetPropertiesCallback and GetLayoutCallback, and the Properties and Layout members give typed
 * views of its values.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Garvovex.Engine.Communication;
using Garvovex.Engine.Communication.IO;

namespace Garvovex.Engine
{
    /// <summary>
    /// An object that describes a session variable. A session variable is a variable that only exists in the session where it was created or in sessions created by the server for traversing of server objects. Session variables created by the server have the same value in all sessions.
    /// 
    /// Consider all types utilized by this object to be private and subject to change without notice. Types could be changed, renamed or removed at any time.
    /// 
    /// The properties displayed in the layout depend on how the service is accessed:
    ///
    /// If accessed by /app: The layout is empty.
    ///
    /// </summary>
    public class GenericVariable : PropertyContainer, ITransient
    {
        /// <summary>
        /// Only MarkAsTransient sets this to true; the setter is internal, so outside code can read
        /// the flag but not change it.
        /// </summary>
        public bool IsTransient { get; internal set; }

        /// <summary>
        /// Sets this session variable as a transient session variable. 
        /// </summary>
        public void MarkAsTransient()
        {
            // The handler runs when this object raises Disposing, so a transient variable is asked
            // to be destroyed on the server when its proxy is disposed.
            Disposing+=new EventHandler((sender, args)=>OnSessionVariableDisposing());
            IsTransient = true;
        }

        private void OnSessionVariableDisposing()
        {
            // Nothing is sent when IsClosed is true or App is null. The returned task is not
            // awaited, so disposal continues without waiting for the destroy request.
            if(!IsClosed) Session.App?.DestroySessionVariableAsync(Id);
        }




    public GenericVariableLayout GetLayout()
    {
       // Blocks the caller until the async request finishes, passing the operation name and the
       // session's cancellation token to AwaitResponse.
       return (GarvovexConnection.AwaitResponse<GenericVariableLayout>(GetLayoutAsync(),"GetLayout",Session.CancellationToken));
    }
    public Task<GenericVariableLayout> GetLayoutAsync()
    {
      // A null AsyncHandle is passed here, as in every overload below that takes no handle.
      return ( GetLayoutAsync(null));
    }
    public Task<GenericVariableLayout>GetLayoutAsync(AsyncHandle asyncHandle)
    {

    // Passes OnGetLayoutAsync as the decoder, so a subclass that overrides it changes how the
    // layout is read from the response.
    return GetLayoutAsync<GenericVariableLayout>(asyncHandle, OnGetLayoutAsync);
    }

    protected virtual GenericVariableLayout OnGetLayoutAsync(Response response)
    {
       // The layout is read from the qLayout field of the response.
       return (response.Result< GenericVariableLayout>("qLayout"));
    }

#pragma warning restore 1591





    public void ApplyPatches([QixName("qPatches")] IEnumerable<NxPatch> patches)
    {
       GarvovexConnection.AwaitResponse(ApplyPatchesAsync(patches),"ApplyPatches",Session.CancellationToken);
    }
    public Task ApplyPatchesAsync([QixName("qPatches")] IEnumerable<NxPatch> patches)
    {
      return ( ApplyPatchesAsync(null,patches));
    }
    public Task ApplyPatchesAsync(AsyncHandle asyncHandle, [QixName("qPatches")] IEnumerable<NxPatch> patches)
    {

    // The patches travel as the only argument after the method name; the null in the fourth
    // position appears in every request this class builds.
    return Session.SendAsync(new Request(asyncHandle, Handle, "ApplyPatches", null,patches));
    }




    public void SetProperties([QixName("qProp")] GenericVariableProperties prop)
    {
       GarvovexConnection.AwaitResponse(SetPropertiesAsync(prop),"SetProperties",Session.CancellationToken);
    }
    public Task SetPropertiesAsync([QixName("qProp")] GenericVariableProperties prop)
    {
      return ( SetPropertiesAsync(null,prop));
    }
    public Task SetPropertiesAsync(AsyncHandle asyncHandle, [QixName("qProp")] GenericVariableProperties prop)
    {

    return Session.SendAsync(new Request(asyncHandle, Handle, "SetProperties", null, prop));
    }




    public GenericVariableProperties GetProperties()
    {
       return (GarvovexConnection.AwaitResponse<GenericVariableProperties>(GetPropertiesAsync(),"GetProperties",Session.CancellationToken));
    }
    public Task<GenericVariableProperties> GetPropertiesAsync()
    {
      return ( GetPropertiesAsync(null));
    }
    public Task<GenericVariableProperties>GetPropertiesAsync(AsyncHandle asyncHandle)
    {

    return GetPropertiesAsync<GenericVariableProperties>(asyncHandle, OnGetPropertiesAsync);
    }

    protected virtual GenericVariableProperties OnGetPropertiesAsync(Response response)
    {
       // The properties are read from the qProp field, the same name used when sending them in
       // SetPropertiesAsync.
       return (response.Result< GenericVariableProperties>("qProp"));
    }

#pragma warning restore 1591





    public NxInfo GetInfo()
    {
       return (GarvovexConnection.AwaitResponse<NxInfo>(GetInfoAsync(),"GetInfo",Session.CancellationToken));
    }
    public Task<NxInfo> GetInfoAsync()
    {
      return ( GetInfoAsync(null));
    }
    public Task<NxInfo>GetInfoAsync(AsyncHandle asyncHandle)
    {

    return GetInfoAsync<NxInfo>(asyncHandle, OnGetInfoAsync);
    }

    /// <summary>
    /// Lets a caller supply its own decoder for the GetInfo response; the request carries no
    /// arguments.
    /// </summary>
    public Task<T> GetInfoAsync<T>(AsyncHandle asyncHandle, Func<Response,T> onResult)
    {

    return Session.SendAsync<T>(new Request(asyncHandle, Handle, "GetInfo", null), onResult);
    }







    protected virtual NxInfo OnGetInfoAsync(Response response)
    {
       // The info structure is read from the qInfo field of the response.
       return (response.Result< NxInfo>("qInfo"));
    }

#pragma warning restore 1591





    public void SetStringValue([QixName("qVal")] string val)
    {
       GarvovexConnection.AwaitResponse(SetStringValueAsync(val),"SetStringValue",Session.CancellationToken);
    }
    public Task SetStringValueAsync([QixName("qVal")] string val)
    {
      return ( SetStringValueAsync(null,val));
    }
    public Task SetStringValueAsync(AsyncHandle asyncHandle, [QixName("qVal")] string val)
    {

    return Session.SendAsync(new Request(asyncHandle, Handle, "SetStringValue", null,val));
    }




    public void SetNumValue([QixName("qVal")] double val)
    {
       GarvovexConnection.AwaitResponse(SetNumValueAsync(val),"SetNumValue",Session.CancellationToken);
    }
    public Task SetNumValueAsync([QixName("qVal")] double val)
    {
      return ( SetNumValueAsync(null,val));
    }
    public Task SetNumValueAsync(AsyncHandle asyncHandle, [QixName("qVal")] double val)
    {

    return Session.SendAsync(new Request(asyncHandle, Handle, "SetNumValue", null,val));
    }




    public void SetDualValue([QixName("qText")] string text, [QixName("qNum")] double num)
    {
       GarvovexConnection.AwaitResponse(SetDualValueAsync(text,num),"SetDualValue",Session.CancellationToken);
    }
    public Task SetDualValueAsync([QixName("qText")] string text, [QixName("qNum")] double num)
    {
      return ( SetDualValueAsync(null,text,num));
    }
    public Task SetDualValueAsync(AsyncHandle asyncHandle, [QixName("qText")] string text, [QixName("qNum")] double num)
    {

    // Text and number are sent as two arguments in that order, matching the qText and qNum
    // parameter names.
    return Session.SendAsync(new Request(asyncHandle, Handle, "SetDualValue", null,text,num));
    }




    public string GetRawContent()
    {
       return (GarvovexConnection.AwaitResponse<string>(GetRawContentAsync(),"GetRawContent",Session.CancellationToken));
    }
    public Task<string> GetRawContentAsync()
    {
      return ( GetRawContentAsync(null));
    }
    public Task<string>GetRawContentAsync(AsyncHandle asyncHandle)
    {

    return GetRawContentAsync<string>(asyncHandle, OnGetRawContentAsync);
    }

    /// <summary>
    /// Same as GetInfoAsync&lt;T&gt;: a caller-chosen decoder and no arguments beyond the method
    /// name.
    /// </summary>
    public Task<T> GetRawContentAsync<T>(AsyncHandle asyncHandle, Func<Response,T> onResult)
    {

    return Session.SendAsync<T>(new Request(asyncHandle, Handle, "GetRawContent", null), onResult);
    }







    protected virtual string OnGetRawContentAsync(Response response)
    {
       // The string is taken from the qReturn field rather than a structure-specific name.
       return (response.Result< string>("qReturn"));
    }

#pragma warning restore 1591


        static GenericVariable()
        {
            // Runs once, before the type is first used, and registers GenericVariable under the
            // name also passed to the base constructor below.
            QixClassBase.RegisterQixTypeInternal<GenericVariable>("GenericVariable", null);
        }

        /// <summary>
        /// The handle identifies the server object that every request from this instance targets.
        /// </summary>
        public GenericVariable(int handle) : base(handle, "GenericVariable")
        {}

        internal override Func<Response, AbstractStructure> GetPropertiesCallback()
        {
            // The delegate binds to a virtual method, so the base class calls a subclass override
            // if one exists.
            return OnGetPropertiesAsync;
        }

        /// <summary>
        /// This object supports persisting it's properties.
        /// </summary>
        public new GenericVariableProperties Properties {
            // The cast throws InvalidCastException if the base holds another structure type; a
            // null value passes through unchanged.
            get { return (GenericVariableProperties)base.Properties; }
            set { base.Properties = value; }
        }

        internal  override Func<Response, AbstractStructure> GetLayoutCallback()
        {
            // Gives the base class the layout decoder, bound virtually just as the properties
            // callback is.
            return OnGetLayoutAsync;
        }

        public new GenericVariableLayout Layout {
            // There is no setter, so the typed layout can be read but not replaced through this
            // property.
            get { return (GenericVariableLayout)base.Layout; }
        }
    }
}
