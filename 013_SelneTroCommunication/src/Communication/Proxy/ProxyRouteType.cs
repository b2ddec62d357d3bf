namespace SelneTro.Communication.Communication.Proxy
{
    /// <summary>
    /// Unknown is zero, so an unset route type reads as Unknown rather than as a real route.
    /// </summary>
    public enum ProxyRouteType
    {
        Unknown,
        Proxy,
        CentralRepository,
        LocalRepository,
        SpecificRepository,
        EngineRepository,
        /// <summary>
        /// Direct to any external engine
        /// </summary>
        Engine,
        /// <summary>
        /// Direct to local instance engine 
        /// Only allowed before a node to cluster has been added.
        /// </summary>
        LocalEngine,
        /// <summary>
        /// Servicecluster discovery
        /// </summary>
        DataPrepService,
        /// <summary>
        /// Direct to local printing service
        /// Only allowed on same machine.
        /// </summary>
        PrintingService,
        ChartSharingService,
        BrokerService,
        /// <summary>
        /// Kept only so that stored or sent values still parse.
        /// </summary>
        Authentication  // Depracated 11.14.0
    }
}
