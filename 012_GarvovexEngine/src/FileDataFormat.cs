using System.Collections.Generic;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Garvovex.Engine
{
	/// <summary>
	/// Engine value type; the members are those of <see cref="IFileDataFormat"/>.
	/// </summary>
	[ValueClass]
	public class FileDataFormat : IFileDataFormat
	{
		/// <summary>
		/// The connection's serializers carry a StringEnumConverter, so Type goes and comes as its
		/// member name, not its number.
		/// </summary>
		[JsonProperty("qType")]
		public FileType Type { get; set; }

		[JsonProperty("qLabel")]
		public string Label { get; set; }

		[JsonProperty("qQuote")]
		public string Quote { get; set; }

		[JsonProperty("qComment")]
		public string Comment { get; set; }

		[JsonProperty("qDelimiter")]
		public DelimiterInfo Delimiter { get; set; }

		/// <summary>
		/// These integers are 0 when the reply leaves them out.
		/// </summary>
		[JsonProperty("qCodePage")]
		public int CodePage { get; set; }

		[JsonProperty("qHeaderSize")]
		public int HeaderSize { get; set; }

		[JsonProperty("qRecordSize")]
		public int RecordSize { get; set; }

		[JsonProperty("qTabSize")]
		public int TabSize { get; set; }

		[JsonProperty("qIgnoreEOF")]
		public bool IgnoreEOF { get; set; }

		[JsonProperty("qFixedWidthDelimiters")]
		public string FixedWidthDelimiters { get; set; }
	}
}
