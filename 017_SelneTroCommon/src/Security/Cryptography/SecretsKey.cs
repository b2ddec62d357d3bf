/*
 * A symmetric CryptoKey that can be stored in an X.509 certificate. AttachToCertificate
 * RSA-encrypts the raw key and the algorithm name with a public key and adds them as two
 * non-critical extensions. RetrieveKeyFrom reverses this with the certificate's private key and
 * fills a KeyContainer. The constructor uses the container's algorithm when one is set; otherwise
 * it first recovers both key and algorithm from the certificate. The key bytes stay under in-place
 * memory protection for the whole process, are unprotected only briefly under _lockObject, and
 * every certificate operation runs inside WrapLog.
 */
using System;
using System.Linq;
using System.Reflection;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using Org.BouncyCastle.Crypto;
using Org.BouncyCastle.Crypto.Paddings;
using SelneTro.Common.Security.Certificates;
using SelneTro.Common.Logging;
using SelneTro.Communication.Security;
using SelneTro.Communication.Security.Certificates;
using SelneTro.Communication.Security.Exceptions;
using SelneTro.Logging;

namespace SelneTro.Common.Security.Cryptography
{

    [CLSCompliant(false)]
    public class SecretsKey : CryptoKey, ISecretsKey
    {
        private readonly IQSLog _secretsLog;
        private const MemoryProtectionScope PROTECT_SCOPE = MemoryProtectionScope.SameProcess;

        /// <summary>
        /// Read once through reflection so that every logger this class creates names SecretsKey as
        /// its source.
        /// </summary>
        private static readonly Type _declaringType = MethodBase.GetCurrentMethod().DeclaringType;

        public SecretsKey(SecretsUtilities utils, KeyContainer keyContainer)
            : base(utils, keyContainer.Algorithm ?? RetrieveKeyFrom(utils, keyContainer).Algorithm, keyContainer.PlainTextKey)
        {
            _secretsLog = GetSecretsLog(utils);
        }

        private static IQSLog GetSecretsLog(SecretsUtilities utils)
        {
            return utils._logManager
                .GetLogger(Facility.CryptoOther, _declaringType);
        }

        internal static KeyContainer RetrieveKeyFrom(SecretsUtilities utils, KeyContainer keyContainer)
        {

            return GetSecretsLog(utils).WrapLog("retrieving symmetric key from cert", delegate
            {
                IDotNetCert cert = keyContainer.Cert;

                ICryptoSupport cryptoSupport = utils._cryptoSupport;
                ICipherParameters privateKey = cryptoSupport.GetPrivateKey(cert);

                IAsymmetricBlockCipher decryptor = cryptoSupport.CreateAsymmetricCipher();
                // false initialises the engine for decryption with the certificate's private key.
                decryptor.Init(false, privateKey);

                byte[] algorithmName = RetrieveExtension(cert, decryptor, "1.3.6.1.5.5.7.13.2", "algorithm");
                // The name is decoded with the inherited Encoding and parsed back by
                // CipherAlgorithm, so it has to accept the text that Algorithm.ToString wrote in
                // AttachToCertificate.
                ICipherAlgorithm algorithm = new CipherAlgorithm(Encoding.GetString(algorithmName));
                byte[] keyBytes = RetrieveExtension(cert, decryptor, "1.3.6.1.5.5.7.13.1", "data");
                // SetContents changes the container the caller passed in, and that same instance
                // is returned.
                keyContainer.SetContents(keyBytes, algorithm);
                return keyContainer;

            });

        }

        private static byte[] RetrieveExtension(IDotNetCert cert, IAsymmetricBlockCipher cipher, string oid, string extDescr)
        {
            var extension = cert.Extensions[oid];
            if (extension == null)
                throw new SafeSecureException("Symmetric key " + extDescr + " extension doesn't exist at oid '" + oid + "' on certificate " + cert);
            var bytes = ConversionUtilities.ExtensionToBytes(extension);
            // The whole extension is decrypted as a single RSA block, so its value must fit within
            // the modulus of the certificate key.
            return cipher.ProcessBlock(bytes, 0, bytes.Length);
        }

        public void AttachToCertificate(ICertGeneratorWrapper certGenerator, ICipherParameters publicKey)
        {

            _secretsLog.WrapLog("attaching key to certificate", delegate
            {
                IAsymmetricBlockCipher encryptor = _cryptoSupport.CreateAsymmetricCipher();
                encryptor.Init(true, publicKey);

                byte[] encryptedKey;

                lock (_lockObject)
                {
                    // Initialized is tested inside the lock, so the test and the use of _key form
                    // one step for anything else that holds _lockObject.
                    if (!Initialized)
                        throw new InvalidOperationException("Cannot attach non-initialized secrets key to certificate");

                    try
                    {
                        _protectedMemory.Unprotect(_key, PROTECT_SCOPE);
                        encryptedKey = encryptor.ProcessBlock(_key, 0, _key.Length);
                    }
                    finally
                    {
                        _protectedMemory.Protect(_key, PROTECT_SCOPE);
                    }

                }

                // Runs outside the lock because it does not touch _key. The same engine encrypts a
                // second block, which has to fit within the RSA modulus.
                byte[] encryptedAlgorithmName = Encoding.GetBytes(Algorithm.ToString());
                byte[] algorithmOut = encryptor.ProcessBlock(encryptedAlgorithmName, 0, encryptedAlgorithmName.Length);

                // false marks the extension as non-critical. These two OIDs must match the ones
                // RetrieveKeyFrom reads.
                certGenerator.AddExtension(
                    "1.3.6.1.5.5.7.13.1",
                    false,
                    ConversionUtilities.FromByteToExtensionValue(encryptedKey)
                    );
                certGenerator.AddExtension(
                    "1.3.6.1.5.5.7.13.2",
                    false,
                    ConversionUtilities.FromByteToExtensionValue(algorithmOut)
                    );

            });
        }
    }
}
