/*
 * Computes a digest of the input bytes using the algorithm named by the string.
 */
namespace SelneTro.Common.Security.Cryptography
{
    using Org.BouncyCastle.Crypto.Digests;
    using Org.BouncyCastle.Security;

    public interface IDigestUtilitiesWrapper
    {
        byte[] CalculateDigest(string algorithm, byte[] input);
    }
}
