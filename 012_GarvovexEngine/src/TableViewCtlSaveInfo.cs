using Garvovex.Engine;
using System.Collections.Generic;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Garvovex.Engine.Internal;

namespace Garvovex.Engine.Internal
{
	/// <summary>
	/// Engine value type; the members are those of <see cref="ITableViewCtlSaveInfo"/>.
	/// </summary>
	[ValueClass]
	public class TableViewCtlSaveInfo : ITableViewCtlSaveInfo
	{
		[JsonProperty("qInternalView")]
		public TableViewSaveInfo InternalView { get; set; }

		[JsonProperty("qSourceView")]
		public TableViewSaveInfo SourceView { get; set; }
	}
}
