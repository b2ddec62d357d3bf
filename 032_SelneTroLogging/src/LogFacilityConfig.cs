/*
 * Per-facility log settings: size, time, checksum, threshold, message length and production flags.
 * They are kept in the Facility-keyed dictionaries that QSLogManagerBase exchanges with its
 * configuration manager. Both Clone methods make a shallow MemberwiseClone copy.
 */
using System;

namespace SelneTro.Logging
{
    public class LogFacilityConfig : ICloneable
    {
        public long MaxFileSize { get; set; }
        public long MaxFileTime { get; set; }
        public bool AddChecksum { get; set; }
        public long SequenceLimit { get; set; }
        public QSLogLevel Threshold { get; set; }
        public int MaxMessageLength { get; set; }
        public bool HasExceptionColumn { get; set; }
        public bool IsProductionLog { get; set; }
        public bool IsProductionAuditLog { get; set; }

        object ICloneable.Clone()
        {
            return MemberwiseClone();
        }

        /// <summary>
        /// Typed Clone beside the explicit ICloneable one, so callers get a LogFacilityConfig
        /// without casting.
        /// </summary>
        public LogFacilityConfig Clone()
        {
            return MemberwiseClone() as LogFacilityConfig;
        }
    }
}
