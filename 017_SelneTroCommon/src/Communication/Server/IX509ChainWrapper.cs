/*
 * Disposable wrapper over an X.509 chain: build it for a certificate, read its policy and status
 * entries, and check whether it contains a certificate.
 */
using System;
using System.Security.Cryptography.X509Certificates;

namespace SelneTro.Common.Communication.Server
{
    public interface IX509ChainWrapper : IDisposable
    {
        X509ChainPolicy ChainPolicy { get; }
        X509ChainStatus[] ChainStatus { get; }

        void Build(X509Certificate2 certificate);
        bool Contains(X509Certificate2 certificate);
    }
}
