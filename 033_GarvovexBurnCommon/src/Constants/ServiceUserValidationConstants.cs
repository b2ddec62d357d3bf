/*
 * Result codes of a service-user check: zero is success, positive values describe format problems
 * and negative values mean the check failed.
 */
namespace Garvovex.Burn.Common.Constants
{
    public class ServiceUserValidationConstants
    {
        public const int ValidationSuccessful = 0;
        public const int NoUserNameOrDomain = 1;
        public const int WrongFormat = 2;
        public const int MultipleSlashOrAt = 3;
        public const int ValidationFailed = -1;
        public const int ValidationFailedTryLocal = -2;
    }
}
