using Garvovex.Burn.Common.Interfaces;

namespace Garvovex.Burn.Flow.Common
{
    /// <summary>
    /// Tells whether two account names (domain\user or user@domain) name the same user.
    /// </summary>
    public class UserCompareHelper : IUserCompareHelper
    {
        private readonly ISystemDependencyManager _systemDependencyManager;

        public UserCompareHelper(ISystemDependencyManager systemDependencyManager)
        {
            _systemDependencyManager = systemDependencyManager;
        }

        public bool UsersAreEqual(string userA, string userB)
        {
            return _systemDependencyManager.CompareUsernames(userA, userB);
        }
    }
}
