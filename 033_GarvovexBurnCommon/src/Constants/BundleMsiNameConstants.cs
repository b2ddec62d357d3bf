namespace Garvovex.Burn.Common.Constants
{
    /// <summary>
    /// A list of all products connected to their MSi names. Used when reading installedstates from database
    /// </summary>
    /// 
    public static class BundleMsiNameConstants
    {
        /// <summary>
        /// These short product names are not the Windows service names in ServiceNameConstants.
        /// Changing one changes which installed-state entry it matches.
        /// </summary>
        public const string Repository = "Repository";
        public const string Proxy = "Proxy";
        public const string Scheduler = "Scheduler";
        public const string Engine = "Engine";
        public const string Client = "Client";
        public const string ServiceDispatcher = "ServiceDispatcher";
        public const string Printing = "Printing";
        public const string ODBC = "ODBC";
        public const string REST = "REST";
        public const string Salesforce = "Salesforce";
        public const string JavaRuntime = "JavaRuntime";
    }
}
