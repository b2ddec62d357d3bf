namespace SelneTro.Logging.Configuration.Filters
{
    /// <summary>
    /// Parses one custom appender's XML configuration into a LogConfiguration.
    /// </summary>
    public interface IAppenderConfigurationParser : IFilter
    {
    }
}
