/*
 * Builds 10-character alphanumeric passwords from BouncyCastle's SecureRandom, mapping each draw
 * in 0..61 to a digit, an uppercase letter or a lowercase letter.
 */
using SelneTro.ExtendedFramework.Extensions;
using Org.BouncyCastle.Security;
using System;

namespace SelneTro.Communication.Security
{
    public class SecureRandomUtil : ISecureRandomUtil
    {
        private const int PWD_LENGTH = 10;

        public string GeneratePwd()
        {
            SecureRandom sr = new SecureRandom();
            String str = "";
            for (int i = 0; (i < PWD_LENGTH); i++)
            {
                str += ToChar(sr.Next(62));
            }
            return str;
        }

        public char ToChar(int ran)
        {
            if ((ran < 0) || (ran >= 62))
            {
                throw new ArgumentException("A byte among the random bytes may not be less than zero and not more than or equal to 62: " + ran.AsInvariant());
            }

            // 0-9 add 48 to give '0'-'9', 10-35 add 55 to give 'A'-'Z', and 36-61 add 61 to give
            // 'a'-'z'; for example 40 gives 'e'. The digit bound reuses PWD_LENGTH, so changing
            // that constant also shifts this mapping.
            return (char)(byte)(ran + ((ran < PWD_LENGTH) ? 48 : ((ran < 36) ? 55 : 61)));
        }
    }
}
