namespace SelneTro.Communication.Security.Certificates
{
    using System;

    /// <summary>
    /// A certificate that owns its X509Certificate2 and releases it on Dispose.
    /// </summary>
    public interface IOwnedDotNetCert : IDotNetCert, IDisposable
    {
    }
}
