/*
 * Exposes the API version string and nullable sunset and deprecation dates.
 */
using System;

namespace APIConnectorInterfaces.Interfaces.Connector_Interfaces
{
    public interface IProvideAPIInfo
    {
        string APIVersion { get; }

        DateTime? SunsetDate { get; }

        DateTime? DeprecationDate { get; }
    }
}
