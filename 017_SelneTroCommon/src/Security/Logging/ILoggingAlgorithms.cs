using SelneTro.Logging;

namespace SelneTro.Common.Security.Logging
{
    /// <summary>
    /// Signs log files.
    /// </summary>
    public interface ILoggingSignatureAlgortihm : IDigestAlgorithm
    {
    }

    /// <summary>
    /// Checksums log rows.
    /// </summary>
    public interface ILoggingChecksumAlgortihm : IDigestAlgorithm
    {
    }

    /// <summary>
    /// Resolving it hands the log signature and checksum algorithms to the log manager.
    /// </summary>
    public interface ISetupLogFileSecurityAlgorithms
    {
    }
}
