using System.Collections.Generic;
using System.Threading.Tasks;
using Garvovex.Engine.Communication.IO;

namespace Garvovex.Engine
{
    /// <summary>
    /// A bookmark object in the app.
    ///</summary> 
    public interface IGenericBookmark : IPropertyContainer, IQixClassBase, System.IDisposable, IChangeNotifier
    {
        /// <summary>
        /// Returns a list of <see cref="FieldValue"/> stored in the bookmark for a field.
        /// </summary>
        /// <param name="field">Name of the field.</param>
        /// <param name="getExcludedValues">True to get the excluded values.</param>
        /// <param name="dataPage">Range of the values to return.</param>
        /// <see cref="GetFieldValuesAsync"/>
        IEnumerable<FieldValue> GetFieldValues([QixName("qField")]string field, [QixName("qGetExcludedValues")]bool getExcludedValues, [QixName("qDataPage")]BookmarkFieldPage dataPage);
        /// <summary>
        /// Async version of <see cref="GetFieldValues"/>
        /// </summary> 
        /// <see cref="GetFieldValues"/>
        Task<IEnumerable<FieldValue>> GetFieldValuesAsync([QixName("qField")]string field, [QixName("qGetExcludedValues")]bool getExcludedValues, [QixName("qDataPage")]BookmarkFieldPage dataPage);
        /// <see cref="GetFieldValues"/>
        /// <see cref="GetFieldValuesAsync"/>
        Task<IEnumerable<FieldValue>> GetFieldValuesAsync(AsyncHandle asyncHandle, [QixName("qField")]string field, [QixName("qGetExcludedValues")]bool getExcludedValues, [QixName("qDataPage")]BookmarkFieldPage dataPage);
        /// <see cref="GetFieldValuesAsync"/>
        Task<T> GetFieldValuesAsync<T>(AsyncHandle asyncHandle, System.Func<Response, T> onResult, [QixName("qField")]string field, [QixName("qGetExcludedValues")]bool getExcludedValues, [QixName("qDataPage")]BookmarkFieldPage dataPage);
        /// <summary>
        /// Returns a list of <see cref="StateFieldValues"/> stored in the bookmark for a field, per state.
        /// </summary>
        /// <param name="field">Name of the field.</param>
        /// <param name="getExcludedValues">True to get the excluded values.</param>
        /// <param name="dataPages">Ranges of the values to return.</param>
        /// <see cref="GetFieldValuesExAsync"/>
        IEnumerable<StateFieldValues> GetFieldValuesEx([QixName("qField")]string field, [QixName("qGetExcludedValues")]bool getExcludedValues, [QixName("qDataPages")]BookmarkStateFieldPages dataPages);
        /// <summary>
        /// Async version of <see cref="GetFieldValuesEx"/>
        /// </summary> 
        /// <see cref="GetFieldValuesEx"/>
        Task<IEnumerable<StateFieldValues>> GetFieldValuesExAsync([QixName("qField")]string field, [QixName("qGetExcludedValues")]bool getExcludedValues, [QixName("qDataPages")]BookmarkStateFieldPages dataPages);
        /// <see cref="GetFieldValuesEx"/>
        /// <see cref="GetFieldValuesExAsync"/>
        Task<IEnumerable<StateFieldValues>> GetFieldValuesExAsync(AsyncHandle asyncHandle, [QixName("qField")]string field, [QixName("qGetExcludedValues")]bool getExcludedValues, [QixName("qDataPages")]BookmarkStateFieldPages dataPages);
        /// <see cref="GetFieldValuesExAsync"/>
        Task<T> GetFieldValuesExAsync<T>(AsyncHandle asyncHandle, System.Func<Response, T> onResult, [QixName("qField")]string field, [QixName("qGetExcludedValues")]bool getExcludedValues, [QixName("qDataPages")]BookmarkStateFieldPages dataPages);
        /// <summary>
        /// Returns a structure <see cref="GenericBookmarkLayout"/> .
        /// </summary>
        /// <see cref="GetLayoutAsync"/>
        GenericBookmarkLayout GetLayout();
        /// <summary>
        /// Async version of <see cref="GetLayout"/>
        /// </summary> 
        /// <see cref="GetLayout"/>
        Task<GenericBookmarkLayout> GetLayoutAsync();
        /// <see cref="GetLayout()"/>
        /// <see cref="GetLayoutAsync"/>
        Task<GenericBookmarkLayout> GetLayoutAsync(AsyncHandle asyncHandle);
        /// <summary>
        /// Applies a set of patches on the properties model.
        /// </summary>
        /// <param name="patches">The list of patches to apply.</param>
        /// <see cref="ApplyPatchesAsync"/>
        void ApplyPatches([QixName("qPatches")]IEnumerable<NxPatch> patches);
        /// <summary>
        /// Async version of <see cref="ApplyPatches"/>
        /// </summary> 
        /// <see cref="ApplyPatches"/>
        Task ApplyPatchesAsync([QixName("qPatches")]IEnumerable<NxPatch> patches);
        /// <see cref="ApplyPatches(IEnumerable{NxPatch})"/>
        /// <see cref="ApplyPatchesAsync"/>
        Task ApplyPatchesAsync(AsyncHandle asyncHandle, [QixName("qPatches")]IEnumerable<NxPatch> patches);
        /// <summary>
        /// Sets new values for the properties of the bookmark.
        /// </summary>
        /// <param name="prop">New properties for the generic bookmark object.</param>
        /// <see cref="SetPropertiesAsync"/>
        void SetProperties([QixName("qProp")]GenericBookmarkProperties prop);
        /// <summary>
        /// Async version of <see cref="SetProperties"/> 
        /// </summary>
        /// <see cref="SetProperties"/>
        Task SetPropertiesAsync([QixName("qProp")]GenericBookmarkProperties prop);
        /// <see cref="SetProperties(GenericBookmarkProperties)"/>
        /// <see cref="SetPropertiesAsync"/>
        Task SetPropertiesAsync(AsyncHandle asyncHandle, [QixName("qProp")]GenericBookmarkProperties prop);
        /// <summary>
        /// Returns a structure <see cref="GenericBookmarkProperties"/> .
        /// </summary>
        /// <see cref="GetPropertiesAsync"/>
        GenericBookmarkProperties GetProperties();
        /// <summary>
        /// Async version of <see cref="GetProperties"/>
        /// </summary> 
        /// <see cref="GetProperties"/>
        Task<GenericBookmarkProperties> GetPropertiesAsync();
        /// <see cref="GetProperties()"/>
        /// <see cref="GetPropertiesAsync"/>
        Task<GenericBookmarkProperties> GetPropertiesAsync(AsyncHandle asyncHandle);
        /// <summary>
        /// Returns a structure <see cref="NxInfo"/> .
        /// </summary>
        /// <see cref="GetInfoAsync"/>
        NxInfo GetInfo();

        /// <summary>
        /// The bookmark's id and type, as its layout gives them.
        /// </summary>
        NxInfo Info { get; }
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
        /// <summary>
        /// Applies the bookmark. Returns true if the bookmark was applied.
        /// </summary>
        /// <see cref="ApplyAsync"/>
        bool Apply();
        /// <summary>
        /// Async version of <see cref="Apply"/>
        /// </summary> 
        /// <see cref="Apply"/>
        Task<bool> ApplyAsync();
        /// <see cref="Apply()"/>
        /// <see cref="ApplyAsync"/>
        Task<bool> ApplyAsync(AsyncHandle asyncHandle);
        /// <see cref="ApplyAsync"/>
        Task<T> ApplyAsync<T>(AsyncHandle asyncHandle, System.Func<Response, T> onResult);
        /// <summary>
        /// Applies the bookmark and returns a structure <see cref="BookmarkApplyAndVerifyResult"/> .
        /// </summary>
        /// <see cref="ApplyAndVerifyAsync"/>
        BookmarkApplyAndVerifyResult ApplyAndVerify();
        /// <summary>
        /// Async version of <see cref="ApplyAndVerify"/>
        /// </summary> 
        /// <see cref="ApplyAndVerify"/>
        Task<BookmarkApplyAndVerifyResult> ApplyAndVerifyAsync();
        /// <see cref="ApplyAndVerify()"/>
        /// <see cref="ApplyAndVerifyAsync"/>
        Task<BookmarkApplyAndVerifyResult> ApplyAndVerifyAsync(AsyncHandle asyncHandle);
        /// <see cref="ApplyAndVerifyAsync"/>
        Task<T> ApplyAndVerifyAsync<T>(AsyncHandle asyncHandle, System.Func<Response, T> onResult);
        /// <summary>
        /// Publishes the bookmark.
        /// </summary>
        /// <see cref="PublishAsync"/>
        void Publish();
        /// <summary>
        /// Async version of <see cref="Publish"/> 
        /// </summary>
        /// <see cref="Publish"/>
        Task PublishAsync();
        /// <see cref="Publish()"/>
        /// <see cref="PublishAsync"/>
        Task PublishAsync(AsyncHandle asyncHandle);
        /// <summary>
        /// Un-publishes the bookmark.
        /// </summary>
        /// <see cref="UnPublishAsync"/>
        void UnPublish();
        /// <summary>
        /// Async version of <see cref="UnPublish"/> 
        /// </summary>
        /// <see cref="UnPublish"/>
        Task UnPublishAsync();
        /// <see cref="UnPublish()"/>
        /// <see cref="UnPublishAsync"/>
        Task UnPublishAsync(AsyncHandle asyncHandle);
        /// <summary>
        /// Approves the published bookmark.
        /// </summary>
        /// <see cref="ApproveAsync"/>
        void Approve();
        /// <summary>
        /// Async version of <see cref="Approve"/> 
        /// </summary>
        /// <see cref="Approve"/>
        Task ApproveAsync();
        /// <see cref="Approve()"/>
        /// <see cref="ApproveAsync"/>
        Task ApproveAsync(AsyncHandle asyncHandle);
        /// <summary>
        /// Un-approves the published bookmark.
        /// </summary>
        /// <see cref="UnApproveAsync"/>
        void UnApprove();
        /// <summary>
        /// Async version of <see cref="UnApprove"/> 
        /// </summary>
        /// <see cref="UnApprove"/>
        Task UnApproveAsync();
        /// <see cref="UnApprove()"/>
        /// <see cref="UnApproveAsync"/>
        Task UnApproveAsync(AsyncHandle asyncHandle);
        /// <summary>
        /// Properties returned by the <see cref="GetPropertiesAsync"/> method and sent
        /// to the <see cref="SetPropertiesAsync"/> 
        /// </summary>
        /// <see cref="GetPropertiesAsync"/>
        /// <see cref="SetPropertiesAsync"/>
        GenericBookmarkProperties Properties { get; set; }
        /// <summary>
        /// Layout returned by the <see cref="GetLayoutAsync"/> method.
        /// </summary>
        /// <see cref="GetLayoutAsync"/>
        GenericBookmarkLayout Layout { get; }
    }
}
