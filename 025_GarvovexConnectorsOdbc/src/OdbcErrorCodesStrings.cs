namespace Garvovex.Connectors.Odbc
{
    /// <summary>
    /// Driver error codes that need special handling.
    /// </summary>
    public static class OdbcErrorCodesStrings
    {
        /// <summary>
        /// We have to check for this code since the encryption support for some of the connections is dependent on 
        /// this installation.
        /// </summary>
        public const string MissingCertificateError = "1140";
    }
}
