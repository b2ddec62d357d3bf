/*
 * Holds a client certificate and a service certificate, each owned, and is IDisposable, so whoever
 * holds the pair is expected to dispose of it.
 */
namespace SelneTro.Common.Security
{
    using System;
    using SelneTro.Communication.Security.Certificates;

    public interface IOwnedDotNetCertPair : IDisposable
    {
        IOwnedDotNetCert ClientCert { get; }

        IOwnedDotNetCert ServiceCert { get; }
    }
}
