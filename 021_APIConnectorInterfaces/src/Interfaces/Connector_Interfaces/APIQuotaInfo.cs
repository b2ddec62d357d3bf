namespace APIConnectorInterfaces.Interfaces.Connector_Interfaces
{
    /// <summary>
    /// Free-text quota description; only Notes is read back by GetSummary, the structured fields
    /// stay optional.
    /// </summary>
    public class APIQuotaInfo 
    {
        // EXAMPLES:
        //  Notes = "v15.0 (scope=plan-account links auth-token=36 queryParam default-limits=300-Day,?-Week,7k-Month)",
        //  Notes = "v20210701 (scope=staff queryParam limits=100meg-Day?)",
        //  Notes = "v1.17((default) scope=account links oauth=3.9k) rate=300-Day-Account rate=300-Day?-Auth-Token"

        public string Notes { get; set; }    // eg v15.0 for Pardot - they are not consistent!

        public enum eScope { GlobalAllusers, PerAuthToken, PerUserLogin }
        public eScope? QuotaScope { get; set; }    // eg Pardot doesn't say

        public enum eTimeBucket { Day, Hour, MinuteWindow15 }
        /// <summary>
        /// Typed as eScope rather than eTimeBucket, so it holds a scope value; null means the API
        /// does not say.
        /// </summary>
        public eScope? TimeBucket { get; set; }    // eg Pardot gives 200 per day, but doesn't say for Day or Hour

        /// <summary>
        /// Useful if we have not structured header info
        /// </summary>
        public string GetSummary() => Notes;
    }
}
