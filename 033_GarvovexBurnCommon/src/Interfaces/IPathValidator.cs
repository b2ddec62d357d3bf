/*
 * Offers one check per path rule. Each takes a path string and returns a string, so callers can
 * choose which rules to apply and in what order. The rules cover drive type, length limits,
 * relative, UNC and forward-slash forms, system and program folders, backslashes and special
 * characters.
 */
namespace Garvovex.Burn.Common.Interfaces
{
    public interface IPathValidator
    {
        string ValidateAgainstInvalidPaths(string path);
        string ValidateAgainstInvalidDriveType(string path);
        string ValidateAgainstMaximumPathLength(string path);
        string ValidateAgainstMinimumPathLength(string path);
        string ValidateAgainstRelativePaths(string path);
        string ValidateAgainstForwardSlash(string path);
        string ValidateAgainstUncPaths(string path);
        string ValidateAgainstWindowsAndSubFolders(string path);
        string ValidateAgainstConsecutiveBackslashes(string path);
        string ValidateAgainstCharactersPostgreCannotHaveInPath(string path);
        string ValidateAgainstSpaceAfterDriveInPath(string path);
        string ValidateAgainstProgramFiles(string path);
        string ValidateAgainstSpecialCharactersInPath(string path);
    }
}
