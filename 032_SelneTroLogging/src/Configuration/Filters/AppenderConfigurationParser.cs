/*
 * Turns an optional XML appender snippet into the shared LogConfiguration's local-configuration
 * state. It records whether the snippet is present, whether it is usable, and why it is not. A
 * null or empty string marks it absent. A snippet whose root is an appender element is wrapped in
 * a configuration element and marked valid. Any other root, malformed XML or any other exception
 * during parsing leaves it invalid with an error message.
 */
using System;
using System.Xml;
using System.Xml.Linq;
using SelneTro.Logging.Configuration.Xml;

namespace SelneTro.Logging.Configuration.Filters
{
    public class AppenderConfigurationParser : IAppenderConfigurationParser
    {
        private readonly IXelementProvider _xelementProvider;
        private readonly string _configuration;

        public AppenderConfigurationParser(IXelementProvider xelementProvider, string configuration)
        {
            if (xelementProvider == null)
            {
                throw new ArgumentNullException("xelementProvider");
            }

            _xelementProvider = xelementProvider;
            // The configuration string may be null or empty here; that case is only handled when
            // Process runs.
            _configuration = configuration;
        }

        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
        public void Process(LogConfiguration data)
        {
            if (data == null)
            {
                throw new ArgumentNullException("data");
            }

            // A null or empty string means there is no local configuration at all, which is not
            // treated as an error, so no message is set.
            if (string.IsNullOrEmpty(_configuration))
            {
                data.IsLocalConfigPresent = false;
                return;
            }

            // Set before parsing so that a snippet which then fails to parse still counts as
            // present, only invalid.
            data.IsLocalConfigPresent = true;
            try
            {
                XElement rootElement = _xelementProvider.ParseXelement(_configuration);
                // The comparison is ordinal, so a root named "Appender" is rejected as an invalid
                // root.
                if (rootElement.Name.LocalName != null && rootElement.Name.LocalName.Equals("appender", StringComparison.Ordinal))
                {
                    // For example, the text <appender name="a"/> becomes <configuration><appender
                    // name="a"/></configuration>; ConfigurationAppender later renames that wrapper
                    // to log4net.
                    data.ConfigurationElement = new XElement("configuration", rootElement);
                    data.IsLocalConfigValid = true;
                    return;
                }

                data.ErrorMessage = "The configuration has invalid root element";
            }
            catch (XmlException xmlException)
            {
                // XElement.Parse reports malformed text with an XmlException, so this branch keeps
                // the parser's own message after the prefix.
                data.ErrorMessage = "The configuration is not well formed XML: " + xmlException.Message;
            }
            catch (Exception ex)
            {
                data.ErrorMessage = "There was an error trying to parse the configuration: " + ex.Message;
            }

            // Only the invalid-root path and the two catch blocks reach this line, because the
            // valid path returns early.
            data.IsLocalConfigValid = false;
        }
    }
}
