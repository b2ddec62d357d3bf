/*
 * Maps each CertType to the Windows certificate store it lives in and supplies related helpers:
 * the extension value that marks a certificate's type and the key storage flags that match a store
 * location. Client certificates are in the current user's personal store, Service and
 * ServiceCluster certificates in the machine's personal store, and Root certificates in the
 * machine's trusted root store.
 */
using System;
using System.Linq;
using System.Security.Cryptography.X509Certificates;
using Org.BouncyCastle.Asn1;

namespace SelneTro.Communication.Security.Certificates
{
    public static class CertTypeExtensions
    {
        public const StoreLocation CLIENT_STORE_LOCATION = StoreLocation.CurrentUser;
        public const StoreLocation SERVICE_STORE_LOCATION = StoreLocation.LocalMachine;

        public const StoreLocation ROOT_STORE_LOCATION = StoreLocation.LocalMachine;
        public const StoreLocation SERVICECLUSTER_STORE_LOCATION = StoreLocation.LocalMachine;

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
                case CertType.ServiceCluster:
                    return SERVICECLUSTER_STORE_LOCATION;
                default:
                    // Any other CertType value throws; GetStoreName below does the same.
                    throw new ArgumentOutOfRangeException("CertType \"" + certType.ToString() + "\" isn't allowed!");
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
                case CertType.ServiceCluster:
                    return StoreName.My;
                default:
                    throw new ArgumentOutOfRangeException("CertType \"" + certType.ToString() + "\" isn't allowed!");
            }
        }

        /// <summary>
        /// Encodes the enum name as UTF-8 bytes in a DER octet string; for example CertType.Root
        /// becomes the bytes of "Root", which ConversionUtilities.ExtensionToCertType parses back.
        /// </summary>
        public static DerOctetString ToExtensionValue(this CertType type)
        {
            return ConversionUtilities.FromStringToExtensionValue(type.ToString());
        }

        public static X509KeyStorageFlags GetCorrectFlags(this StoreLocation storeLocation)
        {
            // MachineKeySet for LocalMachine and UserKeySet for any other location, always
            // combined with Exportable and PersistKeySet so imported keys stay in the store and
            // can be exported again.
            return (X509KeyStorageFlags)((storeLocation == StoreLocation.LocalMachine ? X509KeyStorageFlags.MachineKeySet : X509KeyStorageFlags.UserKeySet) | X509KeyStorageFlags.Exportable | X509KeyStorageFlags.PersistKeySet);

        }

        public static bool IsValidCertType(this CertType certType)
        {
            // Returns false for ServiceCluster, although GetStoreLocation and GetStoreName accept
            // it.
            return new[] { CertType.Client, CertType.Service, CertType.Root }.Contains(certType);
        }
    }
}
