/*
 * Declares the three-value LicenceState and the licence manager contract, which also raises
 * LicenceChanged. It reports overall and per-connector licence status, gives expiry dates as
 * strings, exposes the CurrentLef snapshot, and returns LefResult from Refresh, Delete and Apply.
 * StartupCheck reports through a logging callback.
 */
using System;

namespace APIConnectorInterfaces.Licensing
{
    public enum LicenceState
    {
        Ok,
        ExpiringSoon,
        Unlicensed
    }

    public interface ILicenceManager : ILicenceChanged
    {
        string ExpiryDate { get; }
        string ExpiryMessage { get; }
        LicenceState State { get; }
        bool IsLicensed { get; }
        bool IsLicensedAsServer { get; }
        bool IsTestServer { get; }
        bool IsOem { get; }
        bool AllowMultipleInstances { get; }
        int NumberOfLogins { get; }
        bool IsConnectorLicensed(string connectorId);
        string GetConnectorExpiry(string connectorId);
        string BetaExpiryDate { get; }

        CurrentLefDetails CurrentLef { get; }

        LefResult Refresh();
        LefResult Delete();
        LefResult Apply(string name, string org, string serial, string control, string lef);
        void StartupCheck(Action<string> startupLogger);
    }
}
