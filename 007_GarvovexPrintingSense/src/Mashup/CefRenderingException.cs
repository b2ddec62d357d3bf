/*
 * Defines the exception type for rendering errors; the two message-taking constructors prefix the
 * caller's text with "CEF rendering exception. ".
 */
using System;

namespace Garvovex.Printing.Sense.Mashup
{
    public class CefRenderingException : Exception
    {
        public CefRenderingException()
        {
        }

        public CefRenderingException(string errorMsg) : base("CEF rendering exception. " + errorMsg)
        {
        }

        public CefRenderingException(string message, Exception inner) : base("CEF rendering exception. " + message, inner)
        {
        }
    }
}
