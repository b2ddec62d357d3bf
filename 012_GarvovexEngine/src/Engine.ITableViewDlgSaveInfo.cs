/*
 * Saved dialog state: a rectangle position, the nested control save info and an int mode.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Garvovex.Engine;
using Garvovex.Engine.Internal;

namespace Garvovex.Engine
{
	[ValueClass]
	public interface ITableViewDlgSaveInfo
	{
		[JsonProperty("qPos")]
		Rect Pos { get; set; }

		[JsonProperty("qCtlInfo")]
		TableViewCtlSaveInfo CtlInfo { get; set; }

		[JsonProperty("qMode")]
		int Mode { get; set; }
	}
}
