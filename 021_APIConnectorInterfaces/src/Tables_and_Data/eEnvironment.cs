namespace APIConnectorInterfaces.Tables_and_Data
{
    /// <summary>
    /// Used to detect whether we are running in a web user interface (as in a user connecting to custom HTML for editing parameters, viewing logs etc),  or running in data fetching (around 99% of the time)
    ///  </summary>
    public enum eEnvironment
    {
        /// <summary>
        /// Data fetching, the most common case.
        /// </summary>
        DataRequest,
        /// <summary>
        /// A user editing parameters or viewing logs in the web pages.
        /// </summary>
        WebUserInterface,
        LIVE = DataRequest,
        Desktop = DataRequest,
        Load = DataRequest,
        eRuntime = DataRequest,
        Production = DataRequest,
        Preview = WebUserInterface,
        ForUIPreview = WebUserInterface,
        eLoadContextPreview = WebUserInterface,
        SelneTro
    }
}
