/*
 * Produces a signature for log data: a digest of the bytes under a configured digest algorithm
 * name, then, unless the cipher name is None, that digest encrypted with a key and IV fixed at
 * construction. The constructor stores the key and IV in protected memory once. Each
 * CreateSignature call then works under one lock: it creates the cipher if needed, unprotects
 * fresh copies of the key and IV into new cipher parameters, reinitializes the cipher for
 * encryption and runs the digest through it. Because the key and IV never change after
 * construction, equal input yields an equal signature.
 */
using System;
using System.Security.Cryptography;
using Org.BouncyCastle.Security;
using Org.BouncyCastle.Crypto;
using Org.BouncyCastle.Crypto.Parameters;
using SelneTro.Logging;
using System.Reflection;
using SelneTro.Common.Logging;

namespace SelneTro.Common.Security.Cryptography
{
    public class LoggingDigester : ILoggingDigester
    {
        private const MemoryProtectionScope PROTECT_SCOPE = MemoryProtectionScope.SameProcess;
        private static readonly Type _declaringType = MethodBase.GetCurrentMethod().DeclaringType;

        private readonly ICryptoSupport _cryptoSupport;
        private readonly IProtectedMemory _protectedMemory;
        private readonly IQSLog _log;
        /// <summary>
        /// Created on first use and reused; every use reinitializes it inside _lockObject.
        /// </summary>
        private IBufferedCipher _cipher;

        /// <summary>
        /// Key padded with zeros to a multiple of 16 bytes and kept protected between uses.
        /// </summary>
        private byte[] _protectedKey;

        // When using a byte[] with an IV, BouncyCastle does not clone the IV, but
        // uses original in-place. In order to protect the state from being modified
        // by failed cryptographic operations, the entire ParameterWithIV parameter
        // object is recreated from the _protectedKey and _protectedIv.
        // We also guard the IV so that it cannot be modified programmatically.
        private byte[] _protectedIv;
        /// <summary>
        /// Real IV length, needed because _protectedIv is padded, so an 8-byte IV sits in a 16-byte
        /// buffer.
        /// </summary>
        private int _ivLength;

        /// <summary>
        /// Name handed unchanged to the digest wrapper for every signature.
        /// </summary>
        private readonly string _signingChecksumAlgorithm;
        private readonly object _lockObject = new object();
        /// <summary>
        /// Set once by SetKeyAndIv; ProcessBytes refuses to run before it is set.
        /// </summary>
        protected bool Initialized { get; set; }

        public ICipherAlgorithm CipherAlgorithm { get; private set; }

        private IDigestUtilitiesWrapper _digestUtilitiesWrapper;

        #region Construction

        public LoggingDigester(
            IQSLogManager logManger,
            ICryptoSupport cryptoSupport,
            IProtectedMemory protectedMemory,
            IDigestUtilitiesWrapper digestUtilitiesWrapper,
            LoggingDigesterParameters loggingDigesterParameters)
        {
            // All five arguments are required; the parameters object also supplies the cipher, the
            // digest name, the key and the IV.
            if (logManger == null) throw new ArgumentNullException("logManger");
            if (cryptoSupport == null) throw new ArgumentNullException("cryptoSupport");
            if (protectedMemory == null) throw new ArgumentNullException("protectedMemory");
            if (digestUtilitiesWrapper == null) throw new ArgumentNullException("digestUtilitiesWrapper");
            if (loggingDigesterParameters == null) throw new ArgumentNullException("loggingDigesterParameters");

            _cryptoSupport = cryptoSupport;
            _protectedMemory = protectedMemory;
            _digestUtilitiesWrapper = digestUtilitiesWrapper;
            _log = logManger.GetLogger(Facility.qsys_security, _declaringType);

            CipherAlgorithm = loggingDigesterParameters.CipherAlgorithm;
            _signingChecksumAlgorithm = loggingDigesterParameters.SigningChecksumAlgorithm;
            SetKeyAndIv(loggingDigesterParameters.Key, loggingDigesterParameters.InitializationVector);
        }

        #endregion


        #region Init

        /// <summary>
        /// Key and IV can be set only once, and a second call throws; iv must be non-null because
        /// its length is read. After storing, the caller's key array is erased, so the caller
        /// cannot reuse it.
        /// </summary>
        protected void SetKeyAndIv(byte[] key, byte[] iv)
        {
            _log.WrapLog("Setting crypto key for log file secure signing", () =>
            {
                lock (_lockObject)
                {
                    if (Initialized)
                    {
                        throw new InvalidOperationException("Not allowed to set the key when it is already initialized");
                    }

                    _ivLength = iv.Length;
                    SaveInProtectedMemory(key, out _protectedKey);
                    SaveInProtectedMemory(iv, out _protectedIv);
                    Initialized = true;

                }
                _protectedMemory.EraseMem(key);
            });
        }

        /// <summary>
        /// Protected memory needs a length that is a multiple of 16, so the copy is rounded up and
        /// an empty input still gets 16 bytes: 8 bytes become 16 and 17 become 32.
        /// </summary>
        private void SaveInProtectedMemory(byte[] plainBytes, out byte[] protectedRef)
        {
            var count = (int)Math.Ceiling((double)plainBytes.Length / 16) * 16;
            count = (count == 0) ? 16 : count;
            protectedRef = new byte[count];
            Array.Copy(plainBytes, protectedRef, plainBytes.Length);
            _protectedMemory.Protect(protectedRef, PROTECT_SCOPE);
        }
        #endregion

        #region Crypto

        /// <summary>
        /// Create a signature as a checksum of the bytes plus the symmetric encrypted checksum
        /// </summary>
        public byte[] CreateSignature(byte[] plainBytes)
        {
            // Null is signed as empty input; a non-null array is cloned so that the caller's bytes
            // are not passed on.
            if (plainBytes == null)
                plainBytes = new byte[0];
            else
                plainBytes = (byte[])plainBytes.Clone();

            var checksum = CreateChecksum(_signingChecksumAlgorithm, plainBytes);

            // With cipher None the signature is the digest alone.
            if (this.CipherAlgorithm.Name == CipherName.None)
            {
                // only checksum requested
                return checksum;
            }
            return ProcessBytes(checksum);
        }

        private byte[] CreateChecksum(string digestAlgorithm, byte[] input)
        {
            return _digestUtilitiesWrapper.CalculateDigest(digestAlgorithm, input);
        }

        #endregion

        #region Encryption engine


        private void CreateCipher()
        {
            // Security provider are stateless
            if (_cipher == null)
                _cipher = _cryptoSupport.CreateSymmetricCipher(this.CipherAlgorithm);
        }

        private void InitiateCipher()
        {
            ICipherParameters parameters = null;
            _protectedMemory.SafeUnprotect(_protectedKey, PROTECT_SCOPE, () =>
            {
                // The key parameter takes the whole padded buffer, so a 24-byte key reaches the
                // cipher as 32 bytes, the last 8 of them zero.
                parameters = new KeyParameter(_protectedKey);
            });

            // clone the iv to protect from malicious modifications
            byte[] initializationVector = new byte[0];
            _protectedMemory.SafeUnprotect(_protectedIv, PROTECT_SCOPE, () =>
            {
                // Copies only the real IV bytes into a new array, so the cipher never holds the
                // stored buffer.
                initializationVector = new byte[_ivLength]; // the length of the iv will tell us what is encrypted
                Array.Copy(_protectedIv, initializationVector, _ivLength);
            });

            // only use IV if effectively used by chosen mode
            if (this.CipherAlgorithm.Mode != CipherMode.None && this.CipherAlgorithm.NeedsInitializationVector)
            {
                parameters = new ParametersWithIV(parameters, initializationVector);
            }

            // Always initialized for encryption; nothing here decrypts a signature.
            _cipher.Init(true, parameters);
        }

        /// <summary>
        /// Encrypt/decrypt without additions
        /// </summary>
        private byte[] ProcessBytes(byte[] input)
        {
            try
            {
                if (!Initialized) { throw new InvalidOperationException("Cannot create logfile signature without the secrets key being initialized!"); }
                if (input == null) { input = new byte[0]; }

                byte[] output;
                // The lock covers cipher creation, initialization and processing, since all three
                // share _cipher.
                lock (_lockObject)
                {
                    CreateCipher();
                    InitiateCipher();

                    int outputSize = _cipher.GetOutputSize(input.Length);
                    output = new byte[outputSize];
                    int length = _cipher.ProcessBytes(input, 0, input.Length, output, 0);
                    length += _cipher.DoFinal(output, length);

                    // GetOutputSize may overstate the bytes written, so the result is trimmed to
                    // the count that ProcessBytes and DoFinal report.
                    if (length < outputSize)
                    {
                        byte[] temp = new byte[length];
                        Array.Copy(output, temp, length);
                        output = temp;
                    }
                }

                return output;
            }
            catch (Exception e)
            {
                // Errors are logged and then rethrown unchanged.
                _log.Error("When creating logfile signature: ", e);
                throw;
            }
        }


        #endregion
    }
}
