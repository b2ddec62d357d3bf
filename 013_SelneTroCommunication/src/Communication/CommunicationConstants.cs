/*
 * Builds and checks service-account user ids, formed from "sa_" and the lowercased name of a
 * SelneTroService member; e.g. a member named Foo gives sa_foo.
 */
namespace SelneTro.Communication.Communication
{
    using System;
    using System.Linq;

    public class CommunicationConstants
    {
        public const string SERVICE_ACCOUNT_PREFIX = "sa_";
        public const string SERVICE_ACCOUNT_USERDIRECTORY = "INTERNAL";

        public static string GetServiceAccountUserId(SelneTroService service)
        {
            return SERVICE_ACCOUNT_PREFIX + service.ToString().ToLowerInvariant();
        }

        /// <summary>
        /// Valid only when the directory is exactly INTERNAL and the id matches one of the enum's
        /// generated ids; the comparison is case-sensitive, so an id with upper-case letters never
        /// matches.
        /// </summary>
        public static bool IsValidServiceAccount(string userDirectory, string userId)
        {
            return userDirectory == SERVICE_ACCOUNT_USERDIRECTORY && 
                Enum.GetNames(typeof(SelneTroService)).Any(
                validService => userId == (SERVICE_ACCOUNT_PREFIX + validService.ToLowerInvariant()));
        }
    }
}
