/*
 * Builds replies for a status endpoint from a query string. GetResponse chooses a path. A "log"
 * parameter is split on commas and sent to the logger at error, warn or trace level, and the reply
 * is a tab-separated plain-text line. "settings=true" returns an empty html reply. Any other
 * request goes to GetGeneralStatus, which gathers host and connector details into an XML tree and
 * returns it either as raw XML or as HTML made by an XSL stylesheet. That stylesheet is compiled
 * once and kept in a field for later calls.
 */
using APIConnectorInterfaces;
using APIConnectorInterfaces.Interfaces.Connector_Services;
using APIConnectorInterfaces.Qwc;
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.IO;
using System.Linq;
using System.Net.Sockets;
using System.Reflection;
using System.Web;
using System.Windows.Forms;
using System.Xml;
using System.Xml.Linq;
using System.Xml.Xsl;
using APIConnectorInterfaces.Exceptions;

namespace APIConnectorEngine.Dalnebex.WebServer
{
    internal class QwcStatusProvider
    {
        private readonly APIConnectorInterfaces.Interfaces.Connector_Services.IQwcLogger _logger;

        internal QwcStatusProvider(APIConnectorInterfaces.Interfaces.Connector_Services.IQwcLogger logger) 
        {
            _logger = logger;
        }

        /// <summary>
        /// Pairs the reply text with the format it is written in.
        /// </summary>
        internal struct StatusResponse
        {
            internal string Response;
            internal eStatusResponseFormat Format;
        }

        internal enum eStatusResponseFormat
        {
            plain,
            html,
            xml
        }

        internal StatusResponse GetResponse(IInstalledConnectors installedConnectors, NameValueCollection queryString)
        {
            eStatusResponseFormat format = eStatusResponseFormat.plain;
            string response = "";
            // This check runs before all others, so a getlog request fails even when log or
            // settings is also given.
            if (queryString.EXT_CaseInsensitiveMatch("getlog", "true"))
            {
                throw new QwcException("getlog is not supported.");
            }
            
            if (!string.IsNullOrEmpty(queryString["log"])) 
            {
                // StringSplitOptions.None keeps empty entries, so "error,,msg" still gives 3
                // parts. For example, "error,Conn_Table,Bad value,x,y" gives 5 parts: level,
                // source, message and two extras.
                string[] logParts = queryString["log"].Split(new string[] { "," }, StringSplitOptions.None);
                format = eStatusResponseFormat.plain;
                string timestamp = DateTime.Now.EXT_ToStringInvariant(CONSTS.FormatStrings.DATE_TIME_FORMAT_STRING);
                // At least 3 parts are needed. With fewer, nothing is logged and the reply reports
                // Failed along with a usage hint.
                if (logParts.Length > 2)
                {
                    AdditionalInfo info = new AdditionalInfo();
                    // Parts from index 3 onward become Additional_1, Additional_2 and so on,
                    // because i - 2 gives 1 at index 3.
                    for (int i = 3; i < logParts.Length; i++)
                    {
                        info.Add("Additional_" + (i - 2), logParts[i]);
                    }

                    // The level is compared in lower case, so "ERROR" counts as error. Any word
                    // other than error or warn, not just trace, is logged as a trace.
                    string logCreatorModule = logParts[0].ToLower();

                    if (logCreatorModule == "error")
                    {
                        // For errors, the message part is also wrapped in a QVScriptError and
                        // passed as the exception argument.
                        _logger.Error(logParts[1], new QVScriptError(logParts[2]), logParts[2], info);
                    }
                    else if (logCreatorModule == "warn")
                    {
                        _logger.Warn(logParts[1], null, logParts[2], info);
                    }
                    else
                    {
                        _logger.Trace(logParts[1], logParts[2], info);
                    }
                    string source = logParts[1] + "-" + logParts[2];
                    response = "Timestamp\tStatus\tMessage" + Environment.NewLine + timestamp + "\t" + logCreatorModule + "\t" + source;
                }
                else
                {
                    response = "Timestamp\tStatus\tMessage" + Environment.NewLine + timestamp + "\tFailed\tlog parameter should have at least 3 comma separated values. e.g. " +
                        "log=[error|warn|trace],source(e.g. connectorname_tablename,message goes here.";
                }
            }
            else if (queryString.EXT_CaseInsensitiveMatch("settings", "true"))
            {
                // The settings reply has an empty body marked as html.
                format = eStatusResponseFormat.html;
            }
            else
            {
                return GetGeneralStatus(installedConnectors, queryString);
            }
            return new StatusResponse() { Response = response, Format = format };
        }

        private XslCompiledTransform _xsl = null;

        private StatusResponse GetGeneralStatus(IInstalledConnectors installedConnectors, NameValueCollection queryString)
        {
            string currentPath;
            try
            {
                // If reading the executable path throws, the exception message is reported as the
                // Path instead, so the status reply is still built.
                currentPath = Application.ExecutablePath;
            }
            catch (Exception e)
            {
                currentPath = e.Message;
            }
            string version = Assembly.GetExecutingAssembly().GetName().Version.ToString();
            bool debug = false;
            // The root element is named with CONSTS.ProductNameNoSpaces. The stylesheet's
            // [MATCH_PATTERN] is replaced with the same value further down, so the template
            // matches this root. The licence fields are fixed values, and Debug is always false
            // here.
            var globalStatus = new XElement(CONSTS.ProductNameNoSpaces,
                    new XElement("Path", currentPath),
                    new XElement("Version", version),
                    new XElement("NumberOfLogins", CONSTS.MAX_LOGINS.ToString()),
                    new XElement("IsLicensedAsServer", true),
                    new XElement("ServerMode", !Environment.UserInteractive),
                    new XElement("UserName", Environment.UserName),
                    new XElement("UserDomainName", Environment.UserDomainName),
                    new XElement("Licensed", true),
                    new XElement("LicenceExpires", "N/A"),
                    new XElement("AllowMultipleInstances", CONSTS.AllowMultipleInstances),
                    new XElement("Debug", debug)
                );
            var connectorList = new List<XElement>();
            // Adds one Connector element per installed connector, with its tags joined by commas.
            foreach (var cmd in installedConnectors.GetInstalledConnectors())
            {
                connectorList.Add(new XElement("Connector",
                        new XElement("Name", cmd.ConnectorId),
                        new XElement("Version", cmd.Version),
                        new XElement("FriendlyName", cmd.Name),
                        new XElement("Tags", string.Join(",", cmd.Tags)),
                        new XElement("Licensed", true)
                    ));
            }
            globalStatus.Add(new XElement("Connectors", connectorList));

            string response = "";
            // Only the exact, case-sensitive value "xml" selects raw XML. A missing value or any
            // other value produces HTML.
            var isXmlFormat = queryString[CONSTS.ReservedParameterNames.format] == "xml";
            if (isXmlFormat)
            {
                response = globalStatus.ToString();
            }
            else
            {
                var htmlDoc = new XDocument();
                using (XmlWriter writer = htmlDoc.CreateWriter())
                {
                    // The stylesheet is loaded on the first HTML request and then reused.
                    // Placeholder substitution and the ban on DTD processing apply only to that
                    // first load.
                    if (_xsl == null)
                    {
                        _xsl = new XslCompiledTransform(enableDebug: true);
                        var xslstr = APIConnectorEngine.Properties.Resources.DalnebexStatusXSL;
                        xslstr = xslstr.Replace("[MATCH_PATTERN]", CONSTS.ProductNameNoSpaces);
                        xslstr = xslstr.Replace("[CONSTS.ProductName]", CONSTS.ProductName);
                        var settings = new XmlReaderSettings() { DtdProcessing = DtdProcessing.Prohibit };
                        _xsl.Load(XmlReader.Create(new System.IO.StringReader(xslstr), settings));
                    }

                    // The transform writes into htmlDoc through the writer. The using block must
                    // close the writer before htmlDoc is read on the next line, or the document
                    // may be incomplete.
                    _xsl.Transform(globalStatus.CreateReader(), writer);
                }
                response = htmlDoc.ToString();
            }
            return new StatusResponse() { Response = response, Format = isXmlFormat ? eStatusResponseFormat.xml : eStatusResponseFormat.html };
        }
    }
}
