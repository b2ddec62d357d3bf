/*
 * Internal lookup of a connection string by key, with a caller-supplied default value.
 */
namespace SelneTro.Logging.Configuration
{
    internal interface IConnectionProvider
    {
        string GetConnectionString(string key, string defaultValue);
    }
}
