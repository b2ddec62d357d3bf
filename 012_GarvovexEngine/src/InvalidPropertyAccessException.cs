/*
 * Signals a property read as a type other than the one it was earlier interpreted as; the message
 * gives tType first as the requested type and oType second.
 */
using System;

namespace Garvovex.Engine
{
    public class InvalidPropertyAccessException : InvalidCastException
    {
        public InvalidPropertyAccessException(string propertyName, Type oType, Type tType)
            : base(
                String.Format("Property \"{0}\" accessed as {1} previously interpreted as {2}.", propertyName,
                    tType.FullName, oType.FullName))
        {
        }
    }
}
