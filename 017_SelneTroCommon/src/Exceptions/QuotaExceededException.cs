/*
 * Defines a serializable exception with the standard message and inner-exception constructors, and
 * a protected constructor for serialization.
 */
using System;
using System.Runtime.Serialization;

namespace SelneTro.Common.Exceptions
{
	[Serializable]
	public class QuotaExceededException : Exception
	{
		public QuotaExceededException()
		{
		}

		public QuotaExceededException(string message)
			: base(message)
		{
		}

		public QuotaExceededException(string message, Exception innerException)
			: base(message, innerException)
		{
		}

		protected QuotaExceededException(SerializationInfo info, StreamingContext streamingContext)
			: base(info, streamingContext)
		{
		}
	}
}
