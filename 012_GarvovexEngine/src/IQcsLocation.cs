/*
 * Declares how callers obtain an IApp from a location, extending the SelneTro.JsonRpc location
 * interface; every operation comes as a blocking call and as a Task-returning call.
 */
using System.Threading.Tasks;
using SelneTro.JsonRpc;

// ncrunch: rdi off

namespace Garvovex.Engine
{
    /// <summary>
    /// Location information telling Garvovex Sense which app to use.
    /// </summary>
    public interface IQcsLocation : SelneTro.JsonRpc.IQcsLocation
    {
        /// <summary>
        /// sessionToken defaults to null and noData to false, so the app id alone is enough.
        /// </summary>
        IApp App(string appId, SessionToken sessionToken = null, bool noData = false);
        Task<IApp> AppAsync(string appId, SessionToken sessionToken = null, bool noData = false);
        Task<IApp> AppAsync(AsyncHandle asyncHandle,string appId, SessionToken sessionToken = null, bool noData = false);
        /// <summary>
        /// onConnectionEstablished receives the IHub, and the AsyncHandle comes before the app id.
        /// </summary>
        Task<IApp> AppAsync(AsyncHandle asyncHandle,string appId, System.Action<IHub> onConnectionEstablished, SessionToken sessionToken = null, bool noData = false);

        IApp SessionApp();
        Task<IApp> SessionAppAsync();

        IApp SessionAppFromApp(string fromAppId);
        Task<IApp> SessionAppFromAppAsync(string fromAppId);

    }
}
