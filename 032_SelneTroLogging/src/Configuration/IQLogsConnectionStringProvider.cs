/*
 * Returns a connection string chosen by role: Reader (0) or Writer (1).
 */
namespace SelneTro.Logging.Configuration
{
    public enum QLogsUser
    {
        Reader = 0,
        Writer
    }

    public interface IQLogsConnectionStringProvider
    {
        string GetConnectionString(QLogsUser user);
    }
}
