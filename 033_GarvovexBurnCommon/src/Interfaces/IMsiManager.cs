/*
 * Looks up an install directory from an upgrade GUID string.
 */
namespace Garvovex.Burn.Common.Interfaces
{
    public interface IMsiManager
    {
        string GetInstalldir(string upgradeGuid);
    }
}
