/*
 * Bundles an error message, its error type and the exit code to return; all three are public
 * writable fields set by the constructor.
 */
using Garvovex.Burn.Common.Enums;

namespace Garvovex.Burn.Common.Config
{
    public class ErrorConfiguration
    {
        public string ErrorMessage;
        public BootstrapperApplicationErrorTypes ErrorType;

        /// <summary>
        /// The exit error code.
        /// </summary>
        public ExitCodes ExitCode;

        public ErrorConfiguration(string errorMessage, BootstrapperApplicationErrorTypes errorType, ExitCodes exitCode)
        {
            ErrorMessage = errorMessage;
            ErrorType = errorType;
            ExitCode = exitCode;
        }
    }
}
