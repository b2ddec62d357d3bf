/*
 * PostgreSQL SQLSTATE codes: invalid password, database does not exist, and insufficient
 * privilege.
 */
namespace Garvovex.Burn.Common.Sense.Constants
{
    public class PostgreErrorCodeConstants
    {
        public const string INVALID_PASSWORD = "28P01";
        public const string INVALID_CATALOG_NAME = "3D000";
        public const string INVALID_PERMISSIONS = "42501";
    }
}
