/*
 * Checks a database data directory for Md5 or Trust encryption, with one method for each.
 */
namespace Garvovex.Burn.Common.Interfaces
{
    public interface IEncryptionDetector
    {
        bool EncryptionIsMd5(string postgresDBdir);
        bool EncryptionIsTrust(string postgresDBdir);
    }
}
