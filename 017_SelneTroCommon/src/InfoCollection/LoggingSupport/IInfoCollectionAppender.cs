namespace SelneTro.Common.InfoCollection.LoggingSupport
{
    /// <summary>
    /// Exposes configuration for Log4Net appender that logs collected info.
    /// </summary>
    public interface IInfoCollectionAppender
    {
        /// <summary>
        /// Contains part of XML config file (appender node only).
        /// </summary>
        string InfoCollectionAppenderXml { get; }

        /// <summary>
        /// Custom repository name that will be created for InfoCollector.
        /// </summary>
        string LogManagerRepositoryInfoCollectorName { get; }
    }
}
