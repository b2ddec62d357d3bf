/*
 * ProxySubpathData is an immutable record of one subpath: its URL segment, its display string, its
 * route types for HTTP and WebSocket requests, its anonymous-access rule and its header type.
 * ProxyUrlSubpathExtensions exposes these fields for a ProxySubpath value by indexing
 * ProxySubpaths.Map. For ProxySubpath.None, each accessor except ToUserString returns a fixed
 * value without consulting the map.
 */
namespace SelneTro.Communication.Communication.Proxy
{
    using System;

    public class ProxySubpathData
    {
        /// <summary>
        /// Unless a header type is given, it defaults to Garvovex, the same value HeaderType
        /// returns for None.
        /// </summary>
        public ProxySubpathData(string subpath, string userString, ProxyRouteType httpRoute, ProxyRouteType webSocketRoute,
            SubpathAnonymousAccess anonymousAccess, ProxyHeaderType proxyHeaderType = ProxyHeaderType.Garvovex)
        {
            Subpath = subpath;
            UserString = userString;
            HttpRoute = httpRoute;
            WebSocketRoute = webSocketRoute;
            AnonymousAccess = anonymousAccess;
            HeaderType = proxyHeaderType;
        }

        public string Subpath { get; }
        public string UserString { get; }
        public ProxyRouteType HttpRoute { get; }
        public ProxyRouteType WebSocketRoute { get; }
        public SubpathAnonymousAccess AnonymousAccess { get; }
        public ProxyHeaderType HeaderType { get; }
    }

    public static class ProxyUrlSubpathExtensions
    {
        public static SubpathAnonymousAccess AnonymousAccess(this ProxySubpath ps)
        {
            // None is always allowed anonymous access; any other value takes its rule from the
            // map.
            return ps == ProxySubpath.None ? SubpathAnonymousAccess.Ok : ProxySubpaths.Map[ps].AnonymousAccess;
        }

        public static ProxyRouteType RouteType(this ProxySubpath ps, ProxyRequestType proxyRequestType)
        {
            if (ps == ProxySubpath.None)
            {
                return ProxyRouteType.Unknown;
            }

            // The request type decides which route applies: Http and ApiCall read HttpRoute,
            // WebSockets reads WebSocketRoute, and Unknown, Redirect and Cors give Unknown without
            // a lookup. For example, Engine with WebSockets returns Map[Engine].WebSocketRoute.
            // Any value outside the enum throws.
            switch (proxyRequestType)
            {
                case ProxyRequestType.Unknown:
                case ProxyRequestType.Redirect:
                case ProxyRequestType.Cors:
                    return ProxyRouteType.Unknown;
                case ProxyRequestType.Http:
                case ProxyRequestType.ApiCall:
                    return ProxySubpaths.Map[ps].HttpRoute;
                case ProxyRequestType.WebSockets:
                    return ProxySubpaths.Map[ps].WebSocketRoute;
                default:
                    throw new ArgumentOutOfRangeException(nameof(proxyRequestType));
            }
        }

        public static string Subpath(this ProxySubpath ps)
        {
            // None has no URL segment and yields null.
            return ps == ProxySubpath.None ? null : ProxySubpaths.Map[ps].Subpath;
        }

        public static string ToUserString(this ProxySubpath ps)
        {
            // Has no None guard, so None is looked up in the map like every other value.
            return ProxySubpaths.Map[ps].UserString;
        }

        public static ProxyHeaderType HeaderType(this ProxySubpath ps)
        {
            return ps == ProxySubpath.None ? ProxyHeaderType.Garvovex : ProxySubpaths.Map[ps].HeaderType;
        }
    }
}
