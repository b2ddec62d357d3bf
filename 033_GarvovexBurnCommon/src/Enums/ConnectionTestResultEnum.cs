namespace Garvovex.Burn.Common.Enums
{
    /// <summary>
    /// Outcome of a database reachability test; only the first value means success.
    /// </summary>
    public enum ConnectionTestResultEnum
    {
        SUCCESSFUL_CONNECTION,
        DATABASE_NOT_AVAILABLE,
        INVALID_CREDENTIALS,
        INVALID_PORT,
        DATABASE_DOES_NOT_EXIST
    }
}
