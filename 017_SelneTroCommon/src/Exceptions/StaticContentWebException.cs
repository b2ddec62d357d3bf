/*
 * Defines an exception that can carry an HttpStatusCode alongside the message and the inner
 * exception. Constructors without a status argument leave StatusCode at 0, which matches no named
 * HttpStatusCode member. GetObjectData writes the code under "StatusCode", and the protected
 * constructor reads it back with the same key.
 */
using System;
using System.Net;
using System.Runtime.Serialization;

namespace SelneTro.Common.Exceptions
{
	[Serializable]
	public class StaticContentWebException : Exception
	{
		public HttpStatusCode StatusCode { get; set; }

		public StaticContentWebException()
		{
		}

		public StaticContentWebException(HttpStatusCode statusCode)
		{
			StatusCode = statusCode;
		}

		public StaticContentWebException(string message)
			: base(message)
		{
		}

		public StaticContentWebException(string message, Exception innerException)
			: base(message, innerException)
		{
		}

		public StaticContentWebException(string message, HttpStatusCode statusCode)
			: base(message)
		{
			StatusCode = statusCode;
		}

		/// <summary>
		/// The status comes before the inner exception here, which is the reverse of
		/// HttpStatusCodeException's order.
		/// </summary>
		public StaticContentWebException(string message, HttpStatusCode statusCode, Exception innerException)
			: base(message, innerException)
		{
			StatusCode = statusCode;
		}

		protected StaticContentWebException(SerializationInfo info, StreamingContext streamingContext)
			: base(info, streamingContext)
		{
			StatusCode = (HttpStatusCode)info.GetValue("StatusCode", typeof(HttpStatusCode));
		}

		public override void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			if (info == null)
			{
				throw new ArgumentNullException("info");
			}
			info.AddValue("StatusCode", StatusCode);
			base.GetObjectData(info, context);
		}
	}
}
