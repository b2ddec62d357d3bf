/*
 * Computes a log checksum by handing the input bytes and the algorithm name fixed at construction
 * to the digest utilities wrapper.
 */
using SelneTro.Common.Security.Cryptography;
using SelneTro.Logging;

namespace SelneTro.Common.Security.Logging
{
    public class LoggingChecksumAlgortihm : ILoggingChecksumAlgortihm
    {
        private readonly string _checksumAlgorithm;
        private readonly IDigestUtilitiesWrapper _digestUtilitiesWrapper;
        public LoggingChecksumAlgortihm(IDigestUtilitiesWrapper digestUtilitiesWrapper, string checksumAlgorithm)
        {
            _digestUtilitiesWrapper = digestUtilitiesWrapper;
            _checksumAlgorithm = checksumAlgorithm;
        }

        /// <summary>
        /// Every call uses the same algorithm name, for example SHA-1 when built by the log setup
        /// class.
        /// </summary>
        public byte[] Digest(byte[] input)
        {
            return _digestUtilitiesWrapper.CalculateDigest(_checksumAlgorithm, input);
        }
    }
}
