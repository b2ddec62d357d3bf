/*
 * Maps every Facility value to the record template used for its log output. All facilities first
 * share one plain LogData, then Application, Activity, Service and Security get their own
 * templates.
 */
using System.Collections.Generic;
using System.Linq;
using SelneTro.Logging;

namespace SelneTro.Common.Logging
{
	public class LogDataFacilityMapping : ILogDataFacilityMapping
	{
		public LogDataFacilityMapping()
		{
			Map = new Dictionary<Facility, ILogData>();
			var defaultLogData = new LogData();
			SetDefaultLogDataForFacilities(defaultLogData);
			Map[Facility.Application] = new ApplicationLogData();
			Map[Facility.Activity] = new AuditActivityLogData();
			Map[Facility.Service] = new ServiceLogData();
			Map[Facility.Security] = new AuditSecurityLogData();
		}

		private void SetDefaultLogDataForFacilities(LogData logData)
		{
			// Add is used, so this must run on the empty map before the specific entries are
			// assigned.
			foreach (Facility facility in System.Enum.GetValues(typeof(Facility)).Cast<Facility>())
			{
				Map.Add(facility, logData);
			}
		}

		public IDictionary<Facility, ILogData> Map { get; protected set; }

	}
}
