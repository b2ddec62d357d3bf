using System.Security.Cryptography;

namespace SelneTro.Common.Security.Certificates
{
    /// <summary>
    /// General extension methods around ".Net" certificates (see <see cref="DotNetCert"/>)
    /// </summary>
    public static class DotNetCertExtensions
    {
        /// <summary>
        /// Returns whether or not we have access to the .Net cert's private key (see <see cref="DotNetCert.PrivateKey"/>).
        /// </summary>
        /// <param name="cert"></param>
        /// <returns></returns>
        public static bool HasAccessToPrivateKey(this DotNetCert cert)
        {
            try
            {
                // Reading PrivateKey can throw when key access is denied; that throw is treated as
                // "no access".
                return null != cert.PrivateKey;
            }
            catch (CryptographicException)
            {
                return false;
            }
        }

        /// <summary>
        /// Formats the certificate into something that's readable in the logs. It only contains the "Subject" and "Thumbprint".
        /// </summary>
        /// <param name="cert"></param>
        /// <returns></returns>
        public static string ToCondensedString(this DotNetCert cert)
        {
            // Example output: 'CN=host' (AB12...).
            return "'" + cert.Subject + "' (" + cert.Thumbprint + ")";
        }
    }
}
