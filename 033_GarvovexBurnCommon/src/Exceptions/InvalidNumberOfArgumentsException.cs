using System;

namespace Garvovex.Burn.Common.Exceptions
{
    /// <summary>
    /// Serializable so the exception can cross application-domain boundaries.
    /// </summary>
    [Serializable]
    public class InvalidNumberOfArgumentsException : Exception
    {
        public InvalidNumberOfArgumentsException(string message) : base(message) { }
    }
}
