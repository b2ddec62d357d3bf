/*
 * Overwrites table property values with per-source defaults, looked up by source ID; the lookup
 * holds one source.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using APIConnectorInterfaces;
using Garvovex.Connectors.SDK.Common.DataContracts;

namespace Garvovex.Connectors.WebPackage.QWC
{
	class QwcTableParameterDefaults
	{
		/// <summary>
		/// The placeholders "{today}" and "{onemonthago}" are turned into dates when
		/// PopulateDefaults runs, not when this dictionary is built.
		/// </summary>
		static Dictionary<string, string> YouTubeAnalytics = new Dictionary<string, string>() { { "ids", "channel==MINE" }, { "startDate", "{onemonthago}" }, { "endDate", "{today}" }, { "dimensions", "day" }, { "metrics", "views" } };

		static Dictionary<string, Dictionary<string, string>> LOOKUP = new Dictionary<string, Dictionary<string, string>>()
		{
			{ "YouTubeAnalyticsConnector", YouTubeAnalytics } ,

		};

		/// <summary>
		/// Sources absent from LOOKUP are left untouched; otherwise every property whose Name
		/// matches a key is overwritten, whatever it held. AddMonths(-1) clamps to the end of
		/// shorter months, so a run on March 31 gives the last day of February.
		/// </summary>
		internal static void PopulateDefaults(string sourceId, string tableName, IEnumerable<Property> properties)
		{
			if (!LOOKUP.ContainsKey(sourceId))
			{
				return;
			}

			var vals = LOOKUP[sourceId];
			foreach (var p in properties.Where(a => vals.ContainsKey(a.Name)))
			{
				var s = vals[p.Name];
				if (s == "{today}")
				{
					p.Value = DateTime.Today.EXT_ToStringInvariant(CONSTS.FormatStrings.DATE_FORMAT_STRING);
				}
				else if (s == "{onemonthago}")
				{
					p.Value = DateTime.Today.AddMonths(-1).EXT_ToStringInvariant(CONSTS.FormatStrings.DATE_FORMAT_STRING);
				}
				else
				{
					p.Value = s;
				}
			}
		}
	}
}
