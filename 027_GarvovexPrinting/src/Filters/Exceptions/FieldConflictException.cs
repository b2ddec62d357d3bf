/*
 * Thrown by Filter when one call adds or removes the same field twice, or adds a field that is
 * already present. It offers the standard exception constructors, including the serialization one.
 */
using System;
using System.Runtime.Serialization;

namespace Garvovex.Printing.Filters.Exceptions
{
    [Serializable]
    public class FieldConflictException: Exception
    {
        public FieldConflictException() { }

        public FieldConflictException(string message) : base(message) { }

        public FieldConflictException(string message, Exception inner) : base(message, inner) { }

        protected FieldConflictException(SerializationInfo info, StreamingContext context) : base(info, context) { }
    }
}
