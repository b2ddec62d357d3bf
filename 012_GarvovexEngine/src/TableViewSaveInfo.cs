using Garvovex.Engine;
using System.Collections.Generic;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Garvovex.Engine.Internal;

namespace Garvovex.Engine.Internal
{
	/// <summary>
	/// Engine value type; the members are those of <see cref="ITableViewSaveInfo"/>.
	/// </summary>
	[ValueClass]
	public class TableViewSaveInfo : ITableViewSaveInfo
	{
		[JsonProperty("qTables")]
		public IEnumerable<TableViewTableWinSaveInfo> Tables { get; set; }

		[JsonProperty("qBroomPoints")]
		public IEnumerable<TableViewBroomPointSaveInfo> BroomPoints { get; set; }

		[JsonProperty("qConnectionPoints")]
		public IEnumerable<TableViewConnectionPointSaveInfo> ConnectionPoints { get; set; }

		[JsonProperty("qZoomFactor")]
		public double ZoomFactor { get; set; }
	}
}
