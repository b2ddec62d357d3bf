/*
 * Exception carrying a CommunicationErrorType and an HTTP status code, with the code set to 500
 * when only the error type is given. Both values are written to serialization data under the keys
 * HttpErrorCode and CommunicationError and read back by the serialization constructor, so the two
 * must keep the same key names. Message returns the ToString text, built from the type name, the
 * error and the code, so a message passed to a constructor does not appear in it.
 */
namespace SelneTro.Communication.Communication
{
	using SelneTro.ExtendedFramework;
	using SelneTro.ExtendedFramework.Extensions;
	using System;
	using System.Diagnostics.CodeAnalysis;
	using System.Runtime.Serialization;

	[Serializable]
	[SuppressMessage("Microsoft.Design", "CA1032:ImplementStandardExceptionConstructors")]
	public class GeneralCommunicationException : Exception
	{
		/// <summary>
		/// Leaves the error at its enum default and the code at 0.
		/// </summary>
		public GeneralCommunicationException()
		{
		}

		public GeneralCommunicationException(CommunicationErrorType errorType)
			: this(errorType, 500)
		{
		}

		public GeneralCommunicationException(CommunicationErrorType errorType, int httpErrorCode)
			: this(errorType, httpErrorCode, null, null)
		{
		}

		public GeneralCommunicationException(CommunicationErrorType errorType, int httpErrorCode, string message)
			: this(errorType, httpErrorCode, message, null)
		{
		}

		public GeneralCommunicationException(CommunicationErrorType errorType, int httpErrorCode, string message, Exception innerException)
			: base(message, innerException)
		{
			CommunicationError = errorType;
			HttpErrorCode = httpErrorCode;
		}

		protected GeneralCommunicationException(SerializationInfo info, StreamingContext streamingContext)
			: base(info, streamingContext)
		{
			HttpErrorCode = info.GetInt32("HttpErrorCode");
			CommunicationError = (CommunicationErrorType)info.GetValue("CommunicationError", typeof(CommunicationErrorType));
		}

		public CommunicationErrorType CommunicationError { get; private set; }

		public int HttpErrorCode { get; private set; }

		public override void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			base.GetObjectData(info, context);
			info.AddValue("HttpErrorCode", HttpErrorCode);
			info.AddValue("CommunicationError", CommunicationError);
		}

		public override string Message => ToString();

		public override string ToString()
		{
			return Format.AsInvariant($"{GetType().Name} with communication error {CommunicationError} and http error code {HttpErrorCode}");
		}
	}
}
