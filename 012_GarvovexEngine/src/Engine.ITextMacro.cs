/*
 * A text macro entry: a tag, a display string, two int sequence numbers for reference and set, and
 * system and reserved flags.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Garvovex.Engine;
using Garvovex.Engine.Internal;

namespace Garvovex.Engine
{
	[ValueClass]
	public interface ITextMacro
	{
		[JsonProperty("qTag")]
		string Tag { get; set; }

		[JsonProperty("qRefSeqNo")]
		int RefSeqNo { get; set; }

		[JsonProperty("qSetSeqNo")]
		int SetSeqNo { get; set; }

		[JsonProperty("qDisplayString")]
		string DisplayString { get; set; }

		[JsonProperty("qIsSystem")]
		bool IsSystem { get; set; }

		[JsonProperty("qIsReserved")]
		bool IsReserved { get; set; }
	}
}
