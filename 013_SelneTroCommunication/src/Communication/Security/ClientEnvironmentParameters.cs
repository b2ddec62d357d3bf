/*
 * Splits a browser user-agent string into device, operating system, OS version and browser text,
 * using static compiled regexes; the IP is stored as given. The first constructor does all the
 * parsing, and `findOsVersion` with its helpers handles the version part. The second constructor
 * copies ready values and leaves `OsVersion` null. Each property falls back to "Default" or
 * "Unknown" when nothing matches.
 */
using System;
using System.Text.RegularExpressions;

namespace SelneTro.Communication.Communication.Security
{
    public class ClientEnvironmentParameters
    {
        /// <summary>
        /// Matches a run of digits and dots, e.g. "58.0.3029" in "Chrome/58.0.3029".
        /// </summary>
        private const string VNO = @"(\d|\.)+";
        private static readonly Regex _osRegex = new Regex(@"Windows|Mac OS X|Linux", RegexOptions.Compiled);
        private static readonly Regex _deviceRegex = new Regex(@"iPad|iPhone", RegexOptions.Compiled);
        /// <summary>
        /// The leading greedy `.*` makes the capture start at the rightmost place where an
        /// alternative matches. The whole string is replaced by group 1, e.g. "Chrome/58.0", "MSIE
        /// 9.0", "Version/10.1" or "Trident/7.0; rv:11.0".
        /// </summary>
        private static readonly Regex _browserRegex = new Regex(@"^.*(Chrome/" + VNO + @"|Firefox/" + VNO + @"|MSIE\s" + VNO + @"|Version/" + VNO + @"|Trident/" + VNO + @";\srv:" + VNO + @").*$", RegexOptions.Compiled);
        private static readonly Regex _windowsOperatingSystemRegex = new Regex(@"^.*Windows NT ((\d|\.)+).*$", RegexOptions.Compiled);
        /// <summary>
        /// Captures everything after "Linux " up to the next ")".
        /// </summary>
        private static readonly Regex _linuxOperatingSystemRegex = new Regex(@"^.*Linux ([^)]*).*$", RegexOptions.Compiled);
        private static readonly Regex _macOperatingSystemRegex = new Regex(@"^.* Mac OS X ((\d|\.)+).*$", RegexOptions.Compiled);

        public ClientEnvironmentParameters(string userAgent, string ip)
        {
            Ip = ip;
            Match m = _deviceRegex.Match(userAgent);
            // Only iPad or iPhone are recognised; any other device becomes "Default".
            Device = m.Success ? m.Value : "Default";
            // The leftmost of Windows, Mac OS X or Linux in the string wins.
            Os = _osRegex.Match(userAgent).Success ? _osRegex.Match(userAgent).Value : "Unknown";
            OsVersion = findOsVersion(userAgent);
            // `Regex.Replace` returns the input unchanged when there is no match, so the equality
            // test below detects an unknown browser.
            String browser = _browserRegex.Replace(userAgent, "$1");
            if (browser.Equals(userAgent))
            {
                Browser = "Unknown";
            }
            else
            {
                // "Trident/7.0; rv:11.0" becomes "MSIE 11.0", taking everything after "rv:". If
                // "rv:" is absent, Browser stays "MSIE ".
                if (browser.Contains("Trident"))
                {
                    Browser = "MSIE ";
                    int i = browser.IndexOf("rv:", StringComparison.Ordinal);
                    if (i > 1)
                    {
                        Browser += browser.Substring(i + 3);
                    }
                }
                else
                {
                    // "Version/10.1" becomes "Safari 10.1" and "Chrome/58.0" becomes "Chrome
                    // 58.0".
                    Browser = browser.Replace("Version", "Safari").Replace("/", " ");
                }
            }
        }
        
        public string Device { get; private set; }
        public string Os { get; private set; }
        public string OsVersion { get; private set; }
        public string Browser { get; private set; }
        public string Ip { get; private set; }

        /// <summary>
        /// Checks Windows, then Linux, then Mac; the first regex that matches decides, so a string
        /// matching two of them gets the earlier one's version.
        /// </summary>
        private string findOsVersion(string userAgent)
        {
            if (isWindowsOs(userAgent))
            {
                return getOsVersion(_windowsOperatingSystemRegex.Match(userAgent));
            }

            if (isLinuxOs(userAgent))
            {
                return getOsVersion(_linuxOperatingSystemRegex.Match(userAgent));
            }

            if (isMacOs(userAgent))
            {
                return getOsVersion(_macOperatingSystemRegex.Match(userAgent));
            }

            return "Unknown";
        }

        private bool isWindowsOs(string userAgent)
        {
            return _windowsOperatingSystemRegex.Match(userAgent).Success;
        }

        private bool isLinuxOs(string userAgent)
        {
            return _linuxOperatingSystemRegex.Match(userAgent).Success;
        }

        private bool isMacOs(string userAgent)
        {
            return _macOperatingSystemRegex.Match(userAgent).Success;
        }

        /// <summary>
        /// Called only after the matching `is…Os` check succeeded, so group 1 holds the captured
        /// version text.
        /// </summary>
        private string getOsVersion(Match operatingSystemVersionMatch)
        {
            if (operatingSystemVersionMatch.Groups.Count > 1)
            {
                return operatingSystemVersionMatch.Groups[1].Value;
            }
            return "Unknown";
        }

        /// <summary>
        /// Skips all parsing; `OsVersion` is not set and stays null.
        /// </summary>
        public ClientEnvironmentParameters(string device, string os, string browser, string ip)
        {
            Ip = ip;
            Device = device;
            Os = os;
            Browser = browser;
        }
    }
}
