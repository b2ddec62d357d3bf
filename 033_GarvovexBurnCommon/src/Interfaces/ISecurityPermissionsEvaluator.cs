/*
 * Checks read and write access to a folder and reports the result as a string.
 */
namespace Garvovex.Burn.Common.Interfaces
{
    public interface ISecurityPermissionsEvaluator
    {
        string UserHasReadAndWriteAccessToFolder(string folderPath);
    }
}
