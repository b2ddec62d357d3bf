/*
 * Static helpers shared across the engine. It provides two AES encryptors that are built once on
 * first use, one for user settings and one for connector settings. It renders an error XML element
 * as HTML through an XSL template held in resources, and keeps the compiled transform in static
 * fields between calls. It cleans cell text for tab- or comma-separated output, turns a DataTable
 * into tab-separated text, and reads the link timestamp from an assembly file's PE header.
 */
using System;
using System.Text;
using System.Xml.Linq;
using System.Xml.Xsl;
using APIConnectorInterfaces;
using System.Linq;
using System.Xml;
using System.IO;
using System.Data;
using System.IO.Compression;
using APIConnectorInterfaces.Interfaces.Connector_Interfaces;
using APIConnectorInterfaces.Interfaces.Connector_Services;
using APIConnectorInterfaces.Qwc;
using static APIConnectorInterfaces.Helpers;

namespace APIConnectorEngine.Dalnebex
{
    public class QwcHelpers
    {
        private static readonly string UserSettingsKey =
            "<USER_SETTINGS_KEY>";

        private static readonly string ConnectorSettingsKey =
            "<CONNECTOR_SETTINGS_KEY>";

        /// <summary>
        /// Lazy defers each AesEncryption until the first Get call. In its default thread-safe
        /// mode, Lazy builds each instance once, so every caller shares the same encryptor.
        /// </summary>
        private static readonly Lazy<IEncryptor> UserSettingsEncryptor = new Lazy<IEncryptor>(() => new AesEncryption(UserSettingsKey));
        private static readonly Lazy<IEncryptor> ConnectorSettingsEncryptor = new Lazy<IEncryptor>(() => new AesEncryption(ConnectorSettingsKey));

        public static IEncryptor GetUserSettingsEncryptor()
        {
            return UserSettingsEncryptor.Value;
        }

        public static IEncryptor GetConnectorSettingsEncryptor()
        {
            return ConnectorSettingsEncryptor.Value;
        }

        /// <summary>
        /// Encrypts a value of the encrypted user settings file with the user settings key.
        /// </summary>
        public static string MasterEncrypt(string value)
        {
            // MasterEncrypt and MasterDecrypt go through the same user-settings encryptor, so each
            // decrypts what the other produced.
            return GetUserSettingsEncryptor().Encrypt(value);
        }

        public static string MasterDecrypt(string value)
        {
            return GetUserSettingsEncryptor().Decrypt(value);
        }

        internal static string XslError2Html(XElement xmlString, string pageTitle = "")
        {
            try
            {
                var generatedDoc = new XDocument();
                // Copying the element keeps the caller's XElement free of the newline markers
                // written below.
                var errorElement = new XElement(xmlString);
                var exceptionElement = errorElement.Element("Exception");
                if (exceptionElement != null)
                {
                    // Environment.NewLine and CRLF are replaced before a lone CR or LF, so each
                    // pair becomes one marker. Done the other way, "a\r\nb" would become
                    // "a\r[NEWLINE]b" and then "a[NEWLINE][NEWLINE]b". The markers carry line
                    // breaks through the transform and become <br /> at the end.
                    exceptionElement.Value = exceptionElement.Value.Replace(Environment.NewLine, "[NEWLINE]");
                    exceptionElement.Value = exceptionElement.Value.Replace("\r\n", "[NEWLINE]");
                    exceptionElement.Value = exceptionElement.Value.Replace("\r", "[NEWLINE]");
                    exceptionElement.Value = exceptionElement.Value.Replace("\n", "[NEWLINE]");
                }
                var xslTemplateAsTextCopyForModification = Properties.Resources.DalnebexErrorEmailXSL;

                // The base URL is resolved on every call, so a changed URL or title changes the
                // template text and makes the cached transform reload.
                xslTemplateAsTextCopyForModification = xslTemplateAsTextCopyForModification.Replace("[LOGO_PATH]",
                    APIConnectorInterfaces.Helpers.Injected.BaseUrlResolver.Invoke() + "/themes/default/logo.svg");

                xslTemplateAsTextCopyForModification = xslTemplateAsTextCopyForModification.Replace("[CONSTS.ProductName]", CONSTS.ProductName);
                if (String.IsNullOrEmpty(pageTitle)) //if it's empty or null, update it so we have something to display.
                {
                    pageTitle = CONSTS.ProductName + " Status";
                }

                    xslTemplateAsTextCopyForModification = xslTemplateAsTextCopyForModification.Replace("[PAGE_TITLE]", pageTitle);
    
                using (XmlWriter writer = generatedDoc.CreateWriter())
                {
                    // The compiled transform is cached in a static field and loaded again when
                    // this call's placeholder text (logo path, title) differs from the cached
                    // one. Nothing locks the lazy set-up.
                    if (_xsl == null || _xslTemplateText != xslTemplateAsTextCopyForModification)
                    {
                        // The true argument is XslCompiledTransform's enableDebug flag.
                        // Prohibiting DTDs makes Load throw if the template text contains one.
                        _xsl = new XslCompiledTransform(true);
                        var readerSettings = new XmlReaderSettings
                        {
                            DtdProcessing = DtdProcessing.Prohibit,
                        };

                        _xsl.Load(XmlReader.Create(new StringReader(xslTemplateAsTextCopyForModification), readerSettings));
                        _xslTemplateText = xslTemplateAsTextCopyForModification;
                    }

                    try
                    {
                        _xsl.Transform(errorElement.CreateReader(), writer);
                    }
                    catch (InvalidOperationException)
                    {
                        // Reload in case the issue is we're missing a subelement for NoSrcApps 
                        // or other things defined in the xsl file..(v. rare).
                        var readerSettings = new XmlReaderSettings
                        {
                            DtdProcessing = DtdProcessing.Prohibit,
                        };

                        // The retry reloads the same template text and transforms once more; a
                        // second InvalidOperationException falls through to the outer catch.
                        _xsl.Load(XmlReader.Create(new StringReader(xslTemplateAsTextCopyForModification), readerSettings));

                        _xsl.Transform(errorElement.CreateReader(), writer);
                    }
                }


                string errorEmailXmlForSupport = generatedDoc.ToString();
                // "[NEWLINE]" holds no XML special characters, so it passes through the transform
                // and ToString unchanged and only here turns into literal <br /> tags.
                return errorEmailXmlForSupport.Replace("[NEWLINE]", "<br />");
            }
            catch (Exception ex)
            {
                // Any failure still yields a string. The input XML is HTML-encoded, and the
                // exception text is appended as it is.
                return $"Error converting {Web.HtmlEncode(xmlString.ToString())} to HTML ({ex})";
            }
        }
        
        /// <summary>
        /// Tabs are removed, and CRLF, LF and CR become spaces, according to the constants below.
        /// For example, "a\tb\r\nc" becomes "ab c". A null text throws at the first Contains.
        /// </summary>
        internal static string CleanUpCellForTSVFile(string text)
        {
            if (text.Contains("\t"))
            {
                text = text.Replace("\t", TAB_REPLACEMENT);
            }
            if (text.Contains("\r\n"))
            {
                text = text.Replace("\r\n", RN_REPLACEMENT);
            }
            //wierd cases
            if (text.Contains("\n"))
            {
                text = text.Replace("\n", N_REPLACEMENT);
            }
            if (text.Contains(Environment.NewLine))
            {
                text = text.Replace(Environment.NewLine, NewLine_REPLACEMENT);
            }
            if (text.Contains("\r"))
            {
                text = text.Replace("\r", R_REPLACEMENT);
            }
            return text;
        }

        /// <summary>
        /// Line breaks become spaces first, and then SafeToCSVString trims and quotes. For example,
        /// "x,\r\ny" becomes "x, y" and then "\"x, y\"". Tabs are left in place here.
        /// </summary>
        internal static string CleanUpCellForCSVFile(string text)
        {


            if (text.Contains("\r\n"))
            {
                text = text.Replace("\r\n", " ");
            }
            //wierd cases
            if (text.Contains("\n"))
            {
                text = text.Replace("\n", " ");
            }
            if (text.Contains(Environment.NewLine))
            {
                text = text.Replace(Environment.NewLine, "");
            }
            if (text.Contains("\r"))
            {
                text = text.Replace("\r", " ");
            }


            text = SafeToCSVString(text);

            return text;
        }

        /// <summary>
        /// Trimming happens before the check, so leading and trailing spaces are lost even when no
        /// quoting follows. For text with a comma, CR, LF or quote, inner quotes are doubled and
        /// the whole is wrapped. For example, He said "hi" becomes "He said ""hi""".
        /// </summary>
        internal static string SafeToCSVString(string s)
        {
            s = s.Trim();
            if (s.Contains(",") || s.Contains("\r") || s.Contains("\n") || s.Contains("\""))
            {
                s = s.Replace("\"", "\"\"");
                s = "\"" + s + "\"";
            }
            return s;
        }

        /// <summary>
        /// Despite the name, fields are separated by tabs, and each cell gets the same cleaning as
        /// CleanUpCellForTSVFile plus CSV quoting. Header names are written without cleaning. The
        /// counter i puts a tab after every column but the last: with 3 columns, there is a tab
        /// after the first and second only. Every row, the last included, ends with
        /// Environment.NewLine.
        /// </summary>
        internal static string ConvertToCsv(DataTable dt, bool includeHeaderRow)
        {
            StringBuilder sb = new StringBuilder();

            int i = 0;
            if (includeHeaderRow)
            {

                foreach (var col in dt.Columns)
                {
                    string colName = ((DataColumn)col).ColumnName;


                    sb.Append(colName);
                    i++;
                    if (i < dt.Columns.Count)
                    {
                        sb.Append("\t");
                    }
                }
                sb.Append(Environment.NewLine);
            }
            foreach (DataRow dr in dt.Rows)
            {
                i = 0;
                foreach (var col in dt.Columns)
                {
                    // Cells are looked up by column name; a DBNull value's ToString gives an empty
                    // string.
                    string cell = dr[((DataColumn)col).ColumnName].ToString();

                    if (cell.Contains("\t"))
                    {
                        cell = cell.Replace("\t", TAB_REPLACEMENT);
                    }
                    if (cell.Contains("\r\n"))
                    {
                        cell = cell.Replace("\r\n", RN_REPLACEMENT);//wierd cases
                    }
                    if (cell.Contains("\n"))
                    {
                        cell = cell.Replace("\n", N_REPLACEMENT);
                    }
                    if (cell.Contains(Environment.NewLine))
                    {
                        cell = cell.Replace(Environment.NewLine, NewLine_REPLACEMENT);
                    }
                    if (cell.Contains("\r"))
                    {
                        cell = cell.Replace("\r", R_REPLACEMENT);
                    }
                    cell = SafeToCSVString(cell);
                    sb.Append(cell);
                    i++;
                    if (i < dt.Columns.Count)
                    {
                        sb.Append("\t");
                    }
                }
                sb.Append(Environment.NewLine);
            }
            return sb.ToString();
        }

        /// <summary>
        /// Shared by CleanUpCellForTSVFile and ConvertToCsv: tabs and Environment.NewLine are
        /// removed, and CRLF, CR and LF become a single space.
        /// </summary>
        internal const string TAB_REPLACEMENT = "";
        internal const string RN_REPLACEMENT = " ";
        internal const string R_REPLACEMENT = " ";
        internal const string N_REPLACEMENT = " ";
        internal const string NewLine_REPLACEMENT = "";
        /// <summary>
        /// These static fields are shared by every call and thread; they hold the compiled
        /// transform and the exact template text it was loaded from.
        /// </summary>
        private static XslCompiledTransform _xsl;
        private static string _xslTemplateText;

        /// <summary>
        /// Gets the Linkertime by using the assembly and the value in Location
        /// </summary>
        /// <param name="assembly">The assembly used in calculation</param>
        /// <param name="target">timezone you want the date/time returned in. If not set, Local Time Zone gets value</param>
        /// <returns>A DateTime value with the time of compile.</returns>
        public static DateTime GetLinkerTime(System.Reflection.Assembly assembly, TimeZoneInfo target = null)
        {
            // An assembly loaded from a byte array has an empty Location, and the FileStream below
            // would then throw.
            var filePath = assembly.Location;
            const int c_PeHeaderOffset = 60;
            const int c_LinkerTimestampOffset = 8;

            // Only the first 2048 bytes are read, so both offsets must fall within them, or
            // BitConverter throws.
            var buffer = new byte[2048];


            using (FileStream stream = new FileStream(filePath, FileMode.Open, FileAccess.Read))
                stream.Read(buffer, 0, 2048);

            // Following the PE format, the 32-bit value at byte 60 gives the PE header position,
            // and the timestamp sits 8 bytes past it. For example, if the value is 128, the
            // seconds are read from bytes 136 to 139.
            var offset = BitConverter.ToInt32(buffer, c_PeHeaderOffset);
            var secondsSince1970 = BitConverter.ToInt32(buffer, offset + c_LinkerTimestampOffset);
            DateTime baseTime = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);
            var linkTimeUtc = baseTime.AddSeconds(secondsSince1970);

            // With no target zone given, the UTC link time is converted to the machine's local
            // zone.
            var tz = target ?? TimeZoneInfo.Local;
            var localTime = TimeZoneInfo.ConvertTimeFromUtc(linkTimeUtc, tz);

            return localTime;
        }
    }
}
