/*
 * Records an error code, its error type and the name of the installer package that failed.
 */
using Garvovex.Burn.Common.Enums;

namespace Garvovex.Burn.Common.Entities
{
    public class ProgressErrorEntity
    {
        public int ErrorCode { get; set; }
        public BootstrapperApplicationErrorTypes ErrorType { get; set; }
        public string FailingMsiName { get; set; }
    }
}
