/*
 * Pairs a database connection test outcome with its error message text.
 */
using Garvovex.Burn.Common.Enums;

namespace Garvovex.Burn.Common.Entities
{
    public class DbConnectionTestResult
    {
        public string ConnectionTestErrorMessage { get; set; }
        public ConnectionTestResultEnum ConnectionTestResult { get; set; }
    }
}
