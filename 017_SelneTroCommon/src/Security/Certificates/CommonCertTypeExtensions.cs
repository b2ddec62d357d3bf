/*
 * Only Service certificates carry a secrets key; every other CertType returns false.
 */
using SelneTro.Communication.Security.Certificates;

namespace SelneTro.Common.Security.Certificates
{
    public static class CommonCertTypeExtensions
    {
        public static bool ShouldCarrySecretsKey(this CertType certType)
        {
            return certType == CertType.Service;
        }
    }
}
