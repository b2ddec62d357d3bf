/*
 * Classifies how a certificate's private key can be reached, reads the product's marker extension
 * into a CertType, and renders the short subject-and-thumbprint label that DotNetCert.ToString
 * uses in log messages.
 */
using System;
using SelneTro.Communication.Security.Exceptions;
using System.Security.Cryptography;
using System.Security.Principal;
using System.Security.AccessControl;
using System.Security.Cryptography.X509Certificates;


namespace SelneTro.Communication.Security.Certificates
{
    public static class DotNetCertExtensions
    {
        /// <summary>
        /// Reading PrivateKey decides the result: a non-null key gives Capi, a null key gives
        /// NoAccess, and a CryptographicException with exactly this message text gives Cng when
        /// HasPrivateKey is true. A NotSupportedException gives NotSupported, and any other
        /// exception gives Unknown.
        /// </summary>
        public static PrivateKeyType GetPrivateKeyType(this IDotNetCert dnc)
        {
            try
            {
                if (dnc.PrivateKey != null)
                    return PrivateKeyType.Capi;
            }
            catch (CryptographicException e)
            {
                if (e.Message == "Invalid provider type specified.\r\n")
                    if (dnc.HasPrivateKey)
                        return PrivateKeyType.Cng;
                return PrivateKeyType.Unknown;
            }
            catch (NotSupportedException)
            {
                return PrivateKeyType.NotSupported;
            }
            catch
            {
                return PrivateKeyType.Unknown;
            }
            return PrivateKeyType.NoAccess;
        }

        public static bool HasAccessToPrivateKey(this IDotNetCert cert)
        {
            // Only Capi counts, so a CNG key reports false even though the certificate holds one.
            return cert.GetPrivateKeyType() == PrivateKeyType.Capi;
        }
        
        public static CertType GetGarvovexExtensionValue(this IDotNetCert cert)
        {
            if (cert != null)
            {
                var extension = cert.Extensions[CertUtil.QV_CERT_EXTENSION_OID];
                if (extension != null)
                {
                    try
                    {
                        CertType ct;
                        // A conversion that returns false yields Illegal; a null certificate or a
                        // missing extension also ends as Illegal below.
                        return ConversionUtilities.ExtensionToCertType(extension, out ct) ? ct : CertType.Illegal;
                    }
                    catch (IllegalCertExtensionTypeException exc)
                    {
                        return exc.ExtValue.ToString() == CertUtil.QV_CERT_OLD_EXTENSION_VALUE ? CertType.Legacy : CertType.Illegal;
                    }
                }
            }
            return CertType.Illegal;
        }

        public static string ToCondensedString(this IDotNetCert cert)
        {
            return "'" + cert.Subject + "' (" + cert.Thumbprint + ")";
        }

    }
}
