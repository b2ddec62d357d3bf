/*
 * Validates a client certificate; returns the result and gives error text and any exception
 * through out parameters.
 */
using System;
using System.Security.Cryptography.X509Certificates;

namespace SelneTro.Common.Communication.Server
{
    public interface ISelneTroClientCertificateValidator
    {
        bool ValidateCertificate(X509Certificate2 clientCert, out string errorText, out Exception exception);
    }
}
