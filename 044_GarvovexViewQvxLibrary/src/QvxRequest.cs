using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Xml;

namespace GarvovexView.Qvx.QvxLibrary
{
    /// <summary>
    /// Options the engine sends with a command.
    /// </summary>
    public class QvxConnectOptions
    {
        public string Provider { get; set; }
        public bool AllowPrompt { get; set; }
        public bool AutoCommit { get; set; }
        /// <summary>
        /// Kept as the text received; it is never parsed here.
        /// </summary>
        public string ConnectTimeoutSec { get; set; }
        public bool ReadOnly { get; set; }
    }

    /// <summary>
    /// One command from the engine. On the pipe it is the XML written by GenerateXML.
    /// </summary>
    public class QvxRequest
    {
        /// <summary>The user id the engine sends when it has none.</summary>
        public const string UserIdNotPassed = "UserIdNotPassed";

        public QvxRequest()
        {
            // Starts empty so GenerateXML and callers can enumerate it without a null check.
            Parameters = new string[0];
        }

        public QvxCommand Command { get; set; }
        public string[] Parameters { get; set; }
        public string AppId { get; set; }
        public string UserId { get; set; }
        public QvxConnectOptions Options { get; set; }

        public void GenerateXML(XmlWriter writer)
        {
            writer.WriteStartElement("QvxRequest");
            // Written by member name and read back with Enum.Parse.
            writer.WriteElementString("Command", Command.ToString());
            writer.WriteStartElement("Parameters");
            foreach (var parameter in Parameters ?? new string[0])
            {
                // A null parameter becomes an empty element and reads back as "".
                writer.WriteElementString("String", parameter ?? string.Empty);
            }
            writer.WriteEndElement();
            // Without Options the element is left out, and reading it back leaves Options null.
            if (Options != null)
            {
                writer.WriteStartElement("Options");
                writer.WriteElementString("Provider", Options.Provider ?? string.Empty);
                writer.WriteElementString("AllowPrompt", XmlConvert.ToString(Options.AllowPrompt));
                writer.WriteElementString("AutoCommit", XmlConvert.ToString(Options.AutoCommit));
                writer.WriteElementString("ConnectTimeoutSec", Options.ConnectTimeoutSec ?? string.Empty);
                writer.WriteElementString("ReadOnly", XmlConvert.ToString(Options.ReadOnly));
                writer.WriteEndElement();
            }
            // A null AppId reads back as "".
            writer.WriteElementString("AppId", AppId ?? string.Empty);
            // A null UserId reads back as the UserIdNotPassed text, not as null.
            writer.WriteElementString("UserId", UserId ?? UserIdNotPassed);
            writer.WriteEndElement();
        }

        public string ToXmlString()
        {
            var builder = new StringBuilder();
            // A writer over a StringBuilder would declare utf-16, which would not match the UTF-8
            // bytes sent on the pipe, so no declaration is written.
            using (var writer = XmlWriter.Create(builder, new XmlWriterSettings { OmitXmlDeclaration = true }))
            {
                // Disposing the writer flushes it; builder holds the full text only after the
                // using block.
                GenerateXML(writer);
            }
            return builder.ToString();
        }

        public static QvxRequest CreateQvxRequestFromXmlString(string xml)
        {
            var doc = new XmlDocument();
            doc.LoadXml(xml);
            var root = doc.DocumentElement;
            var request = new QvxRequest
            {
                Command = (QvxCommand)Enum.Parse(typeof(QvxCommand), root["Command"].InnerText),
                AppId = root["AppId"]?.InnerText,
                UserId = root["UserId"]?.InnerText,
            };
            // A missing Parameters element gives an empty array.
            request.Parameters = QvxXml.ReadStrings(root["Parameters"]);
            var options = root["Options"];
            if (options != null)
            {
                request.Options = new QvxConnectOptions
                {
                    Provider = options["Provider"]?.InnerText,
                    AllowPrompt = options["AllowPrompt"] != null && XmlConvert.ToBoolean(options["AllowPrompt"].InnerText),
                    AutoCommit = options["AutoCommit"] != null && XmlConvert.ToBoolean(options["AutoCommit"].InnerText),
                    ConnectTimeoutSec = options["ConnectTimeoutSec"]?.InnerText,
                    ReadOnly = options["ReadOnly"] != null && XmlConvert.ToBoolean(options["ReadOnly"].InnerText),
                };
            }
            return request;
        }
    }

    /// <summary>
    /// The answer to one request: a result code, output values and an error text.
    /// </summary>
    public class QvxReply
    {
        public QvxReply()
        {
            Result = QvxResult.QvxOK;
        }

        /// <summary>
        /// outputValues may be null; it is written as an empty list and reads back as an empty
        /// array.
        /// </summary>
        public QvxReply(QvxResult result, string[] outputValues, string errorMessage)
        {
            Result = result;
            OutputValues = outputValues;
            ErrorMessage = errorMessage;
        }

        public QvxResult Result { get; set; }
        public string[] OutputValues { get; set; }
        public string ErrorMessage { get; set; }
        /// <summary>Set on a QvxEditConnect reply: the connection string the dialog built.</summary>
        public string SetConnectionString { get; set; }
        /// <summary>Set by the connector when the engine should end the connection after this reply.</summary>
        public bool Terminate { get; set; }

        public string ToXmlString()
        {
            var builder = new StringBuilder();
            using (var writer = XmlWriter.Create(builder, new XmlWriterSettings { OmitXmlDeclaration = true }))
            {
                writer.WriteStartElement("QvxReply");
                writer.WriteElementString("Result", Result.ToString());
                writer.WriteStartElement("OutputValues");
                foreach (var value in OutputValues ?? new string[0])
                {
                    writer.WriteElementString("String", value ?? string.Empty);
                }
                writer.WriteEndElement();
                writer.WriteElementString("ErrorMessage", ErrorMessage ?? string.Empty);
                // Written only when set, so a reader can tell an unset value (null) from "".
                if (SetConnectionString != null)
                {
                    writer.WriteElementString("SetConnectionString", SetConnectionString);
                }
                // Always written, so readers of this writer's output always find it.
                writer.WriteElementString("Terminate", XmlConvert.ToString(Terminate));
                writer.WriteEndElement();
            }
            return builder.ToString();
        }

        /// <summary>
        /// Reads a reply as it came over the pipe; a trailing zero byte turned into a char is ignored.
        /// </summary>
        public static QvxReply CreateQvxReplyFromXmlString(string xml)
        {
            var doc = new XmlDocument();
            // A trailing zero char would make LoadXml fail.
            doc.LoadXml(xml.TrimEnd('\0'));
            var root = doc.DocumentElement;
            var reply = new QvxReply
            {
                Result = (QvxResult)Enum.Parse(typeof(QvxResult), root["Result"].InnerText),
                OutputValues = QvxXml.ReadStrings(root["OutputValues"]),
                ErrorMessage = root["ErrorMessage"]?.InnerText,
                SetConnectionString = root["SetConnectionString"]?.InnerText,
                Terminate = root["Terminate"] != null && XmlConvert.ToBoolean(root["Terminate"].InnerText),
            };
            // The writer turns a null message into an empty element; this turns it back, so a null
            // message reads back as null.
            if (reply.ErrorMessage == string.Empty)
            {
                reply.ErrorMessage = null;
            }
            return reply;
        }
    }

    /// <summary>
    /// Thrown while serving a command when the engine must get this result and message as the reply.
    /// </summary>
    public class QvxPleaseSendReplyException : Exception
    {
        /// <summary>
        /// Handle turns this into a reply with this result and message, instead of
        /// QVX_UNKNOWN_ERROR.
        /// </summary>
        public QvxPleaseSendReplyException(QvxResult result, string message) : base(message)
        {
            Result = result;
        }

        public QvxResult Result { get; private set; }
    }

    internal static class QvxXml
    {
        public static string[] ReadStrings(XmlElement element)
        {
            var result = new List<string>();
            if (element != null)
            {
                foreach (XmlNode node in element.ChildNodes)
                {
                    // Every child element counts whatever its name; text, whitespace and comments
                    // are skipped.
                    if (node is XmlElement)
                    {
                        result.Add(node.InnerText);
                    }
                }
            }
            return result.ToArray();
        }
    }
}
