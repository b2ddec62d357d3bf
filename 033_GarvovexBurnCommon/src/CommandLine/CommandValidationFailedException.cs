/*
 * Signals that a command check failed. The three-argument constructor records the validation's
 * name and the command it checked, and the other constructors leave both properties null. It is
 * marked serializable and keeps the standard exception constructors.
 */
using System;
using System.Runtime.Serialization;

namespace Garvovex.Burn.Common.CommandLine
{
    [Serializable]
    public class CommandValidationFailedException : Exception
    {
        /// <summary>
        /// The name(or description at least) of the validation that failed.
        /// </summary>
        public string ValidationName { get; private set; }
        public ICommandEntity CommandEntity { get; private set; }

        public CommandValidationFailedException( string validationName, ICommandEntity commandEntity, string message ) : base(message)
        {
            ValidationName = validationName;
            CommandEntity = commandEntity;
        }
        public CommandValidationFailedException( string message ) : base( message ) { }
        public CommandValidationFailedException( ) : base( ) { }
        public CommandValidationFailedException( string message, Exception innerException ) : base( message, innerException ) { }
        protected CommandValidationFailedException( SerializationInfo info, StreamingContext context ) : base( info, context ) { }
    }
}
