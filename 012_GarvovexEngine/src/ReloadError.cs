/*
 * Carries one reload error as a JSON object with "q"-prefixed keys. It holds the message text, the
 * script line text and number, a numeric code, and a localized title code, all in plain get/set
 * properties.
 */
using Newtonsoft.Json;

namespace Garvovex.Engine
{
	[ValueClass()]
	public class ReloadError : IReloadError
	{
		[JsonProperty("qError")]
		public string Error { get { return _error; } set { _error = value; } }
		[JsonProperty("qDescription")]
		public string Description { get { return _description; } set { _description = value; } }
		/// <summary>
		/// Holds the text of the line as a string, kept separate from LineNumber so each can be set
		/// on its own.
		/// </summary>
		[JsonProperty("qLine")]
		public string Line { get { return _line; } set { _line = value; } }
		[JsonProperty("qLineNumber")]
		public int LineNumber { get { return _lineNumber; } set { _lineNumber = value; } }
		[JsonProperty("qCode")]
		public int Code { get { return _code; } set { _code = value; } }
		[JsonProperty("qTitle")]
		public NxLocalizedErrorCode Title { get { return _title; } set { _title = value; } }
		private string _error;
		private string _description;
		private string _line;
		private int _lineNumber;
		private int _code;
		private NxLocalizedErrorCode _title;
	}
}
