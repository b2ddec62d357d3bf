/*
 * Declares an event for installed certificates, together with Start, Stop, Signal and Reset calls.
 */
namespace SelneTro.Common.Security.Certificates
{
    using System;

    public interface ICertificatesInstalled
    {
        event EventHandler CertificatesInstalledEventHandler;

        void Start();

        void Stop();

        void Signal();

        void Reset();
    }
}
