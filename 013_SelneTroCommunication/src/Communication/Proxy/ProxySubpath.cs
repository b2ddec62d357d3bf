/*
 * Lists the proxy subpaths; each value is a key into ProxySubpaths.Map through the extension
 * methods beside ProxySubpathData, four of which answer None without a lookup.
 */
namespace SelneTro.Communication.Communication.Proxy
{
    public enum ProxySubpath
    {
        Unknown,
        App,
        AppContent,
        Content,
        CustomData,
        DataLoadEditor,
        DataModelViewer,
        DataPrepService,
        Engine,
        EngineHealthCheck,
        Extensions,
        Hub,
        Printing,
        Qmc,
        Qps,
        Qrs,
        QrsAppContent,
        Resources,
        Root,
        SamlAuthentication,  // Depracated 11.14.0
        OidcAuthentication,
        Sense,
        SharedContent,
        Single,
        TempContent,
        DevHub,
        Share,
        Broker,
        SamlSlo,
        WindowsAuthentication, // Depracated 11.57
        FormsAuthentication,    // Depracated 11.57
        /// <summary>
        /// Answered with fixed defaults by every extension method except ToUserString, which looks
        /// it up like any other value.
        /// </summary>
        None
    }
}
