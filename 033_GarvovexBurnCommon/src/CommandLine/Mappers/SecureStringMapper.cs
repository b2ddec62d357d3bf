/*
 * Copies a switch value character by character into a new SecureString, not made read-only, which
 * the caller then owns; a null value throws.
 */
using System.Security;

namespace Garvovex.Burn.Common.CommandLine.Mappers
{
    public class SecureStringMapper : ICommandMapper
    {
        public object Map(string value)
        {
            return CreateSecureString(value);
        }

        private static SecureString CreateSecureString(string value)
        {
            var secureString = new SecureString();
            foreach (char c in value)
            {
                secureString.AppendChar(c);
            }

            return secureString;
        }
    }
}
