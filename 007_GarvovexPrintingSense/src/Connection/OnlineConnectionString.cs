/*
 * Adds the app name key to an offline connection string.
 */
namespace Garvovex.Printing.Sense.Connection
{
    class OnlineConnectionString : OfflineConnectionString
    {
        public OnlineConnectionString(string connectionString) : base(connectionString)
        {
        }

        public string App => Get<string>("app");
    }
}
