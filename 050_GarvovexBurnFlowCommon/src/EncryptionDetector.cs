using System;
using System.IO;
using System.Linq;
using Garvovex.Burn.Common.Constants;
using Garvovex.Burn.Common.Interfaces;

namespace Garvovex.Burn.Flow.Common
{
    /// <summary>
    /// Reads how a PostgreSQL database authenticates from the method column of the host lines in
    /// its pg_hba.conf.
    /// </summary>
    public class EncryptionDetector : IEncryptionDetector
    {
        public bool EncryptionIsMd5(string postgresDBdir)
        {
            return HostMethods(postgresDBdir).Contains("md5");
        }

        public bool EncryptionIsTrust(string postgresDBdir)
        {
            return HostMethods(postgresDBdir).Contains("trust");
        }

        private static string[] HostMethods(string postgresDBdir)
        {
            return File.ReadAllLines(Path.Combine(postgresDBdir, FileConstants.PG_HBA_CONF_FILE_NAME))
                .Select(line => line.Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries))
                .Where(fields => fields.Length >= 5 && fields[0].StartsWith("host", StringComparison.Ordinal))
                .Select(fields => fields[4].ToLowerInvariant())
                .ToArray();
        }
    }
}
