/*
 * Supplies BouncyCastle building blocks. It generates keys for an ICipherAlgorithm and reads
 * public and private key parameters from a certificate. It also creates asymmetric and buffered
 * symmetric ciphers and computes checksums, and it names the signature and checksum algorithms and
 * their lengths.
 */
namespace SelneTro.Common.Security.Cryptography
{
    using SelneTro.Communication.Security.Certificates;
    using Org.BouncyCastle.Crypto;

    public interface ICryptoSupport
    {
        int SignatureBitLength { get; }

        string SignatureAlgorithm { get; }

        string ChecksumAlgorithm { get; }

        int ChecksumLength { get; }

        byte[] GenerateKey(ICipherAlgorithm algorithm);

        ICipherParameters GetPrivateKey(IDotNetCert cert);

        IAsymmetricBlockCipher CreateAsymmetricCipher();

        IBufferedCipher CreateSymmetricCipher(ICipherAlgorithm algorithm);

        byte[] CalculateChecksum(byte[] input);

        ICipherParameters GetPublicKey(IDotNetCert certificate);
    }
}
