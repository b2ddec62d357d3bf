using Newtonsoft.Json;
using System.Collections.Generic;
using System.Threading.Tasks;
using Garvovex.Engine.Communication.IO;

namespace Garvovex.Engine
{
    /// <summary>
    /// An instance of the GenericDerivedFields class, is created with the method <see
    /// cref="App.CreateObjectAsync(GenericDerivedDefinitionProperties)"/>.
    /// <br/>
    /// <br/>
    /// A derived fields object obtains derived fields assembeled and (from multiple loads) and a
    /// mapping from those to the associated derived definition.
    /// <br/>    	
    /// <br/>Derived fields are assembled for each field name, as defined in the derived definition.
    /// If a field name contains a * wildcard character, then fields pf similar denominations are assembled
    /// to form one derived field.
    /// <br/>
    /// <br/>If for example the emphasized field name is "Temperature*", then derived fields can be
    /// assembled for "Temperature", "TemperatureMin" and "TemperatureMax". 
    /// 
    /// <br/>
    /// <br/>
    /// <h3>Special exceptions for this generic object</h3>
    /// This object does not have it's own GUI representation, and its Handle is always 0.
    /// <br/>
    /// <br/>
    /// See <see cref="GenericObject"/> for base class definition
    /// <br/>
    /// <br/>
    ///</summary> 
    internal interface IGenericDerivedFields : IQixClassBase, System.IDisposable, IChangeNotifier
    {
        /// <summary>
        /// Sets new definition values for the derived fields object.
        /// </summary>
        /// <param name="prop">
        /// Properties with new values for the derived fields object.
        /// <br/>
        /// <br/>None of the properties definitions should be changed when the object is created.
        /// </param>
        /// <see cref="SetPropertiesAsync"/>
        void SetProperties([QixName("qProp")]GenericDerivedFieldsProperties prop);
        /// <summary>
        /// Async version of <see cref="SetProperties"/>
        /// </summary> 
        /// <see cref="SetProperties"/>
        Task SetPropertiesAsync([QixName("qProp")]GenericDerivedFieldsProperties prop);
        /// <see cref="SetProperties(GenericDerivedFieldsProperties)"/>
        /// <see cref="SetPropertiesAsync"/>
        Task SetPropertiesAsync(AsyncHandle asyncHandle, [QixName("qProp")]GenericDerivedFieldsProperties prop);
        /// <summary>
        /// Returns a structure <see cref="GenericDerivedFieldsProperties"/> .
        /// </summary>
        /// <see cref="GetPropertiesAsync"/>
        GenericDerivedFieldsProperties GetProperties();
        /// <summary>
        /// Async version of <see cref="GetProperties"/>
        /// </summary> 
        /// <see cref="GetProperties"/>
        Task<GenericDerivedFieldsProperties> GetPropertiesAsync();
        /// <see cref="GetProperties()"/>
        /// <see cref="GetPropertiesAsync"/>
        Task<GenericDerivedFieldsProperties> GetPropertiesAsync(AsyncHandle asyncHandle);
        /// <see cref="GetPropertiesAsync"/>
        Task<T> GetPropertiesAsync<T>(AsyncHandle asyncHandle, System.Func<Response, T> onResult);
        /// <summary>
        /// Returns a structure <see cref="NxInfo"/> .
        /// </summary>
        /// <see cref="GetInfoAsync"/>
        NxInfo GetInfo();
        /// <summary>
        /// Async version of <see cref="GetInfo"/>
        /// </summary> 
        /// <see cref="GetInfo"/>
        Task<NxInfo> GetInfoAsync();
        /// <see cref="GetInfo()"/>
        /// <see cref="GetInfoAsync"/>
        Task<NxInfo> GetInfoAsync(AsyncHandle asyncHandle);
        /// <see cref="GetInfoAsync"/>
        Task<T> GetInfoAsync<T>(AsyncHandle asyncHandle, System.Func<Response, T> onResult);
        /// <summary>Returns a structure <see cref="NxDerivedFieldsData"/> .</summary>
        /// <see cref="GetDerivedFieldDataAsync"/>
        NxDerivedFieldsData GetDerivedFieldData();
        /// <summary>
        /// Async version of <see cref="GetDerivedFieldData"/>
        /// </summary> 
        /// <see cref="GetDerivedFieldData"/>
        Task<NxDerivedFieldsData> GetDerivedFieldDataAsync();
        /// <see cref="GetDerivedFieldData()"/>
        /// <see cref="GetDerivedFieldDataAsync"/>
        Task<NxDerivedFieldsData> GetDerivedFieldDataAsync(AsyncHandle asyncHandle);
        /// <see cref="GetDerivedFieldDataAsync"/>
        Task<T> GetDerivedFieldDataAsync<T>(AsyncHandle asyncHandle, System.Func<Response, T> onResult);
        /// <summary>
        /// Returns a structure <see cref="GetDerivedFieldResult"/> .
        /// <br/>
        /// <br/>The derived definition of <c>qId</c> is included in <c>qDerivedField</c> if
        /// available.
        /// </summary>
        /// <param name="id">Id of a derived field defined in this derived fields object.</param>
        /// <see cref="GetDerivedFieldAsync"/>
        GetDerivedFieldResult GetDerivedField([QixName("qId")]string id);
        /// <summary>
        /// Async version of <see cref="GetDerivedField"/>
        /// </summary> 
        /// <see cref="GetDerivedField"/>
        Task<GetDerivedFieldResult> GetDerivedFieldAsync([QixName("qId")]string id);
        /// <see cref="GetDerivedField(string)"/>
        /// <see cref="GetDerivedFieldAsync"/>
    	Task<GetDerivedFieldResult> GetDerivedFieldAsync(AsyncHandle asyncHandle, [QixName("qId")]string id);
        /// <see cref="GetDerivedFieldAsync"/>
        Task<T> GetDerivedFieldAsync<T>(AsyncHandle asyncHandle, System.Func<Response, T> onResult, [QixName("qId")]string id);
        /// <summary>Returns a list of <see cref="NxContainerEntry"/> .</summary>
        /// <see cref="GetListDataAsync"/>
        IEnumerable<NxContainerEntry> GetListData();
        /// <summary>
        /// Async version of <see cref="GetListData"/>
        /// </summary> 
        /// <see cref="GetListData"/>
        Task<IEnumerable<NxContainerEntry>> GetListDataAsync();
        /// <see cref="GetListData()"/>
        /// <see cref="GetListDataAsync"/>
        Task<IEnumerable<NxContainerEntry>> GetListDataAsync(AsyncHandle asyncHandle);
        /// <see cref="GetListDataAsync"/>
        Task<T> GetListDataAsync<T>(AsyncHandle asyncHandle, System.Func<Response, T> onResult);
        /// <summary>Returns a list of <see cref="NxDerivedField"/> .</summary>
        /// <see cref="GetDerivedFieldsAsync"/>
        IEnumerable<NxDerivedField> GetDerivedFields();
        /// <summary>
        /// Async version of <see cref="GetDerivedFields"/>
        /// </summary> 
        /// <see cref="GetDerivedFields"/>
        Task<IEnumerable<NxDerivedField>> GetDerivedFieldsAsync();
        /// <see cref="GetDerivedFields()"/>
        /// <see cref="GetDerivedFieldsAsync"/>
        Task<IEnumerable<NxDerivedField>> GetDerivedFieldsAsync(AsyncHandle asyncHandle);
        /// <see cref="GetDerivedFieldsAsync"/>
        Task<T> GetDerivedFieldsAsync<T>(AsyncHandle asyncHandle, System.Func<Response, T> onResult);
        /// <summary>Returns a list of <see cref="NxDerivedGroup"/> .</summary>
        /// <see cref="GetDerivedGroupsAsync"/>
        IEnumerable<NxDerivedGroup> GetDerivedGroups();
        /// <summary>
        /// Async version of <see cref="GetDerivedGroups"/>
        /// </summary> 
        /// <see cref="GetDerivedGroups"/>
        Task<IEnumerable<NxDerivedGroup>> GetDerivedGroupsAsync();
        /// <see cref="GetDerivedGroups()"/>
        /// <see cref="GetDerivedGroupsAsync"/>
        Task<IEnumerable<NxDerivedGroup>> GetDerivedGroupsAsync(AsyncHandle asyncHandle);
        /// <see cref="GetDerivedGroupsAsync"/>
        Task<T> GetDerivedGroupsAsync<T>(AsyncHandle asyncHandle, System.Func<Response, T> onResult);
    }
}
