/*
 * A CryptoKey whose key bytes are the encoded password, fixed to 256-bit AES in SIC mode without
 * padding.
 */
using System;

namespace SelneTro.Common.Security.Cryptography
{
    [CLSCompliant(false)]
    public class OneTimeKey : CryptoKey, IOneTimeKey
    {
        public OneTimeKey(string pwd, SecretsUtilities secretsUtilities)
            : base(
               secretsUtilities,
               new CipherAlgorithm(CipherName.AES, CipherMode.SIC, CipherPadding.None, 256),
               Encoding.GetBytes(pwd))
        { }
    }
}
