namespace Garvovex.Burn.Common.Helpers
{
    public static class UserHelper
    {
        /// <summary>
        /// The input must split into exactly two parts on \ or @; anything else, such as a bare
        /// user or a\b@c, gives empty strings for both. With a backslash the domain comes first;
        /// otherwise it is the part after the @.
        /// </summary>
        public static void GetUserNameAndDomain(string usernameWithDomain, out string domain, out string username)
        {
            char[] splitCharacters = { '\\', '@' };
            var splitUsername = usernameWithDomain.Split(splitCharacters);

            if (splitUsername.Length != 2)
            {
                domain = "";
                username = "";
                return ;
            }

            if (usernameWithDomain.Contains("\\"))
            {
                domain = splitUsername[0];
                username = splitUsername[1];
                return;
            }

            domain = splitUsername[1];
            username = splitUsername[0];
        }
    }
}
