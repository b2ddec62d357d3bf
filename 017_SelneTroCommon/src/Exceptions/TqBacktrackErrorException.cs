/*
 * Defines a data-contract record that describes a parse failure, and an exception that carries one
 * as ParseError. The record's members serialize under lower-camel names such as "lineNumber",
 * "rowNumber" and "expected". The exception is built from a message, and ParseError is filled in
 * afterwards.
 */
using System;
using System.Runtime.Serialization;

namespace SelneTro.Common.Exceptions
{
	[DataContract]
	public class BacktrackError
	{
		[DataMember(Name = "error")]
		public string Error { get; set; }

		[DataMember(Name = "lineNumber")]
		public int LineNumber { get; set; }

		[DataMember(Name = "rowNumber")]
		public int RowNumber { get; set; }

		[DataMember(Name = "found")]
		public string Found { get; set; }

		[DataMember(Name = "expected")]
		public string[] Expected { get; set; }
	}
	[Serializable]
	public class BacktrackErrorException : Exception
	{
		/// <summary>
		/// None of the constructors set this, so callers must assign it after creating the
		/// exception.
		/// </summary>
		public BacktrackError ParseError { get; set; }

		public BacktrackErrorException()
		{
		}

		public BacktrackErrorException(string message)
			: base(message)
		{
		}

		public BacktrackErrorException(string message, Exception innerException)
			: base(message, innerException)
		{
		}

		protected BacktrackErrorException(SerializationInfo serializationInfo, StreamingContext streamingContext)
			: base(serializationInfo, streamingContext)
		{
		}

		public override void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			if (info == null)
			{
				throw new ArgumentNullException("info");
			}
			if (info == null)
			{
				throw new ArgumentNullException("context");
			}
			// Written under the key "ParseError" before the base Exception data is added.
			info.AddValue("ParseError", ParseError);
			base.GetObjectData(info, context);
		}
	}
}
