namespace Garvovex.Connectors.SFDC.Properties.ConnectionAttributes
{
    /// <summary>
    /// Names from ConnectorMetadata.xml that the code compares against.
    /// </summary>
    public static class PropertyNames
    {
        /// <summary>The select dialog's command that checks the SOQL statements against the server.</summary>
        public const string ValidateCommand = "validate";
    }
}
