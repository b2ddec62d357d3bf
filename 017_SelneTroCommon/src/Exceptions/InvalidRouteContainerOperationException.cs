/*
 * Exception with only the standard constructors and no extra fields; a message and an inner
 * exception are all it carries.
 */
using System;
using System.Runtime.Serialization;

namespace SelneTro.Common.Exceptions
{
	[Serializable]
	public class InvalidRouteContainerOperationException : Exception
	{
		public InvalidRouteContainerOperationException()
		{
		}

		public InvalidRouteContainerOperationException(string message) : base(message)
		{
		}

		public InvalidRouteContainerOperationException(string message, Exception innerException) : base(message, innerException)
		{
		}

		/// <summary>
		/// Deserialization needs only the base Exception state, as the type adds no fields.
		/// </summary>
		protected InvalidRouteContainerOperationException(SerializationInfo info, StreamingContext streamingContext) : base(info, streamingContext)
		{
		}
	}
}
