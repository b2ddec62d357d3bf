/*
 * Parses a connection string out of configuration XML into host, port, user, password and SSL
 * mode. The constructor takes an add element under connectionStrings, reads its connectionString
 * attribute, splits it into key/value pairs and looks the keys up case-sensitively, so host= is
 * not found as Host. Host, Port and User ID are required, and a missing one throws
 * KeyNotFoundException; Password and Ssl Mode fall back through GetPassword and GetSslMode.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;

namespace Garvovex.Burn.Common.Entities
{
    public class ConnectionStringEntity
    {
        private const string _hostString = "Host";
        private const string _portString = "Port";
        private const string _userIdString = "User ID";
        private const string _passwordString = "Password";
        private const string _passwordPlaceHolderString = "placeholderPassword";
        private const string _sslModeString = "Ssl Mode";

        public string DbHost { get; set; }
        public string DbPort { get; set; }
        public string DbUserName { get; set; }
        public string DbUserPassword { get; set; }
        public string DbSslMode { get; set; }

        public ConnectionStringEntity(string connectionStringXml)
        {
            var doc = new XmlDocument();
            doc.LoadXml(connectionStringXml);
            // The XPath starts with //, so the element may sit at any depth; when several add
            // elements exist, only the first in document order is used.
            var connectionStringNode = doc.DocumentElement.SelectSingleNode("//connectionStrings/add");

            if (connectionStringNode == null)
            {
                throw new Exception("QSR connection string not found.");
            }

            var connectionString = connectionStringNode.Attributes.GetNamedItem("connectionString").Value;

            // Quotes, spaces and tabs are stripped from both ends of keys and values, so
            // Password='a=b' yields a=b.
            var trimCharacters = new[] { '\'', ' ', '\t' };
            // Each pair splits at the first "=", so values may contain "=" and may be empty; a key
            // with no "=" throws, and a duplicate key throws in ToDictionary.
            var connectionStringValues = connectionString
                .Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries)
                .Select(part => part.Split(new[] { '=' }, 2, StringSplitOptions.None))
                .ToDictionary(split => split[0].Trim(trimCharacters), split => split[1].Trim(trimCharacters));

            DbHost = connectionStringValues[_hostString];
            DbPort = connectionStringValues[_portString];
            DbUserName = connectionStringValues[_userIdString];
            DbUserPassword = GetPassword(connectionStringValues);
            DbSslMode = GetSslMode(connectionStringValues);           
        }

        /// <summary>
        /// An absent Ssl Mode key gives an empty string.
        /// </summary>
        private string GetSslMode(Dictionary<string, string> connectionStringValues)
        {
            try
            {
                return connectionStringValues[_sslModeString];
            }
            catch (KeyNotFoundException)
            {
                return string.Empty;
            }            
        }

        /// <summary>
        /// An absent Password key yields the placeholder text rather than null; a present but empty
        /// value stays empty.
        /// </summary>
        private string GetPassword(Dictionary<string, string> connectionStringValues)
        {
            var passWord = string.Empty;
            try
            {
                passWord = connectionStringValues[_passwordString];
            }
            catch (KeyNotFoundException)
            {
                passWord = _passwordPlaceHolderString;
            }

            return passWord;
        }

        /// <summary>
        /// Leaves every property null for callers that set them one by one.
        /// </summary>
        public ConnectionStringEntity()
        {
        }

        /// <summary>
        /// Compares host, port, user name and password with ordinal, case-sensitive string
        /// equality; SSL mode plays no part.
        /// </summary>
        public override bool Equals(object o)
        {
            var other = o as ConnectionStringEntity;

            return (DbHost.Equals(other.DbHost) && DbPort.Equals(other.DbPort) && DbUserName.Equals(other.DbUserName) &&
                    DbUserPassword.Equals(other.DbUserPassword));
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }
    }
}
