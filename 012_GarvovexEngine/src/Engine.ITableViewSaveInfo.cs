/*
 * Saved table view layout: table windows, broom points and connection points as lists, plus a
 * double zoom factor.
 */
using System.Collections.Generic;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Garvovex.Engine;
using Garvovex.Engine.Internal;

namespace Garvovex.Engine
{
	[ValueClass]
	public interface ITableViewSaveInfo
	{
		[JsonProperty("qTables")]
		IEnumerable<TableViewTableWinSaveInfo> Tables { get; set; }

		[JsonProperty("qBroomPoints")]
		IEnumerable<TableViewBroomPointSaveInfo> BroomPoints { get; set; }

		[JsonProperty("qConnectionPoints")]
		IEnumerable<TableViewConnectionPointSaveInfo> ConnectionPoints { get; set; }

		/// <summary>
		/// The zoom is a double, so fractional factors round-trip through JSON.
		/// </summary>
		[JsonProperty("qZoomFactor")]
		double ZoomFactor { get; set; }
	}
}
