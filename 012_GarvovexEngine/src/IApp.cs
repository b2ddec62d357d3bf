using System.Collections.Generic;
using System.Threading.Tasks;
using Garvovex.Engine.Communication;

namespace Garvovex.Engine
{
    /// <summary>
    /// An app open in the engine.
    /// </summary>
    public interface IApp : IQixClassBase
    {
        /// <summary>
        /// This is set only when the hub registers the app after an open, get-active or session-app
        /// reply; otherwise it stays unset.
        /// </summary>
        IHub Hub { get; }
        GarvovexConnection Session { get; }
        NxAppLayout GetAppLayout();
        Task<NxAppLayout> GetAppLayoutAsync();
        /// <summary>
        /// The QixName values are the engine's parameter names. They, not the C# parameter names,
        /// have to match what the engine expects.
        /// </summary>
        Task<GenericObject> CreateGenericSessionObjectAsync([QixName("qProp")] GenericObjectProperties prop);
        Task<bool> DestroyGenericSessionObjectAsync([QixName("qId")] string id);
        IGenericDimension GetDimension([QixName("qId")] string id);
        IGenericMeasure GetMeasure([QixName("qId")] string id);
        GenericObject GetGenericObject([QixName("qId")] string id);
        T GetObject<T>([QixName("qId")] string id) where T : GenericObject;
        void ClearAll([QixName("qLockedAlso")] bool lockedAlso = false, [QixName("qStateName")] string stateName = null);
        void AbortModal([QixName("qAccept")] bool accept);
        T GetBookmark<T>([QixName("qId")] string id) where T : GenericBookmark;
        void CreateBookmark(string id, [QixName("qProp")] GenericBookmarkProperties prop);
        void RemoveBookmark([QixName("qId")] string id);
        void ApplyBookmark([QixName("qId")] string id);
        Field GetField([QixName("qFieldName")] string fieldName, [QixName("qStateName")] string stateName = null);
        IEnumerable<Connection> GetConnections();
        Task<IEnumerable<Connection>> GetConnectionsAsync();
        string CreateConnection([QixName("qConnection")] Connection connection);
        Task<string> CreateConnectionAsync([QixName("qConnection")] Connection connection);
        string GetScript();
        Task<string> GetScriptAsync();
        void SetScript([QixName("qScript")] string script);
        Task SetScriptAsync([QixName("qScript")] string script);
        bool DoReload([QixName("qMode")] int mode = 0, [QixName("qPartial")] bool partial = false, [QixName("qDebug")] bool debug = false);
        Task<bool> DoReloadAsync([QixName("qMode")] int mode = 0, [QixName("qPartial")] bool partial = false, [QixName("qDebug")] bool debug = false);
        void DoSave([QixName("qFileName")] string fileName = null);
        Task DoSaveAsync([QixName("qFileName")] string fileName = null);
    }
}
