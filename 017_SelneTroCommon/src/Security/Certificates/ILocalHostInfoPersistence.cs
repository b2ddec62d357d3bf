/*
 * Follows the Try pattern: the result is in the out value, and the bool reports success.
 */
namespace SelneTro.Common.Security.Certificates
{
    public interface ILocalHostInfoPersistence
    {
        bool TryGetLocalHostInfo(out LocalHostInfo localHostInfo);
    }
}
