using System;
using System.Runtime.InteropServices;
using System.Security;

namespace Garvovex.Burn.Common
{
    /// <summary>
    /// Moves passwords between plain strings (command line, connection strings) and SecureString.
    /// </summary>
    public static class SecureStringHelper
    {
        /// <summary>
        /// A null or empty text gives an empty SecureString.
        /// </summary>
        public static SecureString CreateSecureString(string text)
        {
            var secureString = new SecureString();
            foreach (var character in text ?? string.Empty)
            {
                secureString.AppendChar(character);
            }
            secureString.MakeReadOnly();
            return secureString;
        }

        public static string ConvertSecureStringToString(SecureString secureString)
        {
            if (secureString == null)
            {
                return null;
            }
            var pointer = Marshal.SecureStringToGlobalAllocUnicode(secureString);
            try
            {
                return Marshal.PtrToStringUni(pointer);
            }
            finally
            {
                Marshal.ZeroFreeGlobalAllocUnicode(pointer);
            }
        }
    }
}
