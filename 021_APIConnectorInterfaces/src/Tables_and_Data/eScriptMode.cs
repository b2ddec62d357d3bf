namespace APIConnectorInterfaces.Tables_and_Data
{
    /// <summary>
    /// Whether we are running in development or production mode
    /// </summary>
    public enum eScriptMode
    {

        /// <summary>
        /// NotSet is the default before a mode is chosen.
        /// </summary>
        NotSet,
        Development, Production
    }
}
