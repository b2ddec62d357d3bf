/*
 * Computes a digest of a byte array and returns the digest bytes.
 */
namespace SelneTro.Logging
{
    public interface IDigestAlgorithm
    {
        byte[] Digest(byte[] input);
    }
}
