/*
 * Packs a cipher algorithm, a checksum algorithm name, a key and an optional initialization vector
 * into one object that cannot be changed afterwards. The constructor checks nulls and lengths
 * before it assigns anything, and every setter is private. As a result, an instance only exists
 * when the key length and the IV length agree with the algorithm.
 */
using System;

namespace SelneTro.Common.Security.Cryptography
{
    public class LoggingDigesterParameters
    {
        public LoggingDigesterParameters(ICipherAlgorithm cipherAlgorithm, string signingChecksumAlgorithm, byte[] key, byte[] initializationVector = null)
        {
            if (null == cipherAlgorithm)
                throw new ArgumentNullException("cipherAlgorithm");
            if (null == signingChecksumAlgorithm)
                throw new ArgumentNullException("signingChecksumAlgorithm");
            if (null == key)
                throw new ArgumentNullException("key");
            // An IV is required only when the algorithm reports that it needs one; otherwise null
            // is accepted and stored.
            if (cipherAlgorithm.NeedsInitializationVector && initializationVector == null)
                throw new ArgumentNullException("initializationVector");

            // The key is in bytes and BitStrength in bits, so a 256-bit algorithm needs a 32-byte
            // key.
            if (key.Length != cipherAlgorithm.BitStrength / 8)
                throw new ArgumentException("The length of the key must be the same as the cipher algorithm bit strength / 8");

            // The check at the top already ensures initializationVector is non-null whenever this
            // same condition holds, so reading its Length here cannot hit null.
            if (cipherAlgorithm.NeedsInitializationVector && (initializationVector.Length != SelneTro.Common.Security.Cryptography.CipherAlgorithm.GetBlockSize(cipherAlgorithm.Name)))
            {
                throw new ArgumentException("The length of the iunitialization vector must be the same as the cipher block size");
            }

            CipherAlgorithm = cipherAlgorithm;
            SigningChecksumAlgorithm = signingChecksumAlgorithm;
            Key = key;
            InitializationVector = initializationVector;
        }

        public ICipherAlgorithm CipherAlgorithm { get; private set; }

        public string SigningChecksumAlgorithm { get; private set; }

        public byte[] Key { get; private set; }

        public byte[] InitializationVector { get; private set; }
    }
}
