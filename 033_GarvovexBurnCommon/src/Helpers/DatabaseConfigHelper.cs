/*
 * Reads PostgreSQL configuration files to decide whether the database listens on a given address,
 * accepts connections from it, and avoids trust or password authentication on host lines. File
 * reads go through IFileSystemManager and notes go to IBurnLogger. Address matching first compares
 * a pg_hba.conf address field with the target as text, then as an IPv4 or IPv6 CIDR range by
 * masking both addresses with a prefix mask and comparing their bytes. Parse failures are logged
 * and count as no match.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using Garvovex.Burn.Common.Constants;
using Garvovex.Burn.Common.Interfaces;

namespace Garvovex.Burn.Common.Helpers
{
    public class DatabaseConfigHelper : IDatabaseConfigHelper
    {
        private IFileSystemManager _fileSystemManager;
        private IIpAddressValidator _ipAddressValidator;
        private IBurnLogger _logger;

        public DatabaseConfigHelper(IFileSystemManager fileSystemManager, IIpAddressValidator ipAddressValidator,
            IBurnLogger logger)
        {
            _fileSystemManager = fileSystemManager;
            _ipAddressValidator = ipAddressValidator;
            _logger = logger;
        }

        public bool DatabaseListensOn(string postgresPath, string target)
        {
            var existingPostgreSqlConfigFile = postgresPath + "\\" + FileConstants.POSTGRESQL_CONF_FILE_NAME;
            // Only a line that starts exactly with listen_addresses counts, so a commented-out or
            // indented setting is treated as missing; errors reading the file occur outside the
            // try and reach the caller.
            var listenAddressesLine = _fileSystemManager.ReadAllLines(existingPostgreSqlConfigFile)
                .FirstOrDefault(x => x.StartsWith("listen_addresses"));

            if (string.IsNullOrEmpty(listenAddressesLine))
            {
                _logger.AppendToLog("listen_addresses could not be found in postgresql.conf");
                return false;
            }

            try
            {
                var list = Regex.Match(listenAddressesLine, "'.*'").Value.Trim('\'').Split(',');
                if (list.Any(x => x.Trim().Equals("*")
                                  || target.Equals(x.Trim(), StringComparison.InvariantCultureIgnoreCase)))
                {
                    return true;
                }
            }
            catch
            {
                _logger.AppendToLog("Invalid listen_addresses");
                return false;
            }

            return false;
        }

        public bool DatabaseAcceptsConnectionsFrom(string postgresPath, string target)
        {
            var existingHbaFile = postgresPath + "\\" + FileConstants.PG_HBA_CONF_FILE_NAME;
            // Lines starting with # and empty lines are dropped; a line indented before its # is
            // kept and goes through the parse below.
            var ranges = _fileSystemManager.ReadAllLines(existingHbaFile).Where(
                x => !x.StartsWith("#") && !string.IsNullOrEmpty(x));

            // The fourth whitespace-separated field is read as the address; a line with fewer
            // fields, or one that cannot be parsed, throws and is treated as not matching.
            return ranges.Any(x =>
            {
                try
                {
                    return RangeMatches(target, x.Split(new char[0], StringSplitOptions.RemoveEmptyEntries)[3]);
                }
                catch
                {
                    _logger.AppendToLog("Could not parse IP range");
                    return false;
                }
            });
        }

        /// <summary>
        /// Returns false when any line starting with host, which includes hostssl and hostnossl,
        /// contains trust or password in any letter case, even inside a database or user name. It
        /// returns true when there are no such lines, and also when reading the file fails.
        /// </summary>
        public bool DatabaseEncryptionMethod(string existingPostgreSqlConfigFile, string allowedEncryptionMethod)
        {
            try
            {
                _logger.AppendToLog("Checking database host settings in '" + existingPostgreSqlConfigFile + "'.");

                var dbHostSettingsList = _fileSystemManager.ReadAllLines(existingPostgreSqlConfigFile);
                var dbHostSettingLines = dbHostSettingsList.FindAll(x => x.StartsWith("host"));
                if (!dbHostSettingLines.Any())
                {
                    _logger.AppendToLog("No database host settings found.");
                    return true;
                }

                foreach (var dbHostSettingsLine in dbHostSettingLines)
                {
                    if (dbHostSettingsLine.ToLower().Contains("trust") ||
                        dbHostSettingsLine.ToLower().Contains("password"))
                    {
                        _logger.AppendToLog("Found database encryption method 'trust' or 'password'.");
                        return false;
                    }
                }
            }
            catch
            {
                _logger.AppendToLog(
                    "Error when trying to read database host settings. Cannot check database encryption settings before doing upgrade.");
            }
            return true;
        }

        /// <summary>
        /// Text equality is tried first and is the only way an entry without a /prefix can match;
        /// otherwise a missing prefix on an address entry makes the range methods throw, which
        /// DatabaseAcceptsConnectionsFrom logs as a parse failure.
        /// </summary>
        private bool RangeMatches(string ip, string ipRange)
        {
            if (ip.Equals(ipRange, StringComparison.InvariantCultureIgnoreCase))
            {
               return true;
            }

            return IpInRange(ip, ipRange);
        }

        private bool IpInRange(string ip, string ipRange)
        {
            var split = ipRange.Split('/');

            // A miss in the IPv4 branch falls through to the IPv6 check instead of returning at
            // once.
            if (_ipAddressValidator.Ipv4FormatIsValid(ip) && _ipAddressValidator.Ipv4FormatIsValid(split[0]))
            {
                if (ipRange.Equals("0.0.0.0/0")) { return true; }

                if (InV4Range(ip, ipRange)) {return true; }
            }

            if (_ipAddressValidator.Ipv6FormatIsValid(ip) && _ipAddressValidator.Ipv6FormatIsValid(split[0]))
            {
                if (ipRange.Equals("::0/0") || ipRange.Equals("::/0")) { return true; }

                return InV6Range(ip, ipRange);
            }

            return false;
        }

        private bool InV4Range(string ip, string ipRange)
        {
            var split = ipRange.Split('/');

            if (split[1].Equals("0"))
            {
                return ip.Equals(split[0], StringComparison.InvariantCultureIgnoreCase);
            }

            var address = System.Net.IPAddress.Parse(ip);
            var startIp = System.Net.IPAddress.Parse(split[0]);

            var addressBytes = address.GetAddressBytes();
            var maskBytes = GetMask(4, Convert.ToInt32(split[1]));
            var startAddressBytes = startIp.GetAddressBytes();

            return EqualByteArrays(AndWithMask(addressBytes, maskBytes),
                                   AndWithMask(startAddressBytes, maskBytes));
        }

        private bool InV6Range(string ip, string ipRange)
        {
            var split = ipRange.Split('/');

            // Applies the same rules as InV4Range to 16-byte addresses with a 128-bit mask.
            if (split[1].Equals("0")) { return ip.Equals(split[0], StringComparison.InvariantCultureIgnoreCase); }

            var address = System.Net.IPAddress.Parse(ip);
            var startIp = System.Net.IPAddress.Parse(split[0]);

            var addressBytes = address.GetAddressBytes();
            var maskBytes = GetMask(16, Convert.ToInt32(split[1]));
            var startAddressBytes = startIp.GetAddressBytes();

            return EqualByteArrays(AndWithMask(addressBytes, maskBytes),
                                   AndWithMask(startAddressBytes, maskBytes));
        }

        private static bool EqualByteArrays(byte[] a, byte[] b)
        {
            // Loops over the length of a only; both arguments come from masking addresses of the
            // same family, so their lengths agree.
            for (var i = 0; i < a.Length; i++)
            {
                if (a[i] != b[i])
                {
                    return false;
                }
            }
            return true;
        }

        private static byte[] AndWithMask(IList<byte> array, IList<byte> mask)
        {
            var maskedBytes = new byte[array.Count];

            for (var i = 0; i < array.Count; i++)
            {
                maskedBytes[i] = (byte)(array[i] & mask[i]);
            }
            return maskedBytes;
        }

        /// <summary>
        /// Builds a big-endian netmask of size bytes with the top mask bits set. Bits are set from
        /// the highest BitArray index down, CopyTo packs index i into byte i/8 at bit i%8, and the
        /// final reverse puts the most significant byte first. For size 4 and mask 20, indices 31
        /// to 12 are set, giving bytes 00 F0 FF FF, which reverse to 255.255.240.0. A mask above
        /// 8*size sets all bits; zero or negative sets none.
        /// </summary>
        private static byte[] GetMask(int size, int mask)
        {
            var s = 8*size;

            var masker = new System.Collections.BitArray(s);
            for (var i = s - 1; i >= 0; i--)
            {
                if (mask > 0)
                    masker[i] = true;
                else
                    masker[i] = false;

                mask--;
            }

            var bytes = new byte[size];
            masker.CopyTo(bytes, 0);
            return bytes.Reverse().ToArray();
        }
    }
}
