/*
 * Finds certificates of a given CertType. It checks a certificate against an expected CertType,
 * either on its own or together with a separate signing certificate, and returns a bool.
 */
namespace SelneTro.Communication.Security.Certificates
{
    using System.Collections.Generic;
    using System.Security.Cryptography.X509Certificates;

    /// <summary>
    /// FindAllGarvovexCerts finds certificates of the given type.
    /// </summary>
    public interface ICertValidator
    {
        IList<DotNetCert> FindAllGarvovexCerts(CertType type);

        bool IsValidQvCert(IDotNetCert cert, CertType expectedType);

        bool IsValidQvCert(IDotNetCert signingCert, IDotNetCert cert, CertType expectedType);

    }
}
