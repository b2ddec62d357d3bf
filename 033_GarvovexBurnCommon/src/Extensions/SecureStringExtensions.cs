using System.Security;

namespace Garvovex.Burn.Common.Extensions
{
    public static class SecureStringExtensions
    {
        /// <summary>
        /// True when both hold the same characters; two nulls are equal, a null and a value are not.
        /// </summary>
        public static bool IsEqualTo(this SecureString first, SecureString second)
        {
            if (first == null || second == null)
            {
                return first == second;
            }
            return SecureStringHelper.ConvertSecureStringToString(first) == SecureStringHelper.ConvertSecureStringToString(second);
        }
    }
}
