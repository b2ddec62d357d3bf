/*
 * Defines an exception that carries an HttpStatusCode, set by every public constructor and
 * changeable later through the setter. GetObjectData stores the code under "StatusCode", and the
 * protected constructor reads it back under that key, so the code survives serialization.
 */
using System;
using System.Net;
using System.Runtime.Serialization;

namespace SelneTro.Common.Exceptions
{
	[Serializable]
	public class HttpStatusCodeException : Exception
	{
		public HttpStatusCode StatusCode { get; set; }

		public HttpStatusCodeException(HttpStatusCode statusCode)
		{
			StatusCode = statusCode;
		}

		public HttpStatusCodeException(string message, HttpStatusCode statusCode)
			: base(message)
		{
			StatusCode = statusCode;
		}

		public HttpStatusCodeException(string message, Exception innerException, HttpStatusCode statusCode)
			: base(message, innerException)
		{
			StatusCode = statusCode;
		}

		protected HttpStatusCodeException(SerializationInfo info, StreamingContext streamingContext)
			: base(info, streamingContext)
		{
			// Unboxes the enum value that GetObjectData stored, so this key must match the one
			// written there.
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
