/*
 * Carries error messages in a ConcurrentBag, which stays null until assigned.
 */
namespace Garvovex.Burn.Common.Config
{
    using System.Collections.Concurrent;

    public class ElevatedPostInstallConfiguration
    {
        public ConcurrentBag<string> Errors { get; set; }
    }
}
