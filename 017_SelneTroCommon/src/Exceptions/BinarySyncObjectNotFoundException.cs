/*
 * Defines a serializable exception that holds only a message and an optional inner exception. The
 * protected constructor lets binary serialization rebuild it from SerializationInfo.
 */
using System;
using System.Runtime.Serialization;

namespace SelneTro.Common.Exceptions
{
	[Serializable]
	public class BinarySyncObjectNotFoundException : Exception
	{
		public BinarySyncObjectNotFoundException()
		{
		}

		public BinarySyncObjectNotFoundException(string message)
			: base(message)
		{
		}

		public BinarySyncObjectNotFoundException(string message, Exception innerException)
			: base(message, innerException)
		{
		}

		protected BinarySyncObjectNotFoundException(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}
	}
}
