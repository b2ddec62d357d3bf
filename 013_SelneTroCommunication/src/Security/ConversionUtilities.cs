/*
 * Converts between strings or bytes and the DER octet strings used as certificate extension
 * values, with the shared UTF-8 encoding from CertSetup. Writing wraps bytes in a DerOctetString.
 * Reading parses the extension's bytes as ASN.1, requires the result to be an octet string, and
 * returns or decodes its contents. The CertType readers round-trip the enum name written by
 * CertTypeExtensions.ToExtensionValue.
 */
using System;
using Org.BouncyCastle.X509.Extension;
using Org.BouncyCastle.Asn1;
using Org.BouncyCastle.Asn1.X509;
using SelneTro.Communication.Security.Exceptions;
using System.Security.Cryptography.X509Certificates;
using SelneTro.Communication.Security.Certificates;
using X509Extension = System.Security.Cryptography.X509Certificates.X509Extension;

namespace SelneTro.Communication.Security
{
    public class ConversionUtilities
    {

        public static byte[] ExtensionToBytes(X509Extension keyExtension)
        {
            // RawData is wrapped so that the same parser as the BouncyCastle overload can decode
            // it.
            return ExtensionToBytes(new DerOctetString(keyExtension.RawData));
        }

        /// <exception cref="IllegalCertExtensionTypeException"></exception>
        public static bool ExtensionToCertType(Org.BouncyCastle.Asn1.X509.X509Extension extensionValue, out CertType certType)
        {
            // Enum.TryParse returns false and leaves certType at its default for an unrecognised
            // name; it is case-sensitive and also accepts numeric text.
            return Enum.TryParse(CertSetup.Encoding.GetString(ExtensionToBytes(extensionValue.Value)), out certType);
        }
        /// <exception cref="IllegalCertExtensionTypeException">Thrown when extension was not of DerOctetString Type</exception>
        private static byte[] ExtensionToBytes(Asn1OctetString extensionAsOctetString)
        {
            Asn1Object obj = X509ExtensionUtilities.FromExtensionValue(extensionAsOctetString);

            // Any other ASN.1 type, such as a sequence, throws IllegalCertExtensionTypeException
            // carrying the parsed object.
            if (!(obj is DerOctetString))
                throw new IllegalCertExtensionTypeException(obj);

            return ((DerOctetString)obj).GetOctets();
        }

        /// <exception cref="IllegalCertExtensionTypeException"></exception>
        public static String ExtensionToString(X509Extension keyExtension)
        {
            return CertSetup.Encoding.GetString(ExtensionToBytes(keyExtension));
        }

        public static DerOctetString FromByteToExtensionValue(byte[] encryptedKey)
        {
            return new DerOctetString(encryptedKey);
        }

        public static DerOctetString FromStringToExtensionValue(String encryptedKeyAsStr)
        {
            return FromByteToExtensionValue(CertSetup.Encoding.GetBytes(encryptedKeyAsStr));
        }

        /// <exception cref="IllegalCertExtensionTypeException"></exception>
        public static bool ExtensionToCertType(X509Extension extensionValue, out CertType certType)
        {
            return Enum.TryParse(ExtensionToString(extensionValue), out certType);
        }

    }
}
