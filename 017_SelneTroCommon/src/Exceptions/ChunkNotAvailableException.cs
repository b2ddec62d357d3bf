/*
 * Defines a serializable exception with the standard message and inner-exception constructors,
 * plus the protected constructor that serialization uses to restore it.
 */
using System;
using System.Runtime.Serialization;

namespace SelneTro.Common.Exceptions
{
	[Serializable]
	public class ChunkNotAvailableException : Exception
	{
		public ChunkNotAvailableException()
		{
		}

		public ChunkNotAvailableException(string message)
			: base(message)
		{
		}

		public ChunkNotAvailableException(string message, Exception innerException)
			: base(message, innerException)
		{
		}

		protected ChunkNotAvailableException(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}
	}
}
