/*
 * Exception for an unlicensed state; both constructors pass the message, and optionally an inner
 * exception, straight to the QwcException base.
 */
using System;

namespace APIConnectorInterfaces.Exceptions
{
    public class APIConnectorUnlicensedException : QwcException
    {
        public APIConnectorUnlicensedException(string message) : base(message)
        {
        }

        public APIConnectorUnlicensedException(string message, Exception excp) : base(message,excp)
        {
        }
    }
}
