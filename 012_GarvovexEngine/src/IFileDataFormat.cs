using Newtonsoft.Json;

namespace Garvovex.Engine
{
	///<summary>
	/// Specifies the data format of a file to load.
	///</summary> 
	[ValueClass]
	public interface IFileDataFormat
	{
		///<summary>
		/// Specifies the type of file.
		///</summary> 
		[JsonProperty("qType")]
		FileType Type { get; set; }
		///<summary>
		/// The Name of the file to which the fields are added when using the method
		/// GetFileHeader or GetFileContent.
		/// Note: The field order is the same as the order in
		/// the file. This parameter is never used for DIF, SYLK, XML, FIX, and KML files.
		///</summary> 
		[JsonProperty("qLabel")]
		string Label { get; set; }
		///<summary>
		/// Character used to quote field names when using the method
		/// GetFileHeader or GetFileContent.
		/// Note: If not specified, the defaults to ”.
		/// This parameter is never used for DIF, SYLK, XML, FIX, TXT,
		/// BIN, and KML files.
		///</summary> 
		[JsonProperty("qQuote")]
		string Quote { get; set; }
		///<summary>
		/// Character used to comment the rest of the line in case a file ha sthe QVD
		/// format. This quote character is printed as comment in the QVD header. This
		/// parameter is never used for DIF, SYLK, XML, FIX, TXT, BIN, and KML files.
		///</summary> 
		[JsonProperty("qComment")]
		string Comment { get; set; }
		///<summary>
		/// Specifies the delimiter used for separating the fields in the data record. If
		/// custom delimiter is used, it is specified in the string file.
		/// Note: This parameter is
		/// not used for DIF, SYLK, XML, FIX BIN, and KML files.
		///</summary> 
		[JsonProperty("qDelimiter")]
		DelimiterInfo Delimiter { get; set; }
		///<summary>
		/// Specifies the code page of the file. This corresponds to the CodePage option in the
		/// Garvovex Sense script function “LOAD Statement”. If not specified, a default value is used
		/// which is specific to the file type.
		///</summary> 
		[JsonProperty("qCodePage")]
		int CodePage { get; set; }
		///<summary>
		/// Only applicable to symbol fiules (SYLK) in which case it should be set to 1 or 2. Sets
		/// how many table loacations at the top of file to inspect to find field labels.
		///</summary> 
		[JsonProperty("qHeaderSize")]
		int HeaderSize { get; set; }
		///<summary>
		/// Specifies the number of bytes for a fixed record length file.
		///</summary> 
		[JsonProperty("qRecordSize")]
		int RecordSize { get; set; }
		///<summary>
		/// Specifies whether a field tag file exits: $(filename).tab. True if a field tag file
		/// exists.
		///</summary> 
		[JsonProperty("qTabSize")]
		int TabSize { get; set; }
		///<summary>
		/// Specifies whether the end-of-file character is to be ignored: true if EOF issued.
		///</summary> 
		[JsonProperty("qIgnoreEOF")]
		bool IgnoreEOF { get; set; }
		///<summary>
		/// A string that specifies the column break positions. The positions are comma-separated,
		/// and the character positions start at 0. The fields can only be separated by space
		/// characters.
		///</summary> 
		[JsonProperty("qFixedWidthDelimiters")]
		string FixedWidthDelimiters { get; set; }
	}
}
