/*
 * Holds two TableViewSaveInfo layouts side by side, one for the internal view and one for the
 * source view.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Garvovex.Engine;
using Garvovex.Engine.Internal;

namespace Garvovex.Engine
{
	[ValueClass]
	public interface ITableViewCtlSaveInfo
	{
		[JsonProperty("qInternalView")]
		TableViewSaveInfo InternalView { get; set; }

		[JsonProperty("qSourceView")]
		TableViewSaveInfo SourceView { get; set; }
	}
}
