/*
 * Defines a serializable exception with the standard message and inner-exception constructors,
 * plus the protected serialization constructor.
 */
using System;
using System.Runtime.Serialization;

namespace SelneTro.Common.Exceptions
{
	[Serializable]
	public class ResourceException : Exception
	{
		public ResourceException()
		{
		}

		public ResourceException(string message)
			: base(message)
		{
		}

		public ResourceException(string message, Exception innerException)
			: base(message, innerException)
		{
		}

		protected ResourceException(SerializationInfo info, StreamingContext streamingContext)
			: base(info, streamingContext)
		{
		}
	}
}
