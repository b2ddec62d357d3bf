/*
 * Decides whether two user name strings refer to the same user.
 */
namespace Garvovex.Burn.Common.Interfaces
{
    public interface IUserCompareHelper
    {
        bool UsersAreEqual(string userA, string userB);
    }
}
