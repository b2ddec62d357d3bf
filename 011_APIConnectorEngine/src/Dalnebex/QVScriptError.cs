/*
 * Marks script errors as a QwcException that carries only a message.
 */
using APIConnectorInterfaces.Exceptions;


namespace APIConnectorEngine.Dalnebex
{
    internal class QVScriptError : QwcException
    {
        internal QVScriptError(string msg) : base(msg)
        { }
    }
}
