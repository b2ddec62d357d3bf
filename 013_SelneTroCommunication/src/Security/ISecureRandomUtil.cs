/*
 * Generates password strings and maps an int to a char.
 */
namespace SelneTro.Communication.Security
{
    public interface ISecureRandomUtil
    {
        string GeneratePwd();
        char ToChar(int ran);
    }
}
