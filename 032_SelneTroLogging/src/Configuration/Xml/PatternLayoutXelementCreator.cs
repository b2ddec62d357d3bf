/*
 * Builds a log4net PatternLayout element that writes tab-separated rows under a matching header
 * line. The header text and the conversion pattern are built side by side: each column appends its
 * heading to one and its token to the other, so heading N always describes token N. Custom tokens
 * are registered as converter elements. The flags add or drop columns and move the message column,
 * and the checksum flag swaps the trailing Id2 column for a closing checksum.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using System.Xml.Linq;
using log4net.Layout;
using SelneTro.Logging.log4net.Layout.Pattern;

namespace SelneTro.Logging.Configuration.Xml
{
    public class PatternLayoutXelementCreator : IPatternLayoutXelementCreator
    {
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1026:DefaultParametersShouldNotBeUsed")]
        public XElement Create(string id, bool addChecksum, bool encodeExceptions, long rollThreshold, int messageMaxLength, IEnumerable<string> propertyHeadings = null, bool productionLog = false, bool auditProductionLog = false)
        {
            // Converter elements are added to the layout as columns are built; the header and
            // pattern params are appended at the end.
            var layoutElement = new XElement("layout", new XAttribute("type", typeof(PatternLayout)));

            var headerPattern = new StringBuilder();
            var layoutPattern = new StringBuilder();

            if (addChecksum)
            {
                // The opening checksum token carries the id and has no header of its own, so it
                // precedes the first heading-aligned column. Its matching stop token ends the row.
                layoutPattern.Append("%checksum{start:").Append(id).Append('}');
                layoutElement.Add(CreateConverterElement("checksum", typeof(ChecksumPatternConverter)));
            }

            headerPattern.Append("Sequence#");
            // The roll threshold is passed to the row counter as its option, for example 5000
            // gives "%rownum{5000}".
            layoutPattern.Append("%rownum{").Append(rollThreshold.ToString(CultureInfo.InvariantCulture)).Append("}");
            layoutElement.Add(CreateConverterElement("rownum", typeof(CounterPatternConverter)));

            if (productionLog)
            {
                headerPattern.Append('\t').Append("ProductVersion");
                layoutPattern.Append('\t').Append("%version");
                layoutElement.Add(CreateConverterElement("version", typeof(VersionPatternConverter)));
            }

            headerPattern.Append('\t').Append("Timestamp");
            layoutPattern.Append('\t').Append("%longIso8601date");
            layoutElement.Add(CreateConverterElement("longIso8601date", typeof(Iso8601TimeOffsetPatternConverter)));

            // Audit production logs have no level column; other production logs label it Severity
            // instead of Level.
            if (!auditProductionLog)
            {
                headerPattern.Append('\t').Append(productionLog ? "Severity" : "Level");
                // %level, %logger, %thread and %property are left to log4net's built-in
                // converters, so no converter element is added for them.
                layoutPattern.Append('\t').Append("%level");
            }

            headerPattern.Append('\t').Append("Hostname");
            layoutPattern.Append('\t').Append("%hostname");
            layoutElement.Add(CreateConverterElement("hostname", typeof(HostNamePatternConverter)));
            
            // Production logs leave out the Logger, Thread and ServiceUser columns.
            if (!productionLog)
            {
                headerPattern.Append('\t').Append("Logger");
                layoutPattern.Append('\t').Append("%logger");

                headerPattern.Append('\t').Append("Thread");
                layoutPattern.Append('\t').Append("%thread");
            }

            headerPattern.Append('\t').Append("Id");
            layoutPattern.Append('\t').Append("%guid");
            layoutElement.Add(CreateConverterElement("guid", typeof(GuidPatternConverter)));

            if (!productionLog)
            {
                headerPattern.Append('\t').Append("ServiceUser");
                layoutPattern.Append('\t').Append("%serviceuser");
                layoutElement.Add(CreateConverterElement("serviceuser", typeof(ServiceUserNameCachedPatternConverter)));
            }

            // For non-production logs the message comes before the property columns; for
            // production logs it is written after them.
            if (!productionLog)
            {
                headerPattern.Append('\t').Append("Message");
                layoutPattern.Append('\t').Append("%encodedmessage{").Append(messageMaxLength.ToString(CultureInfo.InvariantCulture)).Append("}");
                layoutElement.Add(CreateConverterElement("encodedmessage", typeof(EncodedMessagePatternConverter)));
            }

            if (encodeExceptions)
            {
                headerPattern.Append('\t').Append("Exception");
                // Both exception columns reuse the message length limit as part of their option,
                // for example "%encodedexception{innermostmessage:1000}".
                layoutPattern.Append('\t').Append("%encodedexception{innermostmessage:").Append(messageMaxLength.ToString(CultureInfo.InvariantCulture)).Append("}");
                layoutElement.Add(CreateConverterElement("encodedexception", typeof(EncodedExceptionPatternConverter)));

                headerPattern.Append('\t').Append("StackTrace");
                layoutPattern.Append('\t').Append("%encodedstacktrace{innermoststacktrace:").Append(messageMaxLength.ToString(CultureInfo.InvariantCulture)).Append("}");
                layoutElement.Add(CreateConverterElement("encodedstacktrace", typeof(EncodedExceptionPatternConverter)));
            }

            if (propertyHeadings != null)
            {
                // Each heading is also the property key, so a heading "Tenant" produces the token
                // "%property{Tenant}".
                foreach (string propertyHeading in propertyHeadings)
                {
                    headerPattern.Append('\t').Append(propertyHeading);
                    layoutPattern.Append('\t').Append("%property{").Append(propertyHeading).Append("}");
                }
            }

            // Exactly one of the two message branches runs, because they test opposite values of
            // productionLog, so the message column and its converter are added once.
            if (productionLog)
            {
                headerPattern.Append('\t').Append("Message");
                layoutPattern.Append('\t').Append("%encodedmessage{").Append(messageMaxLength.ToString(CultureInfo.InvariantCulture)).Append("}");
                layoutElement.Add(CreateConverterElement("encodedmessage", typeof(EncodedMessagePatternConverter)));
            }

            if (addChecksum)
            {
                headerPattern.Append('\t').Append("Checksum");
                layoutPattern.Append('\t').Append("%checksum{stop:").Append(id).Append('}');
            }
            else
            {
                // Without checksums the row ends with a second %guid column labelled Id2.
                headerPattern.Append('\t').Append("Id2");
                layoutPattern.Append('\t').Append("%guid");
            }

            // The header ends with a literal environment newline, while each row ends with
            // log4net's %newline token.
            headerPattern.Append(System.Environment.NewLine);
            layoutPattern.Append("%newline");

            // Written as false, so the pattern layout itself handles exceptions and log4net does
            // not append them after each row.
            layoutElement.Add(CreateNewParamXelement("ignoresexception", "false"));
            layoutElement.Add(CreateNewParamXelement("header", headerPattern.ToString()));
            layoutElement.Add(CreateNewParamXelement("conversionpattern", layoutPattern.ToString()));

            return layoutElement;
        }

        /// <summary>
        /// Produces &lt;converter&gt; with name and type params, which maps a pattern token name to
        /// the converter class that renders it.
        /// </summary>
        private static XElement CreateConverterElement(string name, Type type)
        {
            return new XElement("converter", 
                CreateNewParamXelement("name", name),
                CreateNewParamXelement("type", type.ToString()));
        }

        private static XElement CreateNewParamXelement(string name, string value)
        {
            return new XElement("param",
             new XAttribute("name", name),
             new XAttribute("value", value));
        }
    }
}
