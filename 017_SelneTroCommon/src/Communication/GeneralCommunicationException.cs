/*
 * Exception carrying a communication error category and an HTTP status code. The constructor
 * overloads chain down to the four-argument one, which stores both values. Message is rebuilt from
 * them by ToString rather than taken from the text given to the constructor.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.Serialization;

namespace SelneTro.Common.Communication
{
    [Serializable]
    [SuppressMessage("Microsoft.Design", "CA1032:ImplementStandardExceptionConstructors")]
    public class GeneralCommunicationException : Exception
    {
        #region Properties

        public CommunicationErrorType CommunicationError { get; private set; }
        public int HttpErrorCode { get; private set; }
        public override string Message
        {
            // Message ignores any text passed to the constructor and always returns the ToString
            // summary.
            get { return ToString(); }
        }
        #endregion Properties

        #region Constructors
        /// <summary>
        /// Leaves CommunicationError at its default value and HttpErrorCode at 0.
        /// </summary>
        public GeneralCommunicationException()
        {
        }

        /// <summary>
        /// Without an explicit code, the HTTP code defaults to 500.
        /// </summary>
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
        }
        #endregion Constructors

        #region Methods

        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            base.GetObjectData(info, context);
            // Both extra properties are written under their own names after the base exception
            // data.
            info.AddValue("HttpErrorCode", HttpErrorCode);
            info.AddValue("CommunicationError", CommunicationError);
        }

        public override string ToString()
        {
            // GetType().Name gives the runtime type, so a subclass reports its own name; for
            // example, code 404 yields a string ending in "and http error code 404".
            return $"{GetType().Name} with communication error {CommunicationError} and http error code {HttpErrorCode}";
        }
        #endregion Methods
    }
}
