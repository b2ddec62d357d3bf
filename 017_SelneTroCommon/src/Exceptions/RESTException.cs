/*
 * Defines a serializable exception with the standard message and inner-exception constructors and
 * the protected serialization constructor.
 */
using System;
using System.Runtime.Serialization;

namespace SelneTro.Common.Exceptions
{
	[Serializable]
	public class RESTException : Exception
	{
		public RESTException()
		{
		}

		public RESTException(string message)
			: base(message)
		{
		}

		public RESTException(string message, Exception innerException)
			: base(message, innerException)
		{
		}

		protected RESTException(SerializationInfo info, StreamingContext streamingContext)
			: base(info, streamingContext)
		{
		}
	}
}
