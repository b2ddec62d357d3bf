/*
 * Exception type with an empty constructor and a message constructor, holding no extra data.
 */
using System;

namespace Garvovex.Printing.Sense.Mashup
{
    public class MashupLoadException : Exception
    {
        public MashupLoadException()
        { }

        public MashupLoadException(string message) : base(message)
        { }
    }
}
