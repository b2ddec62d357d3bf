using System;
using Garvovex.Burn.Common.Enums;

namespace Garvovex.Burn.Common.Exceptions
{
    /// <summary>
    /// Ends a silent run; the bootstrapper quits with ExitCode.
    /// </summary>
    [Serializable]
    public class ExitApplicationException : Exception
    {
        public ExitApplicationException(string message, ExitCodes exitCode, Exception innerException) : base(message, innerException)
        {
            ExitCode = exitCode;
        }

        public ExitCodes ExitCode { get; private set; }
    }
}
