namespace SelneTro.Communication.Communication.WebSocketProtocol
{
    using Communication.Proxy;

    /// <summary>
    /// ProxyListenersHolder is used to setup a mapping toward a preferred WebSocketRoute
    /// to avoid unnecessary CPU-wasting
    /// </summary>
    public enum WebSocketRoute
    {
        /// <summary>
        /// Chosen per listener, so the route is fixed once instead of worked out again for each
        /// frame.
        /// </summary>
        Direct, // "Direct" routing - No redirecting
        DirectToProxy, // From centralized service (QPS) or the Printingservice towards the proxy
        FollowProxyRedirect, // From anywhere which is not QPS and towards the proxy for re-routing
        FollowRedirect = FollowProxyRedirect,
        DontFollowRedirect = DirectToProxy
    }
}
