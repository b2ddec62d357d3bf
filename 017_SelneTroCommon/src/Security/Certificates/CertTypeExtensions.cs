/*
 * Maps each certificate type to the X509 store location and store name it belongs in, and to an
 * extension value built from its name. Client goes to CurrentUser/My, Service to LocalMachine/My
 * and Root to LocalMachine/Root. Any other CertType value throws ArgumentOutOfRangeException in
 * both lookups.
 */
using System;
using System.Security.Cryptography.X509Certificates;
using Org.BouncyCastle.Asn1;

namespace SelneTro.Common.Security.Certificates
{
    public static class CertTypeExtensions
    {
        /// <summary>
        /// Service and Root share LocalMachine, so only the store name separates them.
        /// </summary>
        internal const StoreLocation CLIENT_STORE_LOCATION = StoreLocation.CurrentUser;
        internal const StoreLocation SERVICE_STORE_LOCATION = StoreLocation.LocalMachine;
        internal const StoreLocation ROOT_STORE_LOCATION = StoreLocation.LocalMachine;

        public static StoreLocation GetStoreLocation(this CertType certType)
        {
            switch (certType)
            {
                case CertType.Client:
                    return CLIENT_STORE_LOCATION;
                case CertType.Service:
                    return SERVICE_STORE_LOCATION;
                case CertType.Root:
                    return ROOT_STORE_LOCATION;
                default:
                    throw new ArgumentOutOfRangeException("CertType \"" + certType + "\" isn't allowed!");
            }
        }

        public static StoreName GetStoreName(this CertType certType)
        {
            switch (certType)
            {
                case CertType.Client:
                    return StoreName.My;
                case CertType.Service:
                    return StoreName.My;
                case CertType.Root:
                    return StoreName.Root;
                default:
                    throw new ArgumentOutOfRangeException("CertType \"" + certType + "\" isn't allowed!");
            }
        }

        public static DerOctetString ToExtensionValue(this CertType type)
        {
            // Passes the enum member name, for example "Service" for CertType.Service, to the
            // conversion helper.
            return ConversionUtilities.FromStringToExtensionValue(type.ToString());
        }
    }
}
