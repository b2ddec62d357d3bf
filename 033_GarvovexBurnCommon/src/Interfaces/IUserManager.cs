/*
 * Returns the current user name as a string.
 */
namespace Garvovex.Burn.Common.Interfaces
{
    public interface IUserManager
    {
        string GetCurrentUsername();
    }
}
