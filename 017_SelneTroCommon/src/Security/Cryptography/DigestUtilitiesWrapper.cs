using Org.BouncyCastle.Security;

namespace SelneTro.Common.Security.Cryptography
{
    /// <summary>
    /// A thin wrapper with no state of its own, so digest calls can be replaced in tests.
    /// </summary>
    public class DigestUtilitiesWrapper : IDigestUtilitiesWrapper
    {
        /// <summary>
        /// Wrapper to DigestUtilities.CalculateDigest to allow for mocking
        /// </summary>
        /// <param name="algorithm"></param>
        /// <param name="input"></param>
        /// <returns></returns>
        public byte[] CalculateDigest(string algorithm, byte[] input)
        {
            // The algorithm string is handed straight to BouncyCastle, which chooses the digest by
            // that name.
            return DigestUtilities.CalculateDigest(algorithm, input);
        }
    }
}
