/*
 * Maps each Facility to its ILogData column source.
 */
using System.Collections.Generic;

namespace SelneTro.Logging
{
    public interface ILogDataFacilityMapping
    {
        IDictionary<Facility, ILogData> Map { get; }
    }
}
