namespace SelneTro.Logging.Configuration
{
    /// <summary>
    /// The parts of a log database connection string.
    /// </summary>
    public interface ILogDbConnectionStringProperties
    {
        string ConnStrName { get; set; }
        string UserId { get; set; }
        string Password { get; set; }
        string Host { get; set; }
        string Port { get; set; }
        string Database { get; set; }
    }
}
