using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Garvovex.Engine
{
    /// <summary>
    /// The engine's global object on one connection: the app list, creating, opening and deleting
    /// apps, and session apps.
    /// </summary>
    public interface IHub : IQixClassBase
    {
        IEnumerable<IAppIdentifier> GetAppList();
        Task<IEnumerable<IAppIdentifier>> GetAppListAsync();
        bool IsDesktopMode();
        Task<bool> IsDesktopModeAsync();
        bool AllowCreateApp();
        Task<bool> AllowCreateAppAsync();
        CreateAppResult CreateApp([QixName("qAppName")] string appName);
        Task<CreateAppResult> CreateAppAsync([QixName("qAppName")] string appName);
        bool DestroyApp([QixName("qAppId")] string appId);
        Task<bool> DestroyAppAsync([QixName("qAppId")] string appId);
        /// <summary>
        /// appId goes out as qDocName. userName, password and serial default to null and noData to
        /// false, so only the app id is required.
        /// </summary>
        IApp OpenApp([QixName("qDocName")] string appId, [QixName("qUserName")] string userName = null, [QixName("qPassword")] string password = null, [QixName("qSerial")] string serial = null, [QixName("qNoData")] bool noData = false);
        /// <summary>
        /// Only the open call takes an AsyncHandle here; the other async members have no handle
        /// overload.
        /// </summary>
        Task<IApp> OpenAppAsync(AsyncHandle asyncHandle, [QixName("qDocName")] string appId, [QixName("qUserName")] string userName = null, [QixName("qPassword")] string password = null, [QixName("qSerial")] string serial = null, [QixName("qNoData")] bool noData = false);
        IApp GetActiveDoc();
        Task<IApp> GetActiveDocAsync();
        ICreateSessionAppResult CreateSessionApp();
        Task<ICreateSessionAppResult> CreateSessionAppAsync();
        ICreateSessionAppFromAppResult CreateSessionAppFromApp([QixName("qSrcAppId")] string srcAppId);
        Task<ICreateSessionAppFromAppResult> CreateSessionAppFromAppAsync([QixName("qSrcAppId")] string srcAppId);
        string QTProduct();
        Task<string> QTProductAsync();
    }
}
