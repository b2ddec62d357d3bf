/*
 * Opens apps and session apps on a server location given by a URI. Every opening call first builds
 * a new GarvovexConnection with a QcsSession for the app id, token and time-to-live, pings it, and
 * wraps it in a Hub. It then opens the named app, or for session apps takes the active document.
 * Each step runs through DisposeOnError or DisposeOnErrorAsync on the connection or hub that owns
 * it. The synchronous and asynchronous members follow the same order.
 */
using Garvovex.Engine.Communication;
using SelneTro.JsonRpc;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using JsonRpcQcsLocation = SelneTro.JsonRpc.QcsLocation;
using Timeout = System.Threading.Timeout;

namespace Garvovex.Engine
{
  /// <summary>
  /// Represents a QCS location
  /// </summary>
  // ReSharper disable once InconsistentNaming
  public class QcsLocation : JsonRpcQcsLocation, IQcsLocation
  {
    /// <summary>
    /// Create a new QcsLocation.
    /// </summary>
    /// <param name="uri">Represents the Uri to a location on Garvovex Sense QCS</param>
    /// <returns>The new QcsLocation</returns>
    public static IQcsLocation FromUri(Uri uri)
    {
      // The constructor is private, so FromUri is the only way to create an instance.
      return new QcsLocation(uri);
    }

    /// <summary>
    /// Create a new QcsLocation.
    /// </summary>
    /// <param name="uri">Represents the Uri to a location on Garvovex Sense QCS</param>
    /// <returns>The new QcsLocation</returns>
    public static IQcsLocation FromUri(string uri)
    {
      // new Uri throws on a null or malformed string before any connection is made.
      return FromUri(new Uri(uri));
    }

    private QcsLocation(Uri serverUri) : base(serverUri)
    {
    }
    
    private IHub Hub(string appId, string sessionToken, int ttl, Dictionary<string, string> wsParameters = null)
    {
      // wsParameters is null unless a session app is created from another app.
      IGarvovexConnection connection =  new GarvovexConnection(this, new QcsSession(appId, sessionToken, ttl)){SessionSpecificWebsocketParameters = wsParameters};
      (connection as IDisposable).DisposeOnError(connection.Ping);
         return new Hub(connection);
    }

    private async Task<IHub> HubAsync(string appId, string sessionToken, int ttl, Dictionary<string, string> wsParameters = null)
    {
      IGarvovexConnection connection =  new GarvovexConnection(this, new QcsSession(appId, sessionToken, ttl))
        { SessionSpecificWebsocketParameters = wsParameters};
      // The ping runs before the Hub is built, so a failed connection ends the call here and no
      // Hub is returned.
      await (connection as IDisposable).DisposeOnErrorAsync(connection.PingAsync)
        .ConfigureAwait(false);
      return new Hub(connection);
    }

    public IApp App(string appId, SessionToken sessionToken = null, bool noData = false)
    {
      // Without a token, the session gets a null token and a time-to-live of Timeout.Infinite
      // (-1).
      IHub hub = Hub(appId, sessionToken?.Token, sessionToken?.Ttl ?? Timeout.Infinite);
      return (hub as IDisposable)?.DisposeOnError(() => hub.OpenApp(appId, noData: noData));
    }

    public Task<IApp> AppAsync(string appId, SessionToken sessionToken = null, bool noData = false)
    {
      // Delegates with no async handle and no connection callback.
      return AppAsync(null, appId, null, sessionToken, noData);
    }
    
    public Task<IApp> AppAsync(AsyncHandle asyncHandle, string appId, SessionToken sessionToken = null, bool noData = false)
    {
      return AppAsync(asyncHandle, appId, null, sessionToken, noData);
    }

    public async Task<IApp> AppAsync(AsyncHandle asyncHandle, string appId, Action<IHub> onConnectionEstablished,
      SessionToken sessionToken = null, bool noData = false)
    {
      IHub hub = await HubAsync(appId, sessionToken?.Token, sessionToken?.Ttl ?? Timeout.Infinite).ConfigureAwait(false);

      // The callback gets the hub after the ping and before the app is opened.
      onConnectionEstablished?.Invoke(hub);

      return await (hub as IDisposable).DisposeOnErrorAsync(() => hub.OpenAppAsync(asyncHandle, appId, null, null, null, noData)).ConfigureAwait(false);
    }

    public IApp SessionApp()
    {
      // A new GUID per call gives each session app its own id, so repeated calls never share one.
      string appId = $"SessionApp_{Guid.NewGuid()}";
      IHub hub = Hub(appId, null, Timeout.Infinite);
      // A session app is read with GetActiveDoc instead of OpenApp, because it is not looked up by
      // id.
      return (hub as IDisposable)?.DisposeOnError(hub.GetActiveDoc);
    }

    public async Task<IApp> SessionAppAsync()
    {
      string appId = $"SessionApp_{Guid.NewGuid()}";
      IHub hub = await HubAsync(appId, null, Timeout.Infinite).ConfigureAwait(false);
      return await (hub as IDisposable).DisposeOnErrorAsync(() => hub.GetActiveDocAsync()).ConfigureAwait(false);
    }

    public IApp SessionAppFromApp(string fromAppId)
    {
      // The source app id travels to the server as the "from" websocket parameter.
      Dictionary<string, string> wsParameters = new Dictionary<string, string> { { "from", fromAppId } };
      string appId = $"SessionApp_{Guid.NewGuid()}";
      IHub hub = Hub(appId, null, Timeout.Infinite, wsParameters);
      return (hub as IDisposable)?.DisposeOnError(hub.GetActiveDoc);
    }

    public async Task<IApp> SessionAppFromAppAsync(string fromAppId)
    {
      Dictionary<string, string> wsParameters = new Dictionary<string, string> { { "from", fromAppId } };
      string appId = $"SessionApp_{Guid.NewGuid()}";
      IHub hub = await HubAsync(appId, null, Timeout.Infinite, wsParameters).ConfigureAwait(false);
      return await (hub as IDisposable).DisposeOnErrorAsync(() => hub.GetActiveDocAsync()).ConfigureAwait(false);
    }
  }
}
