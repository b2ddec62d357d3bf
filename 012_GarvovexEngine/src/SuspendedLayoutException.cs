using System;

namespace Garvovex.Engine
{
    /// <summary>
    /// Indicates that an attempt was made to access layout property of a hypercube while not in an open pull mode (suspended layout).
    /// </summary>
    [Serializable()]
    public class SuspendedLayoutException : System.NotSupportedException
    {
        /// <summary>
        /// Gets the exception message explaining the cause of the exception.
        /// </summary>
        public override string Message
        {
            // Every instance reports this same fixed text, since no constructor accepts a message.
            get
            {
                return "Accessing layout property while in suspended layout";
            }
        }
    }
}
