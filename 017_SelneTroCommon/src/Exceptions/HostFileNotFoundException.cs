/*
 * Serializable exception type that adds no members of its own to Exception, offering the usual
 * constructor set so callers can throw and catch it separately from other exceptions.
 */
namespace SelneTro.Common.Exceptions
{
    using System;
    using System.Runtime.Serialization;

    [Serializable]
    public class HostFileNotFoundException : Exception
    {
        public HostFileNotFoundException()
        {
        }

        public HostFileNotFoundException(string message) : base(message)
        {
        }

        public HostFileNotFoundException(string message, Exception innerException) : base(message, innerException)
        {
        }

        /// <summary>
        /// Rebuilds an instance from serialized data through the base Exception constructor, which
        /// restores everything since this type declares no fields.
        /// </summary>
        protected HostFileNotFoundException(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }
    }
}
