/*
 * Exception type with the standard constructor set: no arguments, a message, a message with an
 * inner exception, and a protected serialization constructor. It adds no state of its own, so the
 * base Exception data is all that gets serialized.
 */
using System;
using System.Runtime.Serialization;
using System.Security.Permissions;

namespace SelneTro.Communication.Security.Exceptions
{
    [Serializable]
    public class HostFileNotFoundException : Exception
    {
        //
        // For guidelines regarding the creation of new exception types, see
        //    https://msdn.microsoft.com/en-us/library/ms229064(v=vs.110).aspx
        // and
        //    https://msdn.microsoft.com/en-us/library/86wf6409%28v=vs.110%29.aspx
        //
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
        /// Lets a [Serializable] exception be rebuilt when deserialized.
        /// </summary>
        protected HostFileNotFoundException(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }
    }
}
