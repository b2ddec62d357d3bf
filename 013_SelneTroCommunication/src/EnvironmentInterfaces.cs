/*
 * Environment abstractions: reading stored local host info with a try pattern, and reporting
 * available physical memory at start and now, plus OS version text.
 */
using SelneTro.ExtendedFramework.Extensions;

namespace SelneTro.Communication
{
    #region Interfaces
    public interface ILocalHostInfoPersistence
    {
        bool TryGetLocalHostInfo(out LocalHostInfo localHostInfo);
    }
    public interface IEnvironmentWrapper
    {
        ulong StartingAvailablePhysicalMemory { get; }
        ulong CurrentAvailablePhysicalMemory { get; }
        string OsVersionString { get; }
    }
    #endregion
}
