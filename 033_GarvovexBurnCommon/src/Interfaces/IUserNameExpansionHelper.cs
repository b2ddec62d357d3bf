/*
 * Takes a user name and returns an expanded form of it.
 */
namespace Garvovex.Burn.Common.Interfaces
{
    public interface IUserNameExpansionHelper
    {
        string ExpandUserName(string userNameToExpand);
    }
}
