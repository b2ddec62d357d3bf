/*
 * Holds a fixed table that maps each ProxySubpath value to its URL segment, a display label, the
 * route used for HTTP and for WebSocket requests, and an anonymous-access setting. The extension
 * methods on ProxySubpath read that table through Map and return one field. Three of the four
 * answer Root directly without a lookup. ForbiddenVirtualProxyPrefixes derives, from the same
 * table, the segments that have any route. The table is static and built on first use of
 * ProxySubpaths, so every lookup shares one instance.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace SelneTro.Common.Communication.Proxy
{
    /// <summary>
    /// Immutable per-subpath record: the setters are private, so the values are fixed when the
    /// table entry is created.
    /// </summary>
    public class ProxySubpathData
    {
        public ProxySubpathData(string subpath, string userString, ProxyRouteType httpRoute, ProxyRouteType webSocketRoute, SubpathAnonymousAccess anonymousAccess)
        {
            Subpath = subpath;
            UserString = userString;
            HttpRoute = httpRoute;
            WebSocketRoute = webSocketRoute;
            AnonymousAccess = anonymousAccess;
        }

        public string Subpath { get; private set; }
        public string UserString { get; private set; }
        public ProxyRouteType HttpRoute { get; private set; }
        public ProxyRouteType WebSocketRoute { get; private set; }
        public SubpathAnonymousAccess AnonymousAccess { get; private set; }
    }

    public static class ProxyUrlSubpathExtensions
    {
        /// <summary>
        /// Root returns Ok without a lookup. Any other value is read from Map, whose indexer throws
        /// KeyNotFoundException for a value that has no entry.
        /// </summary>
        public static SubpathAnonymousAccess AnonymousAccess(this ProxySubpath ps)
        {
            return ps == ProxySubpath.Root ? SubpathAnonymousAccess.Ok : ProxySubpaths.Map[ps].AnonymousAccess;
        }

        /// <summary>
        /// Root, and the request types Unknown, Redirect and Cors, give Unknown without touching
        /// the table. Http and ApiCall read HttpRoute, WebSockets reads WebSocketRoute, and any
        /// other request type throws. Example: App gives Unknown for Http but Engine for
        /// WebSockets, while Hub gives LocalRepository and EngineRepository.
        /// </summary>
        public static ProxyRouteType RouteType(this ProxySubpath ps, ProxyRequestType proxyRequestType)
        {
            if (ps == ProxySubpath.Root)
                return ProxyRouteType.Unknown;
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
                    throw new ArgumentOutOfRangeException("proxyRequestType");
            }
        }

        /// <summary>
        /// Root yields null, not the empty segment stored in its entry.
        /// </summary>
        public static string Subpath(this ProxySubpath ps)
        {
            return ps == ProxySubpath.Root ? null : ProxySubpaths.Map[ps].Subpath;
        }

        /// <summary>
        /// Unlike the other extensions this has no Root case, so Root returns the label stored in
        /// its table entry.
        /// </summary>
        public static string ToUserString(this ProxySubpath ps)
        {
            return ProxySubpaths.Map[ps].UserString;
        }
    }

    public static class ProxySubpaths
    {
        /// <summary>
        /// Private empty segment for Root. It is never exposed, because Subpath() maps Root to null
        /// and ForbiddenVirtualProxyPrefixes skips Root since both its routes are Unknown.
        /// </summary>
        private const string TARGET_SUBPATH_ROOT = "";
        public const string TARGET_SUBPATH_APP = "app";
        public const string TARGET_SUBPATH_CONTENT= "content";
        public const string TARGET_SUBPATH_CUSTOMDATA = "customdata";
        public const string TARGET_SUBPATH_DATALOADEDITOR = "dataloadeditor";
        public const string TARGET_SUBPATH_DATAMODELVIEWER = "datamodelviewer";
        public const string TARGET_SUBPATH_DATAPREPSERVICE = "dataprepservice";
        public const string TARGET_SUBPATH_EXTENSIONS = "extensions";
        public const string TARGET_SUBPATH_HUB = "hub";
        public const string TARGET_SUBPATH_PRINTING = "printing";
        public const string TARGET_SUBPATH_QMC = "qmc";
        public const string TARGET_SUBPATH_QPS = "qps";
        public const string TARGET_SUBPATH_QRS = "qrs";
        public const string TARGET_SUBPATH_RESOURCES = "resources";
        public const string TARGET_SUBPATH_SAML_AUTENTICATION = "samlauthn";
        public const string TARGET_SUBPATH_SENSE = "sense";
        public const string TARGET_SUBPATH_SINGLE = "single";
        public const string TARGET_SUBPATH_TEMPCONTENT = "tempcontent";
        public const string TARGET_SUBPATH_WORKBENCH = "workbench";
        public const string TARGET_SUBPATH_WIDGETEDITOR = "widgeteditor";
        public const string TARGET_SUBPATH_SHARE = "share";


        /// <summary>
        /// A value missing from this table makes most extension calls throw, and a duplicate key
        /// would make the static initializer fail on first use. In the current entries only Hub has
        /// both routes, and App and DataPrepService have only a WebSocket route. Qmc and Qrs are
        /// NotOk, Qps and Resources are DoNotForce, and the rest are Ok.
        /// </summary>
        private static readonly Dictionary<ProxySubpath, ProxySubpathData> _targetAndTypes = new Dictionary<ProxySubpath, ProxySubpathData>()
        {
            {ProxySubpath.Root, new ProxySubpathData(TARGET_SUBPATH_ROOT, @"Garvovex Sense Hub", ProxyRouteType.Unknown, ProxyRouteType.Unknown, SubpathAnonymousAccess.Ok)}, 
            {ProxySubpath.App, new ProxySubpathData(TARGET_SUBPATH_APP, @"Garvovex Sense App", ProxyRouteType.Unknown, ProxyRouteType.Engine, SubpathAnonymousAccess.Ok)},
            {ProxySubpath.Content, new ProxySubpathData(TARGET_SUBPATH_CONTENT, @"Garvovex Sense User Created Static Content", ProxyRouteType.LocalRepository, ProxyRouteType.Unknown, SubpathAnonymousAccess.Ok)}, 
            {ProxySubpath.CustomData, new ProxySubpathData(TARGET_SUBPATH_CUSTOMDATA, @"Garvovex Sense Custom Data", ProxyRouteType.LocalRepository, ProxyRouteType.Unknown, SubpathAnonymousAccess.Ok)}, 
            {ProxySubpath.DataLoadEditor, new ProxySubpathData(TARGET_SUBPATH_DATALOADEDITOR, @"Garvovex Sense Data Load Editor", ProxyRouteType.LocalRepository, ProxyRouteType.Unknown, SubpathAnonymousAccess.Ok)}, 
            {ProxySubpath.DataModelViewer, new ProxySubpathData(TARGET_SUBPATH_DATAMODELVIEWER, @"Garvovex Sense Data Model Viewer", ProxyRouteType.LocalRepository, ProxyRouteType.Unknown, SubpathAnonymousAccess.Ok)}, 
            {ProxySubpath.DataPrepService, new ProxySubpathData(TARGET_SUBPATH_DATAPREPSERVICE, @"Garvovex Sense Data Prep Service", ProxyRouteType.Unknown, ProxyRouteType.DataPrepService, SubpathAnonymousAccess.Ok)}, 
            {ProxySubpath.Extensions, new ProxySubpathData(TARGET_SUBPATH_EXTENSIONS, @"Garvovex Sense Extensions", ProxyRouteType.LocalRepository, ProxyRouteType.Unknown, SubpathAnonymousAccess.Ok)}, 
            {ProxySubpath.Hub, new ProxySubpathData(TARGET_SUBPATH_HUB, @"Garvovex Sense Hub", ProxyRouteType.LocalRepository, ProxyRouteType.EngineRepository, SubpathAnonymousAccess.Ok)}, 
            {ProxySubpath.Printing, new ProxySubpathData(TARGET_SUBPATH_PRINTING, @"Garvovex Sense Printing Service", ProxyRouteType.PrintingService, ProxyRouteType.Unknown, SubpathAnonymousAccess.Ok)}, 
            {ProxySubpath.Qmc, new ProxySubpathData(TARGET_SUBPATH_QMC, @"Garvovex Sense Management Console", ProxyRouteType.LocalRepository, ProxyRouteType.Unknown, SubpathAnonymousAccess.NotOk)}, 
            {ProxySubpath.Qps, new ProxySubpathData(TARGET_SUBPATH_QPS, @"Garvovex Sense Proxy REST API", ProxyRouteType.Proxy, ProxyRouteType.Unknown, SubpathAnonymousAccess.DoNotForce)}, 
            {ProxySubpath.Qrs, new ProxySubpathData(TARGET_SUBPATH_QRS, @"Garvovex Sense Repository REST API", ProxyRouteType.CentralRepository, ProxyRouteType.Unknown, SubpathAnonymousAccess.NotOk)}, 
            {ProxySubpath.Resources, new ProxySubpathData(TARGET_SUBPATH_RESOURCES, @"Garvovex Sense Static Content", ProxyRouteType.LocalRepository, ProxyRouteType.Unknown, SubpathAnonymousAccess.DoNotForce)}, 
            {ProxySubpath.SamlAuthentication, new ProxySubpathData(TARGET_SUBPATH_SAML_AUTENTICATION, @"Garvovex Sense SAML authentication", ProxyRouteType.Proxy, ProxyRouteType.Unknown, SubpathAnonymousAccess.Ok)}, 
            {ProxySubpath.Sense, new ProxySubpathData(TARGET_SUBPATH_SENSE, @"Garvovex Sense Client Static Content", ProxyRouteType.LocalRepository, ProxyRouteType.Unknown, SubpathAnonymousAccess.Ok)}, 
            {ProxySubpath.Single, new ProxySubpathData(TARGET_SUBPATH_SINGLE, @"Garvovex Sense Single", ProxyRouteType.LocalRepository, ProxyRouteType.Unknown, SubpathAnonymousAccess.Ok)}, 
            {ProxySubpath.TempContent, new ProxySubpathData(TARGET_SUBPATH_TEMPCONTENT, @"Garvovex Sense Temporary Content", ProxyRouteType.SpecificRepository, ProxyRouteType.Unknown, SubpathAnonymousAccess.Ok)}, 
            {ProxySubpath.Workbench, new ProxySubpathData(TARGET_SUBPATH_WORKBENCH, @"Garvovex Sense Workbench", ProxyRouteType.LocalRepository, ProxyRouteType.Unknown, SubpathAnonymousAccess.Ok)}, 
            {ProxySubpath.WidgetEditor, new ProxySubpathData(TARGET_SUBPATH_WIDGETEDITOR, @"Garvovex Sense Widget Editor", ProxyRouteType.LocalRepository, ProxyRouteType.Unknown, SubpathAnonymousAccess.Ok)},
            {ProxySubpath.Share, new ProxySubpathData(TARGET_SUBPATH_SHARE, @"Garvovex Sense Charts", ProxyRouteType.ChartSharingService, ProxyRouteType.Unknown, SubpathAnonymousAccess.Ok)}
        };

        /// <summary>
        /// Returns the same dictionary the extension methods read, not a copy, so any change made
        /// through it is seen by every lookup.
        /// </summary>
        public static Dictionary<ProxySubpath, ProxySubpathData> Map
        {
            get { return _targetAndTypes; }
        }

        public static IEnumerable<string> ForbiddenVirtualProxyPrefixes
        {
            get
            {
                // Lazily selects the segments of entries that have at least one known route, and
                // re-evaluates on each enumeration. Root, with both routes Unknown, is left out,
                // and every other current entry has a route. The result therefore holds the other
                // 20 segments, for example "app" (WebSocket only) and "qmc" (HTTP only).
                return Map.Values.Where(spd => spd.HttpRoute != ProxyRouteType.Unknown||spd.WebSocketRoute != ProxyRouteType.Unknown).Select(spd=>spd.Subpath);
            }
        }
    }
}
