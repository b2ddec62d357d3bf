/*
 * Defines the client-side contract for a variable object. Each operation comes in three forms: a
 * blocking call, a Task-returning call, and a Task call that also takes an AsyncHandle. QixName
 * attributes set the wire names of the parameters, so renaming a C# parameter does not change what
 * is sent. GetInfoAsync and GetRawContentAsync each have an overload taking onResult, which turns
 * the raw Response into a type T chosen by the caller.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Garvovex.Engine;
using Garvovex.Engine.Communication.IO;

namespace Garvovex.Engine
{
    public interface IGenericVariable : IPropertyContainer, IQixClassBase, IDisposable, IChangeNotifier
    {
        GenericVariableLayout GetLayout();

        Task<GenericVariableLayout> GetLayoutAsync();

        Task<GenericVariableLayout> GetLayoutAsync(AsyncHandle asyncHandle);

        void ApplyPatches([QixName("qPatches")] IEnumerable<NxPatch> patches);

        Task ApplyPatchesAsync([QixName("qPatches")] IEnumerable<NxPatch> patches);

        Task ApplyPatchesAsync(AsyncHandle asyncHandle, [QixName("qPatches")] IEnumerable<NxPatch> patches);

        void SetProperties([QixName("qProp")] GenericVariableProperties prop);

        Task SetPropertiesAsync([QixName("qProp")] GenericVariableProperties prop);

        Task SetPropertiesAsync(AsyncHandle asyncHandle, [QixName("qProp")] GenericVariableProperties prop);

        GenericVariableProperties GetProperties();

        Task<GenericVariableProperties> GetPropertiesAsync();

        Task<GenericVariableProperties> GetPropertiesAsync(AsyncHandle asyncHandle);

        NxInfo GetInfo();

        Task<NxInfo> GetInfoAsync();

        Task<NxInfo> GetInfoAsync(AsyncHandle asyncHandle);

        Task<T> GetInfoAsync<T>(AsyncHandle asyncHandle, Func<Response, T> onResult);

        void SetStringValue([QixName("qVal")] string val);

        Task SetStringValueAsync([QixName("qVal")] string val);

        Task SetStringValueAsync(AsyncHandle asyncHandle, [QixName("qVal")] string val);

        void SetNumValue([QixName("qVal")] double val);

        Task SetNumValueAsync([QixName("qVal")] double val);

        Task SetNumValueAsync(AsyncHandle asyncHandle, [QixName("qVal")] double val);

        /// <summary>
        /// Sends the text and the number together in one call, as qText and qNum.
        /// </summary>
        void SetDualValue([QixName("qText")] string text, [QixName("qNum")] double num);

        Task SetDualValueAsync([QixName("qText")] string text, [QixName("qNum")] double num);

        Task SetDualValueAsync(AsyncHandle asyncHandle, [QixName("qText")] string text, [QixName("qNum")] double num);

        string GetRawContent();

        Task<string> GetRawContentAsync();

        Task<string> GetRawContentAsync(AsyncHandle asyncHandle);

        Task<T> GetRawContentAsync<T>(AsyncHandle asyncHandle, Func<Response, T> onResult);

        /// <summary>
        /// The new modifier gives this interface Properties and Layout members typed as the
        /// variable-specific classes. Through this interface they hide any member of the same name
        /// inherited from the base interfaces.
        /// </summary>
        new GenericVariableProperties Properties { get; set; }

        new GenericVariableLayout Layout { get; }
    }
}
