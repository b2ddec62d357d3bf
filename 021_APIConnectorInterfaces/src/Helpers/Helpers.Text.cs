using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using System.Text.RegularExpressions;
using APIConnectorInterfaces.Interfaces;

namespace APIConnectorInterfaces
{
    public static partial class Helpers
    {
        public static partial class Security
        {
            /// <summary>
            /// SHA-256 of the UTF-8 text, as lower-case hex.
            /// </summary>
            public static string Hash(string s)
            {
                using (var sha = SHA256.Create())
                {
                    // A null s throws before hashing. The result is always 64 hex characters.
                    return ToHex(sha.ComputeHash(Encoding.UTF8.GetBytes(s)));
                }
            }

            internal static string ToHex(byte[] bytes)
            {
                // "x2" pads each byte to two lower-case digits, so 0x0A gives "0a" and the text is
                // twice as long as the array.
                return string.Concat(bytes.Select(b => b.ToString("x2")));
            }

            private const string NonceChars = "ABCDEFGHIJKLMNOPQRSTUVWXYZabcdefghijklmnopqrstuvwxyz0123456789";

            public static string GenerateNonce(int length)
            {
                var bytes = RandomBytes(length);
                // Each random byte picks one of the 62 characters by remainder, so the nonce has
                // exactly length characters.
                return new string(bytes.Select(b => NonceChars[b % NonceChars.Length]).ToArray());
            }

            /// <summary>
            /// A PKCE (RFC 7636) verifier and its S256 challenge, both base64url without padding.
            /// </summary>
            public static (string verifier, string challenge) GeneratePkceCodeVerifierAndChallenge()
            {
                // 32 bytes encode to 44 base64 characters with one "=", so the verifier is 43
                // characters once the padding goes.
                var verifier = Base64Url(RandomBytes(32));
                using (var sha = SHA256.Create())
                {
                    // The challenge hashes the verifier text, not the random bytes. The verifier
                    // is base64url, so its ASCII and UTF-8 bytes are the same.
                    return (verifier, Base64Url(sha.ComputeHash(Encoding.ASCII.GetBytes(verifier))));
                }
            }

            private static byte[] RandomBytes(int length)
            {
                // A length of 0 gives an empty array and so an empty nonce. A negative length
                // throws here.
                var bytes = new byte[length];
                using (var rng = RandomNumberGenerator.Create())
                {
                    rng.GetBytes(bytes);
                }
                return bytes;
            }

            private static string Base64Url(byte[] bytes)
            {
                // Dropping "=" and swapping "+" and "/" for "-" and "_" turns standard base64 into
                // base64url.
                return Convert.ToBase64String(bytes).TrimEnd('=').Replace('+', '-').Replace('/', '_');
            }
        }

        public static partial class Parsing
        {
            public static string FormatToPointDecimal(double d)
            {
                // The invariant culture always writes "." as the decimal separator, so 1.5 gives
                // "1.5" on every machine.
                return d.ToString(CultureInfo.InvariantCulture);
            }

            public static bool TryParseStandardDouble(string s, out double d)
            {
                // Float allows white space, a sign, a decimal point and an exponent, but no
                // thousands separator, so "1,000" fails.
                return double.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out d);
            }

            /// <summary>
            /// Reads yyyy-MM-dd, optionally with a time, in the invariant culture.
            /// </summary>
            public static DateTime ParseStandardDateString(string s)
            {
                // Throws FormatException when s cannot be read. A date without a time gets
                // midnight.
                return DateTime.Parse(s, CultureInfo.InvariantCulture, DateTimeStyles.AllowWhiteSpaces);
            }
        }

        public static partial class Files
        {
            public static FileStream GetFileStreamEvenIfOpen(string path)
            {
                // Sharing ReadWrite and Delete lets the open succeed while another process has the
                // file open for writing or deletion.
                return new FileStream(path, FileMode.Open, FileAccess.Read, FileShare.ReadWrite | FileShare.Delete);
            }

            public static byte[] ReadFileEvenIfOpen(string path)
            {
                using (var stream = GetFileStreamEvenIfOpen(path))
                using (var ms = new MemoryStream())
                {
                    stream.CopyTo(ms);
                    return ms.ToArray();
                }
            }

            public static string ReadTextFileEvenIfOpen(string path)
            {
                // The reader closes the file stream when it is disposed.
                using (var reader = new StreamReader(GetFileStreamEvenIfOpen(path)))
                {
                    return reader.ReadToEnd();
                }
            }

            /// <summary>
            /// Reads UTF-8 text from stream, stopping after maxBytes bytes or when the user cancels.
            /// </summary>
            public static string ReadFileToText(Stream stream, long maxBytes, IProgress progress)
            {
                var ms = new MemoryStream();
                var buffer = new byte[81920];
                int read;
                // Each read is capped at the bytes left under maxBytes, so the result never
                // exceeds it. Cancellation is checked before each read, and whatever was read is
                // still returned. A maxBytes of 0 or less reads nothing.
                while (ms.Length < maxBytes && !progress.Cancelled && (read = stream.Read(buffer, 0, (int)Math.Min(buffer.Length, maxBytes - ms.Length))) > 0)
                {
                    ms.Write(buffer, 0, read);
                    progress.Set(0, 0, $"Read {ms.Length} bytes");
                }
                return Encoding.UTF8.GetString(ms.ToArray()).RemoveBom();
            }
        }

        public static partial class StringHelpers
        {
            public static string GetValueOrCensoredValue(string key, string value)
            {
                // Keys are compared without regard to case.
                return CONSTS.SENSITIVE_PARAMS.Any(p => p.Equals(key, StringComparison.OrdinalIgnoreCase)) ? CONSTS.SENSITIVE_PARAM_VALUE_PLACEHOLDER : value;
            }

            /// <summary>
            /// Replaces the values of the query parameters named in CONSTS.SENSITIVE_PARAMS.
            /// </summary>
            public static string CensorCommonSensitiveUrlParams(string url)
            {
                // The name is unescaped only for the check and is written back as it stood. Only
                // the value after "=" is replaced, up to the next "&" or "#". A parameter without
                // "=" is left unchanged.
                return url == null ? null : Regex.Replace(url, @"([?&])([^=&#]+)=([^&#]*)", m => m.Groups[1].Value + m.Groups[2].Value + "=" + GetValueOrCensoredValue(Uri.UnescapeDataString(m.Groups[2].Value), m.Groups[3].Value));
            }
        }
    }
}
