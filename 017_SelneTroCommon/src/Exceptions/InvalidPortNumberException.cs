/*
 * Exception with the standard constructors and no data of its own.
 */
using System;
using System.Runtime.Serialization;

namespace SelneTro.Common.Exceptions
{
	[Serializable]
	public class InvalidPortNumberException : Exception
	{
		public InvalidPortNumberException()
		{
		}

		public InvalidPortNumberException(string message) : base(message)
		{
		}

		public InvalidPortNumberException(string message, Exception innerException) : base(message, innerException)
		{
		}

		/// <summary>
		/// Passes a null message so the base Exception falls back to its default message text while
		/// still keeping the inner exception.
		/// </summary>
		public InvalidPortNumberException(Exception innerException) : base(null, innerException)
		{
		}

		protected InvalidPortNumberException(SerializationInfo info, StreamingContext streamingContext) : base(info, streamingContext)
		{
		}
	}
}
