/*
 * Records an API call by start time and tracking info, and reads call logs through ILogReader.
 */
using APIConnectorInterfaces.Interfaces.Connector_Interfaces;
using System;

namespace APIConnectorInterfaces.Interfaces.Connector_Services
{
    public interface IAPIUsageTracker : ILogReader
    {
        void TrackAPICall(DateTime start, TrackingInfo trackingInfo);
    }
}
