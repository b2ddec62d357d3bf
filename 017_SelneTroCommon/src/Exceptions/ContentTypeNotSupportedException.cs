/*
 * Exception for an unsupported content type that records which header it came from and the
 * offending type string, and builds its own message from both. GetObjectData writes both values by
 * name and the protected constructor reads them back, so the two name keys must stay in step.
 */
using System;
using System.Runtime.Serialization;

namespace SelneTro.Common.Exceptions
{
	[Serializable]
	public class ContentTypeNotSupportedException : Exception
	{
		public ContentTypeNotSupportedException()
		{
		}

		public ContentTypeNotSupportedException(string message) : base(message)
		{
		}

		public ContentTypeNotSupportedException(string message, Exception innerException) : base(message, innerException)
		{
		}

		protected ContentTypeNotSupportedException(SerializationInfo info, StreamingContext streamingContext) : base(info, streamingContext)
		{
			// Reads the values back under the same nameof keys that GetObjectData uses, so
			// renaming either property changes both keys together.
			ContentTypeHeader = (ContentTypeHeader)info.GetValue(nameof(ContentTypeHeader), typeof(ContentTypeHeader));
			ContentType = info.GetString(nameof(ContentType));
		}

		public override void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			if (info == null) 
			{
				throw new ArgumentNullException(nameof(info));
			}

			// Both properties are written before the base data so they travel with the exception,
			// and the protected constructor reads them back on deserialization.
			info.AddValue(nameof(ContentTypeHeader), ContentTypeHeader);
			info.AddValue(nameof(ContentType), ContentType);

			base.GetObjectData(info, context);
		}

		public ContentTypeNotSupportedException(ContentTypeHeader contentTypeHeader, string contentType)
		{
			ContentTypeHeader = contentTypeHeader;
			ContentType = contentType;
		}

		public ContentTypeNotSupportedException(ContentTypeHeader contentTypeHeader, string contentType, string message) : base(message)
		{
			ContentTypeHeader = contentTypeHeader;
			ContentType = contentType;
		}

		public ContentTypeNotSupportedException(ContentTypeHeader contentTypeHeader, string contentType, string message, Exception innerException) : base(message, innerException)
		{
			ContentTypeHeader = contentTypeHeader;
			ContentType = contentType;
		}

		public ContentTypeHeader ContentTypeHeader { get; set; }

		public string ContentType { get; private set; }
		/// <summary>
		/// Example: header Accept and type "text/xml" give "Accept content types not supported:
		/// text/xml", then a newline and the base message; any other header value starts with
		/// "Content type", and a null or empty type prints "null".
		/// </summary>
		public override string Message => (ContentTypeHeader == ContentTypeHeader.Accept ? "Accept content types" : "Content type") + " not supported: " + (String.IsNullOrEmpty(ContentType) ? "null" : ContentType) + Environment.NewLine + base.Message;
	}
}
