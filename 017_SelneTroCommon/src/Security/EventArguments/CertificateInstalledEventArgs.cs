/*
 * Event arguments with no data of their own, so the event itself is the whole signal.
 */
using System;

namespace SelneTro.Common.Security.EventArguments
{
    public class CertificateInstalledEventArgs : EventArgs
    {
        public CertificateInstalledEventArgs()
        {
        }
    }
}
