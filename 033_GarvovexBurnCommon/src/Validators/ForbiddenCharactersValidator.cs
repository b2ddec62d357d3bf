using System;
using System.Linq;
using System.Runtime.InteropServices;
using System.Security;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using Garvovex.Burn.Common.Interfaces;

namespace Garvovex.Burn.Common.Validators
{
    public class ForbiddenCharactersValidator : IForbiddenCharactersValidator
    {
        private readonly IResourceHandler _resourceHandler;

        public ForbiddenCharactersValidator(IResourceHandler resourceHandler)
        {
            _resourceHandler = resourceHandler;
        }

        /// <summary>
        /// Returns the localized error for the first forbidden character found, or empty when none
        /// are present.
        /// </summary>
        public string Validate(IEnumerable<char> charactersToExclude, SecureString passwordToValidate)
        {
            var i = 0;

            // The SecureString is copied to an unmanaged BSTR of UTF-16 code units, two bytes
            // each, so the loop steps by 2 up to Length * 2.
            IntPtr valuePtr = Marshal.SecureStringToBSTR(passwordToValidate);
            try
            {
                // Iterate of every character in password
                for (; i < passwordToValidate.Length * 2; i += 2)
                {
                    // The first byte is the lower 8 bits of our UTF-16 code unit
                    // The second byte is the upper 8 bits of our UTF-16 code unit,
                    // so this expression converts it to a single character value.
                    // We don't bother decoding UTF-16 surrogate pairs, since they
                    // are all non-Latin characters.
                    byte lowByte = Marshal.ReadByte(valuePtr, i);
                    byte highByte = Marshal.ReadByte(valuePtr, i + 1);
                    // The first byte is the low half. Example: bytes
                    // 0x41, 0x00 give 0x0041, which is 'A'.
                    char character = (char)((highByte << 8) + lowByte);

                    if (charactersToExclude.Contains(character))
                    {
                        return string.Format(_resourceHandler.GetStringResource("FORBIDDEN_CHARACTER_VALIDATION_ERROR"), character);
                    }
                }
                return string.Empty;
            }
            finally
            {
                // Destroy the value in memory (destroy our copy of the value string)
                Marshal.ZeroFreeBSTR(valuePtr);
            }
        }

        /// <summary>
        /// Flags text with square brackets enclosing only word characters, such as "[abc]" or "[]".
        /// A lone bracket passes.
        /// </summary>
        public string ValidateAgainstOpenCloseSquareBracket(string input)
        {
            var result = string.Empty;
            result = string.IsNullOrEmpty(Regex.Match(input, @"\[\w*\]").Value) ? result : _resourceHandler.GetStringResource("FORBIDDEN_INPUT_OPEN_CLOSE_BRACKETS_ERROR");
            return result;
        }
    }
}
