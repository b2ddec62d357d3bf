/*
 * Exception with only the standard constructors and no data of its own, so it carries just the
 * base message and inner exception.
 */
using System;
using System.Runtime.Serialization;

namespace SelneTro.Common.Exceptions
{
	[Serializable]
	public class EmptyServerRootPathNotSupportedException : Exception
	{
		public EmptyServerRootPathNotSupportedException()
		{
		}

		public EmptyServerRootPathNotSupportedException(string message) : base(message)
		{
		}

		public EmptyServerRootPathNotSupportedException(string message, Exception innerException) : base(message, innerException)
		{
		}

		/// <summary>
		/// Deserialization restores only the base Exception state.
		/// </summary>
		protected EmptyServerRootPathNotSupportedException(SerializationInfo info, StreamingContext streamingContext) : base(info, streamingContext)
		{
		}
	}
}
