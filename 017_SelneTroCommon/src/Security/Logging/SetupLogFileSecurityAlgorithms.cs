/*
 * Installs the log manager's integrity algorithms when this object is constructed: a keyed
 * signature algorithm and a per-row checksum. The signing key and IV come from XOR-ing fixed
 * constants with the upper-cased host name from the log manager's global context, then fitting
 * each result into a fixed-length buffer.
 */
using System;
using System.Text;
using SelneTro.Common.Security.Cryptography;
using SelneTro.Logging;

namespace SelneTro.Common.Security.Logging
{
    public class SetupLogFileSecurityAlgorithms : ISetupLogFileSecurityAlgorithms
    {
        private const string KEY_SALT = "KEY_SALT_PLACEHOLDER";
        private const string IV = "IV_PLACEHOLDER";

        private const string ROW_CHECKSUM_ALGORITHM = "SHA-1";
        private const CipherName SIGNATURE_CIPHER = CipherName.AES;
        private const CipherMode SIGNATURE_CIPHER_MODE = CipherMode.SIC;
        private const CipherPadding SIGNATURE_CIPHER_PADDING = CipherPadding.None;
        private const int SIGNATURE_CIPHER_SYMMETRIC_BIT_STRENGTH = 256;
        private const string SIGNATURE_CHECKSUM_ALGORITHM = "SHA-1";

        public SetupLogFileSecurityAlgorithms(IQSLogManager logManger,
            IXor xor,
            Func<CipherName, CipherMode, CipherPadding, int, ICipherAlgorithm> cipherAlgorithmProvider,
            Func<LoggingDigesterParameters, ILoggingSignatureAlgortihm> loggingSignatureAlgortihmProvider,
            Func<string, ILoggingChecksumAlgortihm> loggingChecksumAlgortihmProvider)
        {

            // Passes literal AES, SIC and no-padding values, which equal the SIGNATURE_CIPHER
            // constants.
            var signAlgo = cipherAlgorithmProvider.Invoke(CipherName.AES, CipherMode.SIC, CipherPadding.None, SIGNATURE_CIPHER_SYMMETRIC_BIT_STRENGTH);


            // The host name property is cast straight to string; upper-casing keeps the key the
            // same whatever the host name's casing.
            var keySald = xor.XorBytes(Encoding.UTF8.GetBytes(KEY_SALT), Encoding.UTF8.GetBytes(((string)logManger.GlobalContext.Properties["log4net:HostName"]).ToUpperInvariant()));
            var bytes = new byte[32];
            // Cuts the XOR result to 32 bytes (256 bits), or leaves trailing zeros if it is
            // shorter.
            Array.Copy(keySald, bytes, Math.Min(bytes.Length, keySald.Length));

            var iv = xor.XorBytes(Encoding.UTF8.GetBytes(IV), Encoding.UTF8.GetBytes(((string)logManger.GlobalContext.Properties["log4net:HostName"]).ToUpperInvariant()));
            // Sizes the IV to one cipher block and fills it with the same cut-or-pad copy.
            var ivBytes = new byte[CipherAlgorithm.GetBlockSize(signAlgo.Name)];
            Array.Copy(iv, ivBytes, Math.Min(ivBytes.Length, iv.Length));

            logManger.SetSignatureAlgorithm( 
                loggingSignatureAlgortihmProvider.Invoke(new LoggingDigesterParameters(signAlgo, SIGNATURE_CHECKSUM_ALGORITHM, bytes, ivBytes)));

            // Rows get a plain SHA-1 digest with no key.
            logManger.SetChecksumAlgorithm(loggingChecksumAlgortihmProvider.Invoke(ROW_CHECKSUM_ALGORITHM));
        }
    }
}
