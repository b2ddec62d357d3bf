/*
 * Reads an installer id, optionally creating one when none exists.
 */
namespace Garvovex.Burn.Common.Interfaces
{
    public interface IQrsConfigurationManager
    {
        string ReadOrCreateInstallerId(bool createNewIfNotExists);
    }
}
