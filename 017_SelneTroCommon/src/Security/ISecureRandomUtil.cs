/*
 * Generates a password string and maps an integer to a character.
 */
namespace SelneTro.Common.Security
{
	public interface ISecureRandomUtil
	{
        string GeneratePwd();
		char ToChar(int ran);
	}
}
