namespace Garvovex.Burn.Common.Interfaces
{
    /// <summary>
    /// Checks the PostgreSQL superuser password of an existing repository database.
    /// </summary>
    public interface IDatabasePasswordValidator
    {
        bool EmptySuperUserPasswordIsAccepted(string postgresDBdir);
        bool ValidateSuperUserPassword(string port, string superUser, string superPass, string postgresDir);
    }
}
