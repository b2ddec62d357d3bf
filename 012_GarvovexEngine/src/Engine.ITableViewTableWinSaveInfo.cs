/*
 * One saved table window: its rectangle position and caption text.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Garvovex.Engine;
using Garvovex.Engine.Internal;

namespace Garvovex.Engine
{
	[ValueClass]
	public interface ITableViewTableWinSaveInfo
	{
		[JsonProperty("qPos")]
		Rect Pos { get; set; }

		[JsonProperty("qCaption")]
		string Caption { get; set; }
	}
}
