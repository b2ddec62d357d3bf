using Garvovex.Burn.Common.Interfaces;

namespace Garvovex.Burn.Common.Managers
{
    public class UserManager : IUserManager
    {
        public string GetCurrentUsername()
        {
            return  System.Environment.UserName;
        }
    }
}
