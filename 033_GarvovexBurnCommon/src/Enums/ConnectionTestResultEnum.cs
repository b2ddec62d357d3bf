/*
 * Connection test outcomes in which several names share one value. The five upper-case members are
 * 0 to 4, and the later names alias them; for example, OK equals SUCCESSFUL_CONNECTION.
 */
namespace Garvovex.Burn.Common.Enums
{
    public enum ConnectionTestResultEnum
    {
        SUCCESSFUL_CONNECTION,
        DATABASE_NOT_AVAILABLE,
        INVALID_CREDENTIALS,
        INVALID_PORT,
        DATABASE_DOES_NOT_EXIST,
        OK = SUCCESSFUL_CONNECTION,
        FailedHostUnreachable = DATABASE_NOT_AVAILABLE,
        InvalidCredentials = INVALID_CREDENTIALS,
        CredentialsError = INVALID_CREDENTIALS,
        PortError = INVALID_PORT,
        FailedInvalidDbPort = INVALID_PORT,
        DatabaseDoesNotExist = DATABASE_DOES_NOT_EXIST,
        DatabaseMissingError = DATABASE_DOES_NOT_EXIST,
        /// <summary>
        /// Values from 5 upward are set explicitly; FailedDBConnectionError is 6, the same as
        /// Error.
        /// </summary>
        Undefined = 5,
        Error = 6,
        FailedDBConnectionError = Error,
        FailedFirewall = 7,
        HostAndCredentialsError = 8,
        InvalidConnectionString = 9
    }
}
