/*
 * Base exception for the security code, offering the standard Exception constructors so subclasses
 * can chain messages, inner exceptions and serialized state.
 */
using System;
using System.Runtime.Serialization;

namespace SelneTro.Common.Security.Exceptions
{
    [Serializable]
    public class SafeSecureException: Exception
    {
        public SafeSecureException()
        {
        }

        public SafeSecureException(string message): base(message)
        {
        }

        public SafeSecureException(string message, Exception innerException): base(message, innerException)
        {
        }

        /// <summary>
        /// Derived serializable exceptions, such as the certificate-extension one, chain their own
        /// deserialization constructors here.
        /// </summary>
        protected SafeSecureException(SerializationInfo info, StreamingContext streamingContext): base(info, streamingContext)
        {
        }
    }
}
