/*
 * The validation result comes back as a string, not a bool.
 */
namespace Garvovex.Burn.Common.Interfaces
{
    public interface IDatabaseSuperuserPasswordValidator
    {
        string Validate();
    }
}
