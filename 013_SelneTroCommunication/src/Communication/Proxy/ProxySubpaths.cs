namespace SelneTro.Communication.Communication.Proxy
{
    using System.Collections.Generic;

    /// <summary>
    /// Routing data of each proxy subpath, read by ProxyUrlSubpathExtensions. None is not in the
    /// map; the extensions handle it before the lookup.
    /// </summary>
    public static class ProxySubpaths
    {
        private const string TARGET_SUBPATH_ROOT = "";
        public const string TARGET_SUBPATH_APP = "app";
        public const string TARGET_SUBPATH_CONTENT = "content";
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
        public const string TARGET_SUBPATH_SHARE = "share";

        public static Dictionary<ProxySubpath, ProxySubpathData> Map { get; } = new Dictionary<ProxySubpath, ProxySubpathData>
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
            {ProxySubpath.Share, new ProxySubpathData(TARGET_SUBPATH_SHARE, @"Garvovex Sense Charts", ProxyRouteType.ChartSharingService, ProxyRouteType.Unknown, SubpathAnonymousAccess.Ok)}
        };
    }
}
