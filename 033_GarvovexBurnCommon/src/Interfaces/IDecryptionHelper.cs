/*
 * Returns a decrypted connection string for the given path.
 */
namespace Garvovex.Burn.Common.Interfaces
{
    public interface IDecryptionHelper
    {
        string DecryptConnectionString(string path);
    }
}
