/*
 * Defines a serializable exception with the standard message and inner-exception constructors, and
 * the protected constructor that serialization uses to restore it.
 */
using System;
using System.Runtime.Serialization;

namespace SelneTro.Common.Exceptions
{
	[Serializable]
	public class InvalidExpressionException : Exception
	{
		public InvalidExpressionException()
		{
		}

		public InvalidExpressionException(string message)
			: base(message)
		{
		}

		public InvalidExpressionException(string message, Exception innerException)
			: base(message, innerException)
		{
		}

		protected InvalidExpressionException(SerializationInfo info, StreamingContext streamingContext)
			: base(info, streamingContext)
		{
		}
	}
}
