/*
 * Defines an exception that adds a numeric error code and a parameter string to the message and
 * the inner exception. Only the four-argument constructor sets these two values. The other
 * constructors leave ErrorCode at 0 and ErrorParameters null.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.Serialization;

namespace SelneTro.Common.Exceptions
{
	[Serializable]
	[SuppressMessage("Microsoft.Usage", "CA2240:ImplementISerializableCorrectly")]
	public class EngineQixException : Exception
	{
		public int ErrorCode { get; private set; }

		public string ErrorParameters { get; private set; }

		public EngineQixException()
		{
		}

		public EngineQixException(string message)
			: base(message)
		{
		}

		public EngineQixException(string message, Exception innerException)
			: base(message, innerException)
		{
		}

		protected EngineQixException(SerializationInfo info, StreamingContext streamingContext)
			: base(info, streamingContext)
		{
		}

		/// <summary>
		/// The message comes first and the code last, so callers must keep that argument order.
		/// </summary>
		public EngineQixException(string errorMessage, string errorParameters, Exception innerException, int errorCode)
			: base(errorMessage, innerException)
		{
			ErrorCode = errorCode;
			ErrorParameters = errorParameters;
		}
	}
}
