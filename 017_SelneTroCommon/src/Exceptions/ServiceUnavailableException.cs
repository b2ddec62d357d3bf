/*
 * Defines a serializable exception that has the standard message and inner-exception constructors
 * and the protected constructor that serialization uses to restore it.
 */
using System;
using System.Runtime.Serialization;

namespace SelneTro.Common.Exceptions
{
	[Serializable]
	public class ServiceUnavailableException : Exception
	{
		public ServiceUnavailableException()
		{
		}

		public ServiceUnavailableException(string message)
			: base(message)
		{
		}

		public ServiceUnavailableException(string message, Exception innerException)
			: base(message, innerException)
		{
		}

		protected ServiceUnavailableException(SerializationInfo info, StreamingContext streamingContext)
			: base(info, streamingContext)
		{
		}
	}
}
