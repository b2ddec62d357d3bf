/*
 * Generates 10-character passwords, drawing each character from 62 symbols through SecureRandom.
 */
using System;
using Org.BouncyCastle.Security;

namespace SelneTro.Common.Security
{
    public class SecureRandomUtil : ISecureRandomUtil
    {
        private const int PWD_LENGTH = 10;

        public string GeneratePwd()
        {
            var r = new SecureRandom();
            var s = "";
            for (var i = 0; i < PWD_LENGTH; i++)
                s += ToChar(r.Next(62));
            return s;
        }

        public char ToChar(int ran)
        {
            if (ran < 0 || ran >= 62)
                throw new ArgumentException("A byte among the random bytes may not be less than zero and not more than or equal to 62: " + ran);

            // Values 0–9 add '0' to give digits, 10–35 add 55 so 10 gives 'A', and 36–61 add 61 so
            // 36 gives 'a'. The digit cutoff reads PWD_LENGTH.
            var c = (char)(byte)(ran + (ran < PWD_LENGTH ? '0' : ran < 36 ? 55 : 61));
            return c;
        }
    }
}
