/*
 * Provides the cryptographic building blocks for the secrets code through BouncyCastle: fixed
 * signature and checksum settings, random symmetric key generation, an RSA engine, key extraction
 * from certificates, and buffered symmetric ciphers built from an algorithm description.
 * CreateSymmetricCipher builds its result in three layers: the engine first, then a mode wrapper,
 * then optional padding. The name, mode and padding of an ICipherAlgorithm each choose one layer.
 * The four settings properties are virtual, and CalculateChecksum reads ChecksumAlgorithm through
 * its property, so an override in a subclass changes which digest it computes.
 */
using System;
using System.Security.Cryptography;
using Org.BouncyCastle.Crypto;
using Org.BouncyCastle.Crypto.Engines;
using Org.BouncyCastle.Crypto.Modes;
using Org.BouncyCastle.Crypto.Paddings;
using Org.BouncyCastle.Security;
using SelneTro.Communication.Security.Certificates;

namespace SelneTro.Common.Security.Cryptography
{
    public class CryptoSupport : ICryptoSupport
    {
        public virtual int SignatureBitLength
        {
            get
            {
                return 2048;
            }
        }

        public virtual string SignatureAlgorithm
        {
            get
            {
                return "SHA256WITHRSA";
            }
        }

        public virtual string ChecksumAlgorithm
        {
            get
            {
                return "SHA-1";
            }
        }

        public virtual int ChecksumLength
        {
            get
            {
                // Twenty bytes is the 160-bit output of SHA-1 named in ChecksumAlgorithm, so an
                // override of one property needs a matching override of the other.
                return 20;
            }
        }

        public byte[] GenerateKey(ICipherAlgorithm algorithm)
        {
            // The None algorithm gets an empty key and never reaches the generator lookup.
            if (algorithm.Name == CipherName.None)
                return new byte[0];
            // The enum name, for example AES, is the lookup key, so each CipherName member used
            // here must match a generator name that GeneratorUtilities knows.
            var keyGenerator = GeneratorUtilities.GetKeyGenerator(algorithm.Name.ToString());
            // BitStrength is in bits, so 256 gives a 32-byte key.
            keyGenerator.Init(new KeyGenerationParameters(new SecureRandom(), algorithm.BitStrength));
            return keyGenerator.GenerateKey();
        }

        public IAsymmetricBlockCipher CreateAsymmetricCipher()
        {
            // A new engine is returned on each call because Init binds an engine to one key and
            // one direction; SecretsKey inits one for decryption and another for encryption.
            return new RsaBlindedEngine();
        }

        public ICipherParameters GetPrivateKey(IDotNetCert cert)
        {
            // Converts the .NET private key into a BouncyCastle key pair and keeps only the
            // private half.
            return Org.BouncyCastle.Security.DotNetUtilities.GetKeyPair(cert.PrivateKey).Private;
        }

        public ICipherParameters GetPublicKey(IDotNetCert certificate)
        {
            return certificate.PublicKey;
        }

        public IBufferedCipher CreateSymmetricCipher(ICipherAlgorithm algorithm)
        {
            if (null == algorithm)
                throw new ArgumentNullException("algorithm");

            IBlockCipher baseCipher = null;
            IStreamCipher streamCipher = null;
            // The first layer picks the engine; RC4 is the only stream cipher, and it is returned
            // before any block layers are added.
            switch (algorithm.Name)
            {
                case CipherName.AES: baseCipher = new AesFastEngine(); break;
                case CipherName.Blowfish: baseCipher = new BlowfishEngine(); break;
                case CipherName.DESEDE: baseCipher = new DesEdeEngine(); break;
                case CipherName.Twofish: baseCipher = new TwofishEngine(); break;
                case CipherName.IDEA: baseCipher = new IdeaEngine(); break;
                case CipherName.RC4: streamCipher = new RC4Engine(); break;
                case CipherName.None: break;
                default:
                    throw new ArgumentException("Cipher " + algorithm.Name + " not recognised.");
            }

            if (streamCipher != null)
            {
                // A stream cipher has no blocks, so a mode or padding is rejected with an error
                // rather than silently ignored.
                if (algorithm.Mode != CipherMode.None || algorithm.Padding != CipherPadding.None)
                    throw new ArgumentException("Stream cipher " + algorithm.Name + " must have mode and padding == 'None'");
                return new BufferedStreamCipher(streamCipher);
            }

            switch (algorithm.Mode)
            {
                case CipherMode.CBC: baseCipher = new CbcBlockCipher(baseCipher); break;
                case CipherMode.SIC:
                    // GetBlockSize counts bytes, so 16 means 128 bits: AES and Twofish pass, while
                    // Blowfish, DESEDE and IDEA, with 8-byte blocks, throw.
                    if (baseCipher.GetBlockSize() < 16)
                    {
                        throw new ArgumentException("Warning: SIC-Mode can become a twotime-pad if the blocksize of the cipher is too small. Use a cipher with a block size of at least 128 bits (e.g. AES)");
                    }
                    baseCipher = new SicBlockCipher(baseCipher);
                    break;
                case CipherMode.None:
                    break;
                default:
                    throw new ArgumentException("Cipher mode " + algorithm.Mode + " not recognised.");
            }

            IBlockCipherPadding padding = null;
            switch (algorithm.Padding)
            {
                case CipherPadding.None: break;
                case CipherPadding.PKCS7: padding = new Pkcs7Padding(); break;
                default:
                    throw new ArgumentException("Cipher padding " + algorithm.Padding + " not recognised.");
            }

            if (baseCipher == null && algorithm.Name != CipherName.None)
                throw new ArgumentException("Unknown algorithm name/mode/padding: " + algorithm);

            if (padding == null)
                return new BufferedBlockCipher(baseCipher);

            // The padded wrapper adds PKCS7 padding when encrypting and strips it when decrypting;
            // the plain BufferedBlockCipher above leaves block alignment to the caller.
            return new PaddedBufferedBlockCipher(baseCipher, padding);
        }

        public byte[] CalculateChecksum(byte[] input)
        {
            return DigestUtilities.CalculateDigest(ChecksumAlgorithm, input);
        }
    }
}
