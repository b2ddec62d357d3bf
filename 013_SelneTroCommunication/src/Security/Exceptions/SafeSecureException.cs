/*
 * Base exception type for the certificate code: CertSetup.ThrowAndLogFatalRootError throws it, and
 * IllegalCertExtensionTypeException derives from it. It adds nothing to Exception beyond the type
 * itself.
 */
using System;
using System.Runtime.Serialization;

namespace SelneTro.Communication.Security.Exceptions
{
    [Serializable]
    public class SafeSecureException : Exception
    {
        public SafeSecureException()
        {
        }

        public SafeSecureException(string message) : base(message)
        {
        }

        public SafeSecureException(string message, Exception innerException) : base(message, innerException)
        {
        }

        protected SafeSecureException(SerializationInfo info, StreamingContext streamingContext) : base(info, streamingContext)
        {
        }
    }
}
