/*
 * Exception type for domain-model errors, with the usual message, inner-exception and
 * serialization constructors.
 */
using System;
using System.Runtime.Serialization;

namespace Garvovex.Printing.Sense.Domain.Exceptions
{
    [Serializable]
    public class ModelException : Exception
    {
        public ModelException()
        {
        }

        public ModelException(string message) : base(message)
        {
        }

        public ModelException(string message, Exception innerException) : base(message, innerException)
        {
        }

        /// <summary>
        /// Goes with [Serializable] so the runtime can rebuild the exception from serialized data.
        /// </summary>
        protected ModelException(SerializationInfo info, StreamingContext streamingContext) : base(info,
            streamingContext)
        {
        }
    }
}
