/*
 * Plain serializable exception with the standard constructor set, signalling a compiler syntax
 * error.
 */
using System;
using System.Runtime.Serialization;

namespace SelneTro.Common.Exceptions
{
	[Serializable]
	public class CompilerSyntaxErrorException : Exception
	{
		public CompilerSyntaxErrorException()
		{
		}

		public CompilerSyntaxErrorException(string message) : base(message)
		{
		}

		public CompilerSyntaxErrorException(string message, Exception innerException) : base(message, innerException)
		{
		}

		/// <summary>
		/// Leaves the message null and wraps only the inner exception, so Exception supplies its
		/// default message.
		/// </summary>
		public CompilerSyntaxErrorException(Exception innerException) : base(null, innerException)
		{
		}

		protected CompilerSyntaxErrorException(SerializationInfo info, StreamingContext streamingContext)
			: base(info, streamingContext)
		{
		}
	}
}
