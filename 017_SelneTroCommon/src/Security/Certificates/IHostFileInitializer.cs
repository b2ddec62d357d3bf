/*
 * Sets a host name; by default an existing value is left as it is.
 */
namespace SelneTro.Common.Security.Certificates
{
    public interface IHostFileInitializer
    {
        void SetHostName(string hostname, bool overwriteExisting = false);
    }
}
