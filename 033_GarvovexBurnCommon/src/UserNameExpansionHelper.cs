using Garvovex.Burn.Common.Interfaces;

namespace Garvovex.Burn.Common
{
    /// <summary>
    /// Writes a local account (".\user") with the machine name in place of the dot.
    /// </summary>
    public class UserNameExpansionHelper : IUserNameExpansionHelper
    {
        private readonly ISystemDependencyManager _systemDependencyManager;

        public UserNameExpansionHelper(ISystemDependencyManager systemDependencyManager)
        {
            _systemDependencyManager = systemDependencyManager;
        }

        /// <summary>
        /// Other names, and null, come back unchanged.
        /// </summary>
        public string ExpandUserName(string userNameToExpand)
        {
            if (userNameToExpand == null || !userNameToExpand.StartsWith(@".\"))
            {
                return userNameToExpand;
            }
            return _systemDependencyManager.GetMachineName() + userNameToExpand.Substring(1);
        }
    }
}
